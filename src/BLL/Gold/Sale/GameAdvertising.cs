/*
 * Business-layer entry point for game advertising records. Add, update, delete and get refuse a
 * null entity or an empty Guid, and otherwise pass straight through to GameAdvertisingManage. The
 * two search paths first turn caller arguments into a filter dictionary keyed by
 * GameAdvertisingInfo.Values. GameAdvertisingSearch then converts the returned DataTable rows into
 * entities. AdvertisingSearch and the analysis methods return the storage layer's tables
 * unchanged. The class keeps no state, so its calls can come in any order.
 */
using System;
using System.Collections.Generic;
using Model;
using static BLL.DAL;
using System.Data;
namespace BLL.Gold.Sale
{
    public class GameAdvertising
    {
        #region 游戏广告授权管理

        #region 添加记录
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="info">信息实体</param>
        /// <returns></returns>
        public static bool GameAdvertisingAdd(GameAdvertisingInfo info)
        {
            // An empty Guid counts as no identity, so nothing reaches storage and the caller gets
            // false instead of an exception.
            if (info == null || info.Guid == System.Guid.Empty)
                return false;
            return GameAdvertisingManage.Add(info);
        }
        #endregion

        #region 修改记录
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="info">修改后的信息实体</param>
        /// <returns></returns>
        public static bool GameAdvertisingUpdate(GameAdvertisingInfo info)
        {
            // The Guid selects the row to change, so an empty one is refused with false before any
            // storage call.
            if (info == null || info.Guid == System.Guid.Empty)
                return false;
            return GameAdvertisingManage.Update(info);
        }
        #endregion

        #region 删除记录
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="infoguid">信息实体Guid</param>
        /// <returns></returns>
        public static bool GameAdvertisingDelete(Guid infoguid)
        {
            // An empty Guid returns false without a storage call.
            if (infoguid == System.Guid.Empty)
                return false;
            return GameAdvertisingManage.Delete(infoguid);
        }
        #endregion

        #region 查询记录
        /// <summary>
        /// 查询记录
        /// </summary>
        /// <param name="guid">该记录的guid</param>
        /// <returns></returns>
        public static GameAdvertisingInfo GameAdvertisingGet(Guid guid)
        {
            // An empty Guid returns null without a storage call, so callers must handle null here.
            if (guid == System.Guid.Empty)
                return null;
            return GameAdvertisingManage.Get(guid);
        }

        #endregion

        #region 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="args">参数</param>
        /// <returns></returns>
        public static IList<GameAdvertisingInfo> GameAdvertisingSearch(Arguments.GoldSaleAdvertisingQuery args)
        {
            // StartTime and EndTime are always added, so the date range is part of every query
            // even when the arguments hold default dates. The other filters are added only when
            // they are non-empty.
            Dictionary<GameAdvertisingInfo.Values, object> dic =
                new Dictionary<GameAdvertisingInfo.Values, object>();

            dic.Add(GameAdvertisingInfo.Values.EndTime, args.EndTime);
            dic.Add(GameAdvertisingInfo.Values.StartTime, args.StartTime);
            // GameCode goes in as a single string here, whereas AdvertisingSearch passes a
            // string[] under the same key.
            if (!string.IsNullOrEmpty(args.GameCode))
                dic.Add(GameAdvertisingInfo.Values.GameCode, args.GameCode);
            if (args.WebSiteMark != null && args.WebSiteMark.Count > 0)
                dic.Add(GameAdvertisingInfo.Values.WebSiteMark, args.WebSiteMark);
            if (args.COS != null && args.COS.Length > 0)
                dic.Add(GameAdvertisingInfo.Values.COS, args.COS);
            if (args.ADTypes != null && args.ADTypes.Length > 0)
                dic.Add(GameAdvertisingInfo.Values.ADType, args.ADTypes);
            if (args.ADSecondTypes != null && args.ADSecondTypes.Length > 0)
                dic.Add(GameAdvertisingInfo.Values.ADSecondType, args.ADSecondTypes);

            DataTable dt = GameAdvertisingManage.Search(dic);
            // When there are no rows the method returns null rather than an empty list, so callers
            // must check for null before iterating.
            if (dt == null || dt.Rows.Count == 0)
                return null;
            IList<GameAdvertisingInfo> list = new List<GameAdvertisingInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                GameAdvertisingInfo info = new GameAdvertisingInfo();
                // A DBNull column falls back to a default: Guid.Empty, 0, 0M, DateTime.MinValue or
                // string.Empty. The direct casts unbox, so a non-null value must be stored as
                // exactly the cast type (for example int, not long), or an InvalidCastException is
                // thrown.
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["Guid"] : System.Guid.Empty;
                info.ADClicks = dt.Rows[i]["ADClicks"] != DBNull.Value ? (int)dt.Rows[i]["ADClicks"] : 0;
                info.Advertising = dt.Rows[i]["Advertising"] != DBNull.Value ? (decimal)dt.Rows[i]["Advertising"] : 0M;
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Date = dt.Rows[i]["Date"] != DBNull.Value ? (DateTime)dt.Rows[i]["Date"] : DateTime.MinValue;
                info.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
                info.GameVisits = dt.Rows[i]["GameVisits"] != DBNull.Value ? (int)dt.Rows[i]["GameVisits"] : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                info.ADSecondType = dt.Rows[i]["ADSecondType"] != DBNull.Value ? (int)dt.Rows[i]["ADSecondType"] : 0;
                info.ADType = dt.Rows[i]["ADType"] != DBNull.Value ? (int)dt.Rows[i]["ADType"] : 0;
                info.COS = dt.Rows[i]["COS"] != DBNull.Value ? (int)dt.Rows[i]["COS"] : 0;
                list.Add(info);
            }
            return list;

        }
        /// <summary>
        /// 金币销售广告分析
        /// </summary>
        /// <param name="query">搜索参数</param>
        /// <returns></returns>
        public static DataTable GlodSaleProfitAnalyse(Arguments.GoldSaleProfitQuery query)
        {
            // The query is forwarded as given, with no checks in this layer.
            return GameAdvertisingManage.GoldSaleProfitAnalyse(query);

        }
        /// <summary>
        /// 金币销售广告分析
        /// </summary>
        /// <param name="query">搜索参数</param>
        /// <returns></returns>
        public static DataTable GlodSaleProfitAnalyseNew(Arguments.GoldSaleProfitQuery query)
        {
            // Same forwarding as GlodSaleProfitAnalyse, but to the GoldSaleProfitAnalyseNew
            // storage call.
            return GameAdvertisingManage.GoldSaleProfitAnalyseNew(query);

        }
        #endregion

