/*
 * Business-layer facade for website administration. Its static methods check simple inputs, turn
 * DataSets from DAL.SysWebsiteBase and DAL.Storage into model objects, and pass models or
 * column-value Hashtables down for inserts, updates and deletes. Site records are the only part
 * tied to CacheManager: Add and Update write to the database first and then, when Common.RunAtForm
 * is set, mirror the change into the cache that GetList reads. Most readers map only the first
 * DataTable and replace DBNull with a per-column default, but they differ on "no data": some
 * return an empty list and others null, so each caller must check. CountryEntityList builds a
 * country, province and city tree from one three-table result.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using Model;

namespace BLL.Sys
{
    public class WebSite
    {
        /// <summary>
        /// 添加站点
        /// </summary>
        /// <param name="website"></param>
        /// <returns></returns>
        public static bool Add(Model.WebSiteInfo website) 
        {
            //判断站点标识是否重复
            Hashtable where = new Hashtable();
            where.Add(Model.ARule.WebSiteInfo.SiteMark, website.SiteMark);
            // The new site's SiteMark is the only filter, so any existing row with the same mark
            // makes Add throw an Exception instead of returning false. Callers must catch it to
            // show its message.
            DataSet ds = DAL.SysWebsiteBase.SelectWebSiteInfoList(where);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The DataSet is disposed before throwing, so it is released on the error path as
                // well as on the normal path below.
                ds.Dispose();
                throw new Exception("站点标识已存在。");
            }
            ds.Dispose();

            // The insert runs only after the mark check passes. A false result from
            // InsertWebSiteInfo is passed straight back and leaves the cache untouched.
            if (DAL.SysWebsiteBase.InsertWebSiteInfo(website))
            {
                // The cache is updated only after a successful insert and only when
                // Common.RunAtForm is true. Otherwise GetList, which reads
                // CacheManager.WebSiteList, does not include the site added by this call.
                if (Common.RunAtForm) CacheManager.WebSiteInsert(website);
                return true;
            }
            else return false;
        }
        /// <summary>
        /// 修改站点信息
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool Update(Hashtable ht, Entity.SysUser operater)
        {
            Model.WebSiteInfo site = null;
            Dictionary<Guid, string> rolelist = null;

            // The Hashtable must carry both keys: "Site" holding a Model.WebSiteInfo and "Role"
            // holding a Dictionary<Guid, string>. If a key is missing, or a value has another type
            // (the as casts then yield null), Update returns false without calling the database.
            if (!ht.ContainsKey("Site") || !ht.ContainsKey("Role"))
                return false;

            site = ht["Site"] as Model.WebSiteInfo;
            rolelist = ht["Role"] as Dictionary<Guid, string>;
            if (site == null || rolelist == null) 
                return false;
            // The site model and the role dictionary go to UpdateWebSiteInfo in a single call. A
            // false result skips the cache refresh and is returned as is.
            if (DAL.SysWebsiteBase.UpdateWebSiteInfo(site, rolelist))
            {
                if (Common.RunAtForm)
                {
                    // The cached copy is reloaded from the database by the site's Guid rather than
                    // taken from the caller's object. The cache therefore reflects the stored row
                    // as it reads back after the update.
                    site = DAL.SysWebsiteBase.SelectWebSiteInfo(site.Guid);
                    CacheManager.WebSiteUpdate(site);
                }
                return true;
            }
            else return false;
        }
        /// <summary>
        /// 获取全部游戏站点信息
        /// </summary>
        /// <returns></returns>
        public static  IList<Model.WebSiteInfo> GetList()
        {
            // No database query is made here; the list comes from CacheManager.WebSiteList. It is
            // only as current as the cache, and Add and Update refresh the cache only when
            // Common.RunAtForm is true.
            return CacheManager.WebSiteList;
        }
        /// <summary>
        /// 根据站点标识获取站点信息
        /// </summary>
        /// <param name="sitemark"></param>
        /// <returns></returns>
        public static WebSiteInfo GetWebSiteInfo(String sitemark)
        {
           // The query filters on SiteMark alone. If several rows match, only the first is mapped.
           Hashtable where = new Hashtable();
           where.Add(Model.ARule.WebSiteInfo.SiteMark, sitemark);
            DataSet ds = DAL.SysWebsiteBase.SelectWebSiteInfoList(where);
            // Returns null for a null DataSet, a missing table, or a table with no rows. Otherwise
            // a new WebSiteInfo is built from row 0.
            if (ds == null ||ds.Tables==null ||ds.Tables.Count<=0)
            {
                return null;
            }
            DataTable dt= ds.Tables[0];
            if (dt.Rows == null||dt.Rows.Count<=0)
            {
                return null;
            }
            WebSiteInfo m_WebSite;
            m_WebSite = new WebSiteInfo();
            // A DBNull column falls back to Guid.Empty or String.Empty. Values that are present
            // are cast directly, so the DataTable must hold Guid values in Guid and GuidManage and
            // int values in SiteStatus and SiteType, or the cast throws.
            m_WebSite.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
            m_WebSite.GuidManage = dt.Rows[0]["GuidManage"] != DBNull.Value ? (Guid)dt.Rows[0]["GuidManage"] : Guid.Empty;
            m_WebSite.SiteDomain = dt.Rows[0]["SiteDomain"] != DBNull.Value ? dt.Rows[0]["SiteDomain"].ToString() : String.Empty;
            m_WebSite.SiteMark = dt.Rows[0]["SiteMark"] != DBNull.Value ? dt.Rows[0]["SiteMark"].ToString() : String.Empty;
            m_WebSite.SiteMoney = dt.Rows[0]["SiteMoney"] != DBNull.Value ? dt.Rows[0]["SiteMoney"].ToString() : String.Empty;
            m_WebSite.SiteName = dt.Rows[0]["SiteName"] != DBNull.Value ? dt.Rows[0]["SiteName"].ToString() : String.Empty;
            // A DBNull SiteStatus or SiteType becomes -1, not 0. A stored status of 0 and a
            // missing status therefore remain distinguishable, unlike the 0 defaults used by the
            // game readers further down.
            m_WebSite.SiteStatus = dt.Rows[0]["SiteStatus"] != DBNull.Value ? (int)dt.Rows[0]["SiteStatus"] : -1;
            m_WebSite.SiteType = dt.Rows[0]["SiteType"] != DBNull.Value ? (int)dt.Rows[0]["SiteType"] : -1;
            return m_WebSite;
        }
        #region 网站管理器
            /// <summary>
            /// 添加管理器
            /// </summary>
            /// <param name="m_SiteType"></param>
            /// <returns></returns>
            public static bool TypeAdd(Model.WebSiteManage m_SiteType) 
            {
                // Passes the model straight to InsertWebSiteManage, with no duplicate or
                // empty-field check.
                return DAL.SysWebsiteBase.InsertWebSiteManage(m_SiteType);
            }
            public static bool TypeEdit(Model.WebSiteManage type) 
            {
                // The Hashtable always carries both SiteManageCode and SiteManageName as
                // column-value pairs for UpdateWebSiteManage, so both are sent even when only one
                // has changed. type.WebGuid is passed separately to identify the record.
                Hashtable where = new Hashtable();
                where.Add(Model.ARule.WebSiteManage.SiteManageCode, type.SiteManageCode);
                where.Add(Model.ARule.WebSiteManage.SiteManageName, type.SiteManageName);

                return DAL.SysWebsiteBase.UpdateWebSiteManage(where, type.WebGuid);
            }
            /// <summary>
            /// 删除管理类型
            /// </summary>
            /// <param name="m_Guid"></param>
            /// <returns></returns>
            public static bool TypeDelete(Guid m_Guid){
                // No Guid.Empty check is made here, unlike DeleteScript and the region deletes;
                // the Guid goes straight to DeleteWebSiteManage.
                return DAL.SysWebsiteBase.DeleteWebSiteManage(m_Guid);
            }
           /// <summary>
            /// 获取所有管理类型
           /// </summary>
           /// <returns></returns>
            public static IList<WebSiteManage> GetTypeList() 
            {
                IList<WebSiteManage> list = new List<WebSiteManage>();
                // An empty Hashtable passes no filter, so every management type is read. A null
                // DataSet or missing table gives an empty list, never null.
                DataSet ds = DAL.SysWebsiteBase.SelectWebSiteManageList(new Hashtable());
                if (ds == null || ds.Tables.Count <= 0) return list;
                DataTable dt = ds.Tables[0];
                 for (int i=0;i<dt.Rows.Count;++i)
                 {
                    WebSiteManage manage = new WebSiteManage();
                    manage.SiteManageCode = dt.Rows[i]["SiteManageCode"] != DBNull.Value ? dt.Rows[i]["SiteManageCode"].ToString() : "";
                    manage.SiteManageName = dt.Rows[i]["SiteManageName"] != DBNull.Value ? dt.Rows[i]["SiteManageName"].ToString() : ""; 
                    // The table's Guid column is mapped to WebGuid, the property TypeEdit sends as
                    // the record key. Missing text columns become "".
                    manage.WebGuid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty; 
                    list.Add(manage);
                 }
                 // All rows have already been copied into models, so the table and DataSet can be
                 // disposed before the list is returned.
                 dt.Dispose();
                 ds.Dispose();
                 return list;
            }
        #endregion
        #region 网站游戏
            /// <summary>
            /// 设置网站游戏
            /// </summary>
            /// <param name="webgamelist"></param>
            /// <returns></returns>
            public static bool SetGame(IList<WebSiteGame> webgamelist)
            {
                // A null or empty list returns false without a database call.
                if (webgamelist == null || webgamelist.Count <= 0) return false;
                // The site mark is taken from the first item only and lower-cased, so "ABC"
                // becomes "abc". WebSiteGameSet receives that one mark for the whole list, so
                // every item is expected to belong to the same site.
                string mark = webgamelist[0].WebSiteMark.ToLower();
                return DAL.SysWebsiteBase.WebSiteGameSet(mark, webgamelist);
            }

			/// <summary>
			/// 根据站点标识读取角色与站点的关系
			/// </summary>
			/// <param name="websitemark"></param>
			/// <returns></returns>
			public static IList<RoleSiteRaletion> SearchRoleSiteRaletionBySite(string websitemark)
			{
				// A null or empty mark returns null without a query, so callers get null here
				// rather than an empty list.
				if (string.IsNullOrEmpty(websitemark)) return null;

				return DAL.SysWebsiteBase.SearchRoleSiteRaletionBySite(websitemark);
			}

            /// <summary>
            /// 设置站点内游戏简介
            /// </summary>
            /// <param name="summary"></param>
            /// <param name="infoguid"></param>
            /// <returns></returns>
            public static bool SetSiteGameSummary(string summary, Guid infoguid)
            {
                // Only GameSummary goes into the Hashtable, so this call changes only the summary.
                // infoguid identifies the site-game record passed to UpdateWebSiteGame.
                Hashtable where = new Hashtable();
                where.Add(Model.ARule.WebSiteGame.GameSummary, summary);
                return DAL.SysWebsiteBase.UpdateWebSiteGame(where, infoguid);
            }
            /// <summary>
            /// 根据站点标识获取站点游戏类别
            /// </summary>
            /// <param name="websitemark"></param>
            /// <returns></returns>
            public static IList<WebSiteGame> GetGameList(string websitemark)
            {
                // The list is created first, so a null DataSet, a missing table or a table with
                // zero rows all return an empty list rather than null.
                IList<WebSiteGame> list = new List<WebSiteGame>();
                Hashtable where = new Hashtable();
                where.Add(Model.ARule.WebSiteGame.WebSiteMark, websitemark);
                DataSet ds = DAL.SysWebsiteBase.SelectWebSiteGameList(where);
                if (ds == null || ds.Tables.Count <= 0) return list;
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; ++i)
                {
                    WebSiteGame game = new WebSiteGame();
                    game.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
                    game.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty; 
                    // SiteTypeStatus and ShowIndex default to 0 when DBNull. Present values are
                    // cast to int, so the columns must hold int values.
                    game.SiteTypeStatus = dt.Rows[i]["SiteTypeStatus"] != DBNull.Value ? (int)dt.Rows[i]["SiteTypeStatus"] : 0;
                    game.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    game.GameSummary = dt.Rows[i]["GameSummary"] != DBNull.Value ? dt.Rows[i]["GameSummary"].ToString() : "";
                    game.ShowIndex = dt.Rows[i]["ShowIndex"] != DBNull.Value ? (int)dt.Rows[i]["ShowIndex"] : 0;
                    list.Add(game);
                }
                dt.Dispose();
                ds.Dispose();
                return list;
            }
            /// <summary>
            /// 根据游戏标识和游戏编码来查询一个游戏类别
            /// </summary>
            /// <param name="websitemark"></param>
            /// <param name="gamecode"></param>
            /// <returns></returns>
            public static WebSiteGame GetGameInfo(string websitemark, string gamecode)
            {
                // Filters on both the site mark and the game code. Only the first matching row is
                // mapped, and null is returned when no row matches.
                Hashtable where = new Hashtable();
                where.Add(Model.ARule.WebSiteGame.WebSiteMark, websitemark);
                where.Add(Model.ARule.WebSiteGame.GameCode, gamecode);
                DataSet ds = DAL.SysWebsiteBase.SelectWebSiteGameList(where);
                if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0 ) return null;
                DataTable dt = ds.Tables[0];
                WebSiteGame game = new WebSiteGame();
                game.GameCode = dt.Rows[0]["GameCode"] != DBNull.Value ? dt.Rows[0]["GameCode"].ToString() : "";
                game.GameSummary = dt.Rows[0]["GameSummary"] != DBNull.Value ? dt.Rows[0]["GameSummary"].ToString() : "";
                // Same defaults as GetGameList: "" for text, Guid.Empty for Guid, and 0 for
                // SiteTypeStatus and ShowIndex.
                game.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"]:Guid.Empty;
                game.SiteTypeStatus = dt.Rows[0]["SiteTypeStatus"] != DBNull.Value ? (int)dt.Rows[0]["SiteTypeStatus"] : 0;
                game.WebSiteMark = dt.Rows[0]["WebSiteMark"] != DBNull.Value ? dt.Rows[0]["WebSiteMark"].ToString() : "";
                game.ShowIndex = dt.Rows[0]["ShowIndex"] != DBNull.Value ? (int)dt.Rows[0]["ShowIndex"] : 0;
                dt.Dispose();
                ds.Dispose();
                return game; 
            }
            /// <summary>
            /// 根据站点标识获取站点游戏游戏详细信息
            /// </summary>
            /// <param name="websitemark"></param>
            /// <returns></returns>
            public static IList<ViewSiteGameInfo> GetSiteGameInfoList(string websitemark)
            {
                // Unlike GetGameList, this returns null when there are no rows, so callers need a
                // null check before iterating.
                DataSet ds = DAL.SysWebsiteBase.SelectSiteGameInfoList(websitemark);
                if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0 ) return null;
                DataTable dt = ds.Tables[0];
                IList<ViewSiteGameInfo> infolist = new List<ViewSiteGameInfo>();
                for (int i = 0; i < dt.Rows.Count; ++i)
                {
                    // This mapping and the one in the operator overload below are identical field
                    // for field. A column added to ViewSiteGameInfo must be mapped in both places,
                    // or the two lists will differ.
                    ViewSiteGameInfo info = new ViewSiteGameInfo();
                    info.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
                    info.GameCoinMark = dt.Rows[i]["GameCoinMark"] != DBNull.Value ? dt.Rows[i]["GameCoinMark"].ToString() : "";
                    info.GameCoinUnit = dt.Rows[i]["GameCoinUnit"] != DBNull.Value ? dt.Rows[i]["GameCoinUnit"].ToString() : "";
                    info.GameGuid = dt.Rows[i]["GameGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["GameGuid"] : Guid.Empty;
                    // GameIndex, GameStatus and SiteTypeStatus default to 0 when DBNull. GameGuid
                    // and Guid are separate columns and are cast independently.
                    info.GameIndex = dt.Rows[i]["GameIndex"] != DBNull.Value ? (int)dt.Rows[i]["GameIndex"] : 0;
                    info.GameNameMain = dt.Rows[i]["GameNameMain"] != DBNull.Value ? dt.Rows[i]["GameNameMain"].ToString() : "";
                    info.GameNameMicro = dt.Rows[i]["GameNameMicro"] != DBNull.Value ? dt.Rows[i]["GameNameMicro"].ToString() : "";
                    info.GameNameOther = dt.Rows[i]["GameNameOther"] != DBNull.Value ? dt.Rows[i]["GameNameOther"].ToString() : "";
                    info.GameStatus = dt.Rows[i]["GameStatus"] != DBNull.Value ? (int)dt.Rows[i]["GameStatus"] : 0;
                    info.GameSummary = dt.Rows[i]["GameSummary"] != DBNull.Value ? dt.Rows[i]["GameSummary"].ToString() : "";
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.SiteTypeStatus = dt.Rows[i]["SiteTypeStatus"] != DBNull.Value ? (int)dt.Rows[i]["SiteTypeStatus"] : 0;
                    info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    infolist.Add(info);
                }
                return infolist;
            }

            /// <summary>
            /// Behaves like the one-argument overload, except that operater.GameAndServerList is
            /// passed to SelectSiteGameInfoList together with the mark. operater is dereferenced
            /// before the query, so a null operater throws NullReferenceException.
            /// </summary>
            public static IList<ViewSiteGameInfo> GetSiteGameInfoList(string websitemark, Entity.SysUser operater)
            {
                DataSet ds = DAL.SysWebsiteBase.SelectSiteGameInfoList(websitemark,operater.GameAndServerList);
                // As in the other overload, no rows gives null rather than an empty list.
                if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) return null;
                DataTable dt = ds.Tables[0];
                IList<ViewSiteGameInfo> infolist = new List<ViewSiteGameInfo>();
                for (int i = 0; i < dt.Rows.Count; ++i)
                {
                    ViewSiteGameInfo info = new ViewSiteGameInfo();
                    info.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
                    info.GameCoinMark = dt.Rows[i]["GameCoinMark"] != DBNull.Value ? dt.Rows[i]["GameCoinMark"].ToString() : "";
                    info.GameCoinUnit = dt.Rows[i]["GameCoinUnit"] != DBNull.Value ? dt.Rows[i]["GameCoinUnit"].ToString() : "";
                    info.GameGuid = dt.Rows[i]["GameGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["GameGuid"] : Guid.Empty;
                    info.GameIndex = dt.Rows[i]["GameIndex"] != DBNull.Value ? (int)dt.Rows[i]["GameIndex"] : 0;
                    info.GameNameMain = dt.Rows[i]["GameNameMain"] != DBNull.Value ? dt.Rows[i]["GameNameMain"].ToString() : "";
                    info.GameNameMicro = dt.Rows[i]["GameNameMicro"] != DBNull.Value ? dt.Rows[i]["GameNameMicro"].ToString() : "";
                    info.GameNameOther = dt.Rows[i]["GameNameOther"] != DBNull.Value ? dt.Rows[i]["GameNameOther"].ToString() : "";
                    info.GameStatus = dt.Rows[i]["GameStatus"] != DBNull.Value ? (int)dt.Rows[i]["GameStatus"] : 0;
                    info.GameSummary = dt.Rows[i]["GameSummary"] != DBNull.Value ? dt.Rows[i]["GameSummary"].ToString() : "";
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.SiteTypeStatus = dt.Rows[i]["SiteTypeStatus"] != DBNull.Value ? (int)dt.Rows[i]["SiteTypeStatus"] : 0;
                    info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    infolist.Add(info);
                }
                return infolist;
            }
        #endregion
        #region 网站脚本
            /// <summary>
            /// 设置网站脚本
            /// </summary>
            /// <param name="websitescript"></param>
            /// <returns></returns>
            public static bool SetScript(Model.WebSiteScript websitescript)
            {
                // Inserts the script as given, with no Guid or field check, unlike UpdateScript
                // and DeleteScript.
                return DAL.SysWebsiteBase.InsertWebSiteScript(websitescript);
            }
            /// <summary>
            /// 更新网站脚本
            /// </summary>
            /// <param name="websitescript"></param>
            /// <returns></returns>
            public static bool UpdateScript(Model.WebSiteScript websitescript) 
            {
                // A script without a Guid cannot be targeted, so Guid.Empty returns false without
                // a database call.
                if (websitescript.Guid == Guid.Empty) return false;
                // The Guid is always included. Each string field is added only when it differs
                // from string.Empty, so an empty string means the column is left out. For example,
                // with WebSiteCode "x" and all other strings "", the table holds only Guid and
                // WebSiteCode. A null property is not equal to string.Empty, so it is included
                // with a null value.
                Hashtable where = new Hashtable();
                where.Add(Model.ARule.WebSiteScript.Guid, websitescript.Guid);
                if (websitescript.WebSiteCode != string.Empty)
                    where.Add(Model.ARule.WebSiteScript.WebSiteCode, websitescript.WebSiteCode);
                if (websitescript.WebSiteMark != string.Empty)
                    where.Add(Model.ARule.WebSiteScript.WebSiteMark, websitescript.WebSiteMark);
                if (websitescript.WebSiteName != string.Empty)
                    where.Add(Model.ARule.WebSiteScript.WebSiteName, websitescript.WebSiteName);
                if (websitescript.webSiteRemark != string.Empty)
                    where.Add(Model.ARule.WebSiteScript.webSiteRemark, websitescript.webSiteRemark);
                if (websitescript.WebSiteType != string.Empty)
                   where.Add(Model.ARule.WebSiteScript.WebSiteType, websitescript.WebSiteType);
                if (websitescript.WebSiteTypeName != string.Empty)
                   where.Add(Model.ARule.WebSiteScript.WebSiteTypeName, websitescript.WebSiteTypeName);
                // The Guid travels twice: once inside the Hashtable and once as the separate
                // argument to UpdateWebSiteScript.
                return DAL.SysWebsiteBase.UpdateWebSiteScript(where, websitescript.Guid);
            }
            /// <summary>
            /// 删除网站脚本
            /// </summary>
            /// <param name="m_Guid"></param>
            /// <returns></returns>
            public static bool DeleteScript(Guid m_Guid)
            {
                // Guid.Empty returns false before any delete is attempted.
                if (m_Guid == Guid.Empty) return false;
                return DAL.SysWebsiteBase.DeleteWebSiteScript(m_Guid);
            }
            /// <summary>
            /// 获取指定网站全部脚本
            /// </summary>
            /// <param name="websitemark"></param>
            /// <returns></returns>
            public static IList<WebSiteScript> GetScript(String websitemark)
            {
                // Filters on the site mark only, using the ARule constant as the key.
                Hashtable where = new Hashtable();
                where.Add(ARule.WebSiteScript.WebSiteMark, websitemark);
                DataSet ds = DAL.SysWebsiteBase.SelectWebSiteScriptList(where);
                // Returns null when there are no rows, not an empty list, unlike GetGameList and
                // GetTypeList.
                if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count<=0) return null;
                DataTable dt = ds.Tables[0];
                IList<WebSiteScript> list = new List<WebSiteScript>();
                for (int i=0;i<dt.Rows.Count;++i)
                {
                    WebSiteScript script = new WebSiteScript();
                    script.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    script.WebSiteCode = dt.Rows[i]["WebSiteCode"] != DBNull.Value ? dt.Rows[i]["WebSiteCode"].ToString() : "";
                    script.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    script.WebSiteName = dt.Rows[i]["WebSiteName"] != DBNull.Value ? dt.Rows[i]["WebSiteName"].ToString() : "";
                    script.webSiteRemark = dt.Rows[i]["webSiteRemark"] != DBNull.Value ? dt.Rows[i]["webSiteRemark"].ToString() : "";
                    script.WebSiteType = dt.Rows[i]["WebSiteType"] != DBNull.Value ? dt.Rows[i]["WebSiteType"].ToString(): "";
                    script.WebSiteTypeName = dt.Rows[i]["WebSiteTypeName"] != DBNull.Value ? dt.Rows[i]["WebSiteTypeName"].ToString() : "";
                    list.Add(script);
                }
                dt.Dispose();
                ds.Dispose();
                return list;
            }
            /// <summary>
            /// 获取指定网站类型脚本
            /// </summary>
            /// <param name="websitemark"></param>
            /// <param name="websitetype"></param>
            /// <returns></returns>
            public static String GetScript(String websitemark, String websitetype)
            {
                // Matches on both the site mark and the script type, and reads only WebSiteCode
                // from the first matching row.
                Hashtable where = new Hashtable();
                where.Add(ARule.WebSiteScript.WebSiteMark, websitemark);
                where.Add(ARule.WebSiteScript.WebSiteType, websitetype);
                DataSet ds = DAL.SysWebsiteBase.SelectWebSiteScriptList(where);
                if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) return null;
                DataTable dt = ds.Tables[0];
                 
                // There are three distinct outcomes: null when no row matches, "" when the row's
                // WebSiteCode is DBNull, and the stored code otherwise. Callers that test only for
                // null will treat an empty code as found.
                String script = dt.Rows[0]["WebSiteCode"] != DBNull.Value ? dt.Rows[0]["WebSiteCode"].ToString() : "";
                dt.Dispose();
                ds.Dispose();
                return script;
            }
            /// <summary>
            /// 批量复制脚本
            /// </summary>
            /// <param name="_scriptlist"></param>
            /// <returns></returns>
            public static bool CopyWebSiteScript(IList<WebSiteScript> _scriptlist)
            {
                // A null or empty list returns false. Otherwise the whole list goes to
                // CopyWebSiteScriptList in one call.
                if (_scriptlist == null || _scriptlist.Count == 0)
                    return false;
                return DAL.SysWebsiteBase.CopyWebSiteScriptList(_scriptlist);
            }

        #endregion 

        #region 网站介绍

            /// <summary>
            /// A pass-through to InsertWebSiteBaseInfo, with no field or Guid check.
            /// </summary>
            public static bool BaseInfoAdd(WebSiteBaseInfo baseinfo)
            {
                return DAL.SysWebsiteBase.InsertWebSiteBaseInfo(baseinfo);
            }
            /// <summary>
            /// 修改
            /// </summary>
            /// <param name="updateFields">字段集</param>
            /// <param name="websitebasegid">主键</param>
            public static bool BaseInfoEdit(Hashtable updateFields, Guid websitebasegid)
            {
                // The caller builds the column-value Hashtable, so its keys must be names that
                // UpdateWebSiteBaseInfo understands, such as the Model.ARule.WebSiteBaseInfo
                // constants used by the model overload below.
                return DAL.SysWebsiteBase.UpdateWebSiteBaseInfo(updateFields, websitebasegid);
            }
            public static WebSiteBaseInfo GetBaseInfo(Guid baseguid)
            {
                return DAL.SysWebsiteBase.SelectWebSiteBaseInfo(baseguid);
            }

			/// <summary>
			/// 修改站点介绍
			/// </summary>
			/// <param name="baseinfo"></param>
			/// <returns></returns>
			public static bool BaseInfoEdit(WebSiteBaseInfo baseinfo)
			{
				// Unlike UpdateScript, all five fields are always sent, empty or not.
				// baseinfo.Guid selects the record.
				Hashtable where = new Hashtable();
				where.Add(Model.ARule.WebSiteBaseInfo.InfoContent, baseinfo.InfoContent);
				where.Add(Model.ARule.WebSiteBaseInfo.InfoIndex, baseinfo.InfoIndex);
				where.Add(Model.ARule.WebSiteBaseInfo.InfoName, baseinfo.InfoName);
				where.Add(Model.ARule.WebSiteBaseInfo.infoType, baseinfo.infoType);
				where.Add(Model.ARule.WebSiteBaseInfo.WebSiteMark, baseinfo.WebSiteMark);

				return DAL.SysWebsiteBase.UpdateWebSiteBaseInfo(where, baseinfo.Guid);
			}

            /// <summary>
            /// 获取站点基本信息列表
            /// </summary>
            /// <param name="WebSiteMark">站点标识,该值为null则获取所有点点数据</param>
            /// <returns></returns>
            public static IList<WebSiteBaseInfo> GetBaseInfoList(string WebSiteMark)
            {
                // The list is created first, so a null DataSet or missing table gives an empty
                // list.
                IList<WebSiteBaseInfo> infolist = new List<WebSiteBaseInfo>();
                Hashtable htable = new Hashtable();
                // The filter key is the literal "SiteMark", not an ARule constant. A null or empty
                // mark adds no filter, so rows for all sites are returned.
                if (!String.IsNullOrEmpty(WebSiteMark)) htable.Add("SiteMark", WebSiteMark);
                DataSet ds = DAL.SysWebsiteBase.SelectWebSiteBaseInfoList(htable);
                if (ds == null || ds.Tables.Count <= 0) return infolist;
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; ++i)
                {
                    WebSiteBaseInfo info = new WebSiteBaseInfo();
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.InfoContent = dt.Rows[i]["InfoContent"] != DBNull.Value ? dt.Rows[i]["InfoContent"].ToString() : "";
                    // InfoIndex and infoType default to 0 when DBNull; present values are cast to
                    // int.
                    info.InfoIndex = dt.Rows[i]["InfoIndex"] != DBNull.Value ? (int)dt.Rows[i]["InfoIndex"] : 0;
                    info.InfoName = dt.Rows[i]["InfoName"] != DBNull.Value ? dt.Rows[i]["InfoName"].ToString() : "";
                    info.infoType = dt.Rows[i]["infoType"] != DBNull.Value ? (int)dt.Rows[i]["infoType"] : 0;
                    info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value? dt.Rows[i]["WebSiteMark"].ToString():"";
                    infolist.Add(info);
                }
                dt.Dispose();
                ds.Dispose();
                return infolist;
            }
            /// <summary>
            /// Convenience overload that calls GetBaseInfoList(null), which means no site filter.
            /// </summary>
            public static IList<WebSiteBaseInfo> GetBaseInfoList()
            {
                return GetBaseInfoList(null);
            }
        #endregion 
        #region 头条信息
        /// <summary>
            /// 添加头条信息
            /// </summary>
            /// <param name="m_WebSiteNewsInfo">头条表接口模型</param>
            /// <returns>成功返回true,失败返回false</returns>
            public static bool InsertWebSiteNews(Model.WebSiteNewsInfo m_WebSiteNewsInfo)
            {
                // A pass-through to InsertWebSiteNewsInfo; the bool result comes straight from the
                // DAL.
                return DAL.SysWebsiteBase.InsertWebSiteNewsInfo(m_WebSiteNewsInfo);
            }
            
        #endregion
        #region 地区
        public static bool CountryAdd(CountryInfo info)
        {
            // Add also rejects Guid.Empty, so callers must assign the new record's Guid (for
            // example Guid.NewGuid()) before calling. The same rule applies to ProvinceAdd and
            // CityAdd.
            if (info.Guid == Guid.Empty)
                return false;
            return  DAL.SysWebsiteBase.AddCountry(info);
        }
        public static bool CountryUpdate(CountryInfo info)
        {
            if (info.Guid == Guid.Empty)
                return false;
            return DAL.SysWebsiteBase.UpdateCountry(info);
        }
        /// <summary>
        /// Update and Delete share the Guid.Empty guard, so an unset key never reaches the DAL.
        /// </summary>
        public static bool CountryDelete(Guid guid)
        {
            if (guid == Guid.Empty)
                return false;
            return DAL.SysWebsiteBase.DeleteCountry(guid);
        }
        public static IList<CountryInfo> CountryListGet()
        {
            // Takes no filter and reads every country. Returns null when there are no rows.
            DataSet ds =DAL.SysWebsiteBase.GetCountryList();
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
                return null;
            IList<CountryInfo> list = new List<CountryInfo>();
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CountryInfo info = new CountryInfo();
                // Missing names become string.Empty and a missing Guid becomes Guid.Empty.
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.CountryName = dt.Rows[i]["CountryName"] != DBNull.Value ? dt.Rows[i]["CountryName"].ToString() : string.Empty;
                info.CountryCNName = dt.Rows[i]["CountryCNName"] != DBNull.Value ? dt.Rows[i]["CountryCNName"].ToString() : string.Empty;
                list.Add(info);
            }
            return list;
        }

        public static bool ProvinceAdd(ProvinceInfo info)
        {
            if (info.Guid == Guid.Empty)
                return false;
            return DAL.SysWebsiteBase.AddProvince(info);
        }
        public static bool ProvinceUpdate(ProvinceInfo info)
        {
            if (info.Guid == Guid.Empty)
                return false;
            return DAL.SysWebsiteBase.UpdateProvince(info);
        }
        public static bool ProvinceDelete(Guid guid)
        {
            if (guid == Guid.Empty)
                return false;
            return DAL.SysWebsiteBase.DeleteProvince(guid);
        }
        public static IList<ProvinceInfo> ProvinceListGet(Guid guid)
        {
            // Guid.Empty returns null without a query. Otherwise the Guid is passed to
            // GetProvinceList as the lookup key.
            if (guid == Guid.Empty)
                return null;
            DataSet ds = DAL.SysWebsiteBase.GetProvinceList(guid);
            // An empty result gives null, matching CountryListGet.
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
                return null;
            IList<ProvinceInfo> list = new List<ProvinceInfo>();
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ProvinceInfo info = new ProvinceInfo();
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                // CountryGuid is read from the row here, whereas CountryEntityList takes it from
                // the parent country.
                info.CountryGuid = dt.Rows[i]["CountryGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["CountryGuid"] : Guid.Empty;
                info.ProvinceName = dt.Rows[i]["ProvinceName"] != DBNull.Value ? dt.Rows[i]["ProvinceName"].ToString() : string.Empty;
                info.ProvinceCNName = dt.Rows[i]["ProvinceCNName"] != DBNull.Value ? dt.Rows[i]["ProvinceCNName"].ToString() : string.Empty;
                list.Add(info);
            }
            return list;
        }

        public static bool CityAdd(CityInfo info)
        {
            if (info.Guid == Guid.Empty)
                return false;
            return DAL.SysWebsiteBase.AddCity(info);
        }
        public static bool CityUpdate(CityInfo info)
        {
            if (info.Guid == Guid.Empty)
                return false;
            return DAL.SysWebsiteBase.UpdateCity(info);
        }
        public static bool CityDelete(Guid guid)
        {
            if (guid == Guid.Empty)
                return false;
            return DAL.SysWebsiteBase.DeleteCity(guid);
        }
        public static IList<CityInfo> CityListGet(Guid guid)
        {
            // Guid.Empty returns null without a query. Otherwise the Guid is passed to GetCityList
            // as the lookup key.
            if (guid == Guid.Empty)
                return null;
            DataSet ds = DAL.SysWebsiteBase.GetCityList(guid);
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
                return null;
            IList<CityInfo> list = new List<CityInfo>();
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CityInfo info = new CityInfo();
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.ProvinceGuid = dt.Rows[i]["ProvinceGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ProvinceGuid"] : Guid.Empty;
                info.CityName = dt.Rows[i]["CityName"] != DBNull.Value ? dt.Rows[i]["CityName"].ToString() : string.Empty;
                info.CityCNName = dt.Rows[i]["CityCNName"] != DBNull.Value ? dt.Rows[i]["CityCNName"].ToString() : string.Empty;
                list.Add(info);
            }
            return list;
        }
        #endregion

        #region 网站流水
        /// <summary>
        /// 插入一个网站流水
        /// </summary>
        /// <returns></returns>
        public static bool WebSiteFlowAdd(WebSiteFlowStats flowStats)
        {
            // Flow records go through DAL.Storage, not DAL.SysWebsiteBase. Add has no Guid check,
            // unlike WebSiteFlowUpdate and WebSiteFlowDelete.
            return DAL.Storage.InsertWebSiteFlowStats(flowStats);
        }
        /// <summary>
        ///  修改一个网站流水
        /// </summary>
        /// <returns></returns>
        public static bool WebSiteFlowUpdate(WebSiteFlowStats flowStats)
        {
            // CompareTo(Guid.Empty) == 0 is the same test as the == Guid.Empty comparison used
            // elsewhere, so an unset Guid returns false.
            if (flowStats.Guid.CompareTo(Guid.Empty) == 0)
            {
                return false;
            }
            return DAL.Storage.UpdateWebSiteFlowStats(flowStats);
        }
        /// <summary>
        /// 删除一个网站流水
        /// </summary>
        /// <returns></returns>
        public static bool WebSiteFlowDelete(Guid guid)
        {
            // Same guard as WebSiteFlowUpdate: no delete is attempted for Guid.Empty.
            if (guid.CompareTo(Guid.Empty) == 0)
            {
                return false;
            }
            return DAL.Storage.DeleteWebSiteFlowStats(guid);
        }
        /// <summary>
        /// 查询网站流水
        /// </summary>
        /// <returns></returns>
        public static IList<WebSiteFlowStats> WebSiteFlowGet(Dictionary<string, object> select)
        {
            // The select dictionary goes unchanged to SelectWebSiteFlowStats, which interprets its
            // keys and values.
            DataSet ds = DAL.Storage.SelectWebSiteFlowStats(select);
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            // Returns null both when the DataSet has no tables and when the first table has no
            // rows.
            if (dt.Rows == null || dt.Rows.Count <= 0)
            {
                return null;
            }
            IList<WebSiteFlowStats> flowlist = new List<WebSiteFlowStats>();
            WebSiteFlowStats flow;
            foreach (DataRow row in dt.Rows)
            {
                flow = new WebSiteFlowStats();
                // The Guid is parsed from the column's string form rather than cast, so both
                // Guid-typed and string-typed columns work. A string that is not a valid Guid
                // throws FormatException.
                flow.Guid = row["Guid"] == DBNull.Value ? Guid.Empty : new Guid(row["Guid"].ToString());
                flow.WebSiteMark = row["WebSiteMark"] == DBNull.Value ? string.Empty : row["WebSiteMark"].ToString();
                // Convert.ToDateTime and Convert.ToDecimal allow any convertible column type.
                // DBNull becomes DateTime.MinValue and 0.00M.
                flow.TimePoint = row["TimePoint"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["TimePoint"]);
                flow.FlowValue = row["FlowValue"] == DBNull.Value ? 0.00M : Convert.ToDecimal(row["FlowValue"]);
                flow.OperatorName = row["OperatorName"] == DBNull.Value ? string.Empty : row["OperatorName"].ToString();
                flowlist.Add(flow);
            }
            return flowlist;
        }

        #endregion

        /// <summary>
        /// 地区列表
        /// </summary>
        /// <returns></returns>
        public static IList<Entity.CountryEntity> CountryEntityList()
        {
            DataSet ds = DAL.SysWebsiteBase.GetCountryAndCityList();
            // The query must return exactly three tables, in the order country, province, city.
            // Any other count returns null.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables.Count != 3)
            {
                return null;
            }
            //国家
            DataTable countryTable = ds.Tables[0];
            //省
            DataTable provinceTable = ds.Tables[1];
            //市
            DataTable cityTable = ds.Tables[2];
            
            IList<Entity.CountryEntity> list=new List<Entity.CountryEntity>();
            if (countryTable == null)
            {
                return null;
            }
            Entity.CountryEntity country;
            Entity.ProvinceEntity province;
            CityInfo city;
            DataRow[] provincerows;
            DataRow[] cityrows;
            // Each country is added to the result before its provinces are looked up, so countries
            // without provinces still appear in the list.
            foreach (DataRow countryrows in countryTable.Rows)
            {
                country = new Entity.CountryEntity();
                country.CountryCNName = countryrows["CountryCNName"] != DBNull.Value ? countryrows["CountryCNName"].ToString() : string.Empty;
                country.CountryName = countryrows["CountryName"] != DBNull.Value ? countryrows["CountryName"].ToString() : string.Empty;
                country.Guid = countryrows["Guid"] != DBNull.Value ? (Guid)countryrows["Guid"] : Guid.Empty;
                list.Add(country);
                // DataTable.Select takes a filter string built from the Guid's default hyphenated
                // form, in the shape CountryGuid='<guid text>'. A DBNull country Guid yields
                // Guid.Empty, and the filter then matches provinces stored with that value.
                provincerows = provinceTable.Select("CountryGuid='" + country.Guid+"'");
                if (provincerows == null || provincerows.Length == 0)
                {
                    continue;
                }
                for (int i = 0; i < provincerows.Length; i++)
                {
                    DataRow row = provincerows[i];
                    province=new  Entity.ProvinceEntity();
                    // The province's CountryGuid is set from the parent country rather than read
                    // from the row.
                    province.CountryGuid = country.Guid;
                    province.Guid = row["Guid"] != DBNull.Value ? (Guid)row["Guid"] : Guid.Empty;
                    province.ProvinceCNName = row["ProvinceCNName"] != DBNull.Value ? row["ProvinceCNName"].ToString() : string.Empty;
                    province.ProvinceName = row["ProvinceName"] != DBNull.Value ? row["ProvinceName"].ToString() : string.Empty;
                    country.ProvinceList.Add(province);
                    // Cities are matched the same way by ProvinceGuid. A province with no cities
                    // is still attached to its country before the continue.
                    cityrows=cityTable.Select("ProvinceGuid='"+province.Guid + "'");
                    if (cityrows == null || cityrows.Length == 0)
                    {
                        continue;
                    }
                    for (int n = 0; n < cityrows.Length; n++)
                    {
                        DataRow row2 = cityrows[n];
                        city = new CityInfo();
                        city.CityCNName = row2["CityCNName"] != DBNull.Value ? row2["CityCNName"].ToString() : string.Empty;
                        city.CityName = row2["CityName"] != DBNull.Value ? row2["CityName"].ToString() : string.Empty;
                        city.Guid = row2["Guid"] != DBNull.Value ? (Guid)row2["Guid"] : Guid.Empty;
                        // ProvinceGuid is taken from the parent province rather than from the city
                        // row.
                        city.ProvinceGuid = province.Guid;
                        province.CityList.Add(city);
                        // Each city row is removed from cityTable once it is attached, so later
                        // Select calls scan fewer rows. Removal is possible here because the loop
                        // walks the array returned by Select, not cityTable.Rows.
                        cityTable.Rows.Remove(row2);
                    }
                    // The province row is removed only after all of its cities are attached, for
                    // the same reason. Rows whose parent key matches no country or province are
                    // never attached and simply remain in their tables.
                    provinceTable.Rows.Remove(row);
                }
            }
            return list;
        }

    }
}
