/*
 * Passes website CDK types and CDK records between callers and the website base settings object,
 * DAL.SysWebsiteBase, in two groups: types (code and name) and CDKs (name, price, type Guid, game
 * code, website mark). Add, delete and single-record reads forward the model or Guid straight
 * through; edits copy chosen fields into a Hashtable keyed by Model.ARule constants and send it
 * with the record Guid; list reads build model objects from the first table of the returned
 * DataSet. Every method is static and the class keeps no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DAL = BLL.DAL;
using System.Data;

namespace BLL.Gold.Stock
{
    /// <summary>
    /// CDK管理
    /// </summary>
    public class CDK
    {
        #region CDK类型信息管理

        /// <summary>
        /// 添加商业站自卡类型
        /// </summary>
        /// <param name="cdktype"></param>
        /// <returns></returns>
        public static bool TypeAdd(Model.WebSiteCDKType cdktype)
        {
            return DAL.SysWebsiteBase.InsertWebSiteCDKType(cdktype);
        }
        /// <summary>
        /// 修改商业站CDK类型
        /// </summary>
        /// <param name="cdktype"></param>
        /// <returns></returns>
        public static bool TypeEdit(Model.WebSiteCDKType cdktype)
        {
            // Only TypeCode and TypeName go into the change table, so no other property of cdktype
            // is written; the Guid selects the row.
            Hashtable newparam = new Hashtable();
            newparam.Add(Model.ARule.WebSiteCDKType.AddTypeCode, cdktype.TypeCode);
            newparam.Add(Model.ARule.WebSiteCDKType.AddTypeName, cdktype.TypeName);

            return DAL.SysWebsiteBase.UpdateWebSiteCDKType(newparam, cdktype.Guid);
        }
        /// <summary>
        /// 删除商业站CDK类型
        /// </summary>
        /// <param name="typeguid"></param>
        /// <returns></returns>
        public static bool TypeDelete(Guid typeguid)
        {
            return DAL.SysWebsiteBase.DeleteWebSiteCDKType(typeguid);
        }

        /// <summary>
        /// 获取商业站CDK的类型列表
        /// </summary>
        /// <returns></returns>
        public static IList<Model.WebSiteCDKType> GetTypeList()
        {
            IList<Model.WebSiteCDKType> list = new List<Model.WebSiteCDKType>();

            Hashtable param = new Hashtable();

            // The parameter table is empty, so no filter keys are sent for the type list.
            System.Data.DataSet ds = DAL.SysWebsiteBase.SelectWebSiteCDKTypeList(param);

            // A null DataSet or one with no tables gives an empty list, never null; only the first
            // table is read.
            if (ds == null || ds.Tables.Count <= 0) return list;

            System.Data.DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.WebSiteCDKType model = new Model.WebSiteCDKType();

                // Null columns become Guid.Empty or an empty string; the Guid cast needs the
                // column to hold a Guid value.
                model.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                model.TypeCode = dt.Rows[i]["TypeCode"] != System.DBNull.Value ? dt.Rows[i]["TypeCode"].ToString() : "";
                model.TypeName = dt.Rows[i]["TypeName"] != System.DBNull.Value ? dt.Rows[i]["TypeName"].ToString() : "";

                list.Add(model);
            }

            // Both are disposed after every row is copied, since the returned models keep no
            // reference to them.
            dt.Dispose();
            ds.Dispose();

            return list;
        }

        #endregion

        #region CDK信息管理 —— 各个商业站的CDK

        /// <summary>
        /// 添加商业站CDK
        /// </summary>
        /// <param name="cdkinfo"></param>
        /// <returns></returns>
        public static bool Add(Model.WebSiteCDK cdkinfo)
        {
            return DAL.SysWebsiteBase.InsertWebSiteCDK(cdkinfo);
        }

        /// <summary>
        /// 修改商业站CDK
        /// </summary>
        /// <param name="cdkinfo"></param>
        /// <returns></returns>
        public static bool Edit(Model.WebSiteCDK cdkinfo)
        {
            // Four fields are sent: name, price, type Guid and game code; WebSiteMark is not in
            // the table, so an edit cannot move a CDK to another website.
            Hashtable newparam = new Hashtable();
            newparam.Add(Model.ARule.WebSiteCDK.UpName, cdkinfo.CDKName);
            newparam.Add(Model.ARule.WebSiteCDK.UpCDKPrice, cdkinfo.CDKPrice);
            newparam.Add(Model.ARule.WebSiteCDK.UpCDKTYPE, cdkinfo.CDKTYPE);
            newparam.Add(Model.ARule.WebSiteCDK.UpGameCode, cdkinfo.GameCode);

            return DAL.SysWebsiteBase.UpdateWebSiteCDK(newparam, cdkinfo.Guid);
        }
        /// <summary>
        /// 删除商业站CDK
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool Delete(Guid guid)
        {
            return DAL.SysWebsiteBase.DeleteWebSiteCDK(guid);
        }

        /// <summary>
        /// 获取商业站CDK信息
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static Model.WebSiteCDK GetInfo(Guid guid)
        {
            // Returns whatever SelectWebSiteCDK gives, with no mapping or null check here.
            return DAL.SysWebsiteBase.SelectWebSiteCDK(guid);
        }

        /// <summary>
        /// 商业站CDK信息列表
        /// </summary>
        /// <param name="websitemark">商业站标识</param>
        /// <param name="gamecode">游戏编号（可返回相应游戏编号的CDK列表）</param>
        /// <returns></returns>
        public static IList<Model.WebSiteCDK> GetList(string websitemark, string gamecode)
        {
            IList<Model.WebSiteCDK> list = new List<Model.WebSiteCDK>();

            Hashtable param = new Hashtable();
            // The website mark is always added, even when null or empty, while the game code is
            // added only when it has text; for example GetList("A", "") filters by website only
            // and GetList("A", "G1") by both.
            param.Add(Model.ARule.WebSiteCDK.UpWebSiteMark, websitemark);
            if (gamecode != null && gamecode != "")
                param.Add(Model.ARule.WebSiteCDK.UpGameCode, gamecode);

            // UpGameCode serves here as a filter key, the same key that Edit uses to carry the new
            // game code.
            System.Data.DataSet ds = DAL.SysWebsiteBase.SelectWebSiteCDKList(param);

            if (ds == null || ds.Tables.Count <= 0) return list;

            System.Data.DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.WebSiteCDK model = new Model.WebSiteCDK();

                model.CDKName = dt.Rows[i]["CDKName"] != System.DBNull.Value ? dt.Rows[i]["CDKName"].ToString() : "";
                // Price goes through ToString and Convert.ToDecimal, and is 0 when the column is
                // null.
                model.CDKPrice = dt.Rows[i]["CDKPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["CDKPrice"].ToString()) : 0;
                model.CDKTYPE = dt.Rows[i]["CDKTYPE"] != System.DBNull.Value ? (Guid)dt.Rows[i]["CDKTYPE"] : Guid.Empty;
                model.GameCode = dt.Rows[i]["GameCode"] != System.DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
                model.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                model.WebSiteMark = dt.Rows[i]["WebSiteMark"] != System.DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";

                list.Add(model);
            }

            dt.Dispose();
            ds.Dispose();

            return list;
        }

        #endregion
    }
}