        /// <summary>
        /// 广告分析(销售界面报表统计)
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static Dictionary<string, System.Data.DataTable> AdvertisingAnalyse(Dictionary<string, object> dic)
        {
            return GameAdvertisingManage.AdvertisingAnalyse(dic);
        }
        /// <summary>
        /// 广告查询
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static System.Data.DataTable AdvertisingSearch(Dictionary<string, object> dic)
        {
            // Null or empty input returns null. Every key below is read with the indexer, so all
            // seven keys must be present or KeyNotFoundException is thrown: StartTime, EndTime,
            // Game, WebSite, COS, ADType and ADSecondType. A key whose value is null just skips
            // that filter.
            if (dic == null || dic.Count == 0)
                return null;
            Dictionary<GameAdvertisingInfo.Values, object> newdic = new Dictionary<GameAdvertisingInfo.Values, object>();
            // Values are cast to fixed types: DateTime for the range, string[] for Game and
            // WebSite, and int[] for COS, ADType and ADSecondType. A value of any other type
            // throws InvalidCastException.
            if (dic["StartTime"] != null)
                newdic.Add(GameAdvertisingInfo.Values.StartTime, (DateTime)dic["StartTime"]);
            if (dic["EndTime"] != null)
                newdic.Add(GameAdvertisingInfo.Values.EndTime, (DateTime)dic["EndTime"]);
            if (dic["Game"] != null)
                newdic.Add(GameAdvertisingInfo.Values.GameCode, (string[])dic["Game"]);
            if (dic["WebSite"] != null)
                newdic.Add(GameAdvertisingInfo.Values.WebSiteMark, (string[])dic["WebSite"]);
            if (dic["COS"] != null)
                newdic.Add(GameAdvertisingInfo.Values.COS, (int[])dic["COS"]);
            if (dic["ADType"] != null)
                newdic.Add(GameAdvertisingInfo.Values.ADType, (int[])dic["ADType"]);
            if (dic["ADSecondType"] != null)
                newdic.Add(GameAdvertisingInfo.Values.ADSecondType, (int[])dic["ADSecondType"]);
            return GameAdvertisingManage.AdvertisingSearch(newdic);

        }
        /// <summary>
        /// 广告分析(销售界面报表统计)
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static Dictionary<string, System.Data.DataTable> AdvertisingAnalyseBySite(Dictionary<string, object> dic)
        {
            // Forwards the dictionary unchanged, like AdvertisingAnalyse.
            return GameAdvertisingManage.AdvertisingAnalyseBySite(dic);
        }

        #endregion
    }
}
