/*
 * Reads and writes the trading platform's per-game configuration records: each record has a Guid,
 * a website mark, a game code, a trade address, upper and lower limits and a trade time limit. The
 * write methods check the key and then hand the record or its Guid to StockProduct. The read
 * methods build a Hashtable filter keyed by ARule.StockGameInfo names and call
 * SelectStockGameInfoList. They then map each returned row to a StockGameInfo, using a default
 * wherever the column is DBNull. When input is missing or no rows come back, the read methods
 * return null, not an empty list, so callers must check for null.
 */
namespace BLL.Gold.Stock {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using static BLL.DAL;
    using Entity;
    using Model;

    /// <summary>
    /// 交易平台--售买中心--游戏设置
    /// </summary>
    public class Config {
        #region 游戏接口配置

        #region 设置游戏接口
        /// <summary>
        /// 设置交易平台的游戏接口
        /// </summary>
        /// <param name="info">设置信息</param>
        /// <returns>设置结果，成功返回true，否则返回false</returns>
        public static bool GameInfoSet(StockGameInfo info, SysUser operater) {
            // An empty Guid is rejected before the database is touched; otherwise the record goes
            // to InsertStockGameInfo as it is, and that call's result is returned.
            if (info == null || info.Guid == Guid.Empty) return false;

            return StockProduct.InsertStockGameInfo(info);
        }
        #endregion

        #region 更新交易平台游戏配置信息
        /// <summary>
        /// 更新交易平台游戏配置信息
        /// </summary>
        /// <param name="info">配置信息</param>
        /// <returns>更新结果，成功返回true，否则返回false</returns>
        public static bool GameInfoUpdate(StockGameInfo info, SysUser operater) {
            if (info == null || info.Guid == Guid.Empty) return false;

            // Only these four columns are updated, and the row is chosen by info.Guid, so an
            // update leaves the stored GameCode and WebSiteMark as they were.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockGameInfo.LimitBig, info.LimitBig);
            ht.Add(ARule.StockGameInfo.LimitSmall, info.LimitSmall);
            ht.Add(ARule.StockGameInfo.TradeAddress, info.TradeAddress);
            ht.Add(ARule.StockGameInfo.TradeTimeLimit, info.TradeTimeLimit);

            return StockProduct.UpdateStockGameInfo(ht, info.Guid);
        }
        #endregion

        #region 游戏配置删除
        /// <summary>
        /// 删除游戏配置实例
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool GameInfoDelete(Guid guid, SysUser operater) {
            if (guid == Guid.Empty) return false;

            return StockProduct.DeleteStockGameInfo(guid);
        }
        #endregion

        #region 获得游戏配置集
        /// <summary>
        /// 获得游戏配置集
        /// </summary>
        /// <param name="d">查询条件</param>
        /// <returns>游戏配置集，或者 set null</returns>
        public static IList<StockGameInfo> GameInfoListGet(Dictionary<string, object> d) {
            // WebSiteMark is the one required key; without it the method returns null rather than
            // an empty list.
            if (!d.ContainsKey("WebSiteMark")) return null;

            Hashtable ht = new Hashtable();
            // Values are passed through ToString, so the dictionary may hold any object type for
            // these keys.
            ht.Add(ARule.StockGameInfo.WebSiteMark, d["WebSiteMark"].ToString());

            // GameCode is optional; when it is present it narrows the query to one game on the
            // site.
            if (d.ContainsKey("GameCode"))
                ht.Add(ARule.StockGameInfo.GameCode, d["GameCode"].ToString());

            DataSet ds = StockProduct.SelectStockGameInfoList(ht);
            // An empty result gives null, the same as a missing WebSiteMark, so callers cannot
            // tell the two cases apart.
            if (ds == null || ds.Tables[0].Rows.Count <= 0) return null;

            DataTable dt = ds.Tables[0];
            IList<StockGameInfo> l = new List<StockGameInfo>();

            for (int i = 0; i < dt.Rows.Count; i++) {
                StockGameInfo info = new StockGameInfo();

                // Each column falls back to Guid.Empty, an empty string or 0 when it is DBNull.
                // The casts are direct unboxing, so the column types must be exactly Guid, decimal
                // and int, or an InvalidCastException is thrown.
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value
                    ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value
                    ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value
                    ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                info.TradeAddress = dt.Rows[i]["TradeAddress"] != DBNull.Value
                    ? dt.Rows[i]["TradeAddress"].ToString() : string.Empty;
                info.LimitBig = dt.Rows[i]["LimitBig"] != DBNull.Value
                    ? (decimal)dt.Rows[i]["LimitBig"] : 0;
                info.LimitSmall = dt.Rows[i]["LimitSmall"] != DBNull.Value
                    ? (decimal)dt.Rows[i]["LimitSmall"] : 0;
                info.TradeTimeLimit = dt.Rows[i]["TradeTimeLimit"] != DBNull.Value
                    ? (int)dt.Rows[i]["TradeTimeLimit"] : 0;

                l.Add(info);
            }

            return l;
        }

        /// <summary>
        /// 获得游戏配置数据
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="gamecode"></param>
        /// <returns></returns>
        public static StockGameInfo GetGameInfo(string websitemark, string gamecode)
        {
            // Both keys are required; a null or empty value for either one returns null without a
            // query.
            if (websitemark == null || gamecode == null || websitemark == string.Empty
                || gamecode == string.Empty)
            {
                return null;
            }
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockGameInfo.WebSiteMark, websitemark);
            ht.Add(ARule.StockGameInfo.GameCode, gamecode);
            DataSet ds = StockProduct.SelectStockGameInfoList(ht);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            // Only the first row is mapped; if the filter matches more than one row, the others
            // are ignored.
            StockGameInfo info = new StockGameInfo();
            info.Guid = dt.Rows[0]["Guid"] != DBNull.Value
                ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
            info.GameCode = dt.Rows[0]["GameCode"] != DBNull.Value
                ? dt.Rows[0]["GameCode"].ToString() : string.Empty;
            info.WebSiteMark = dt.Rows[0]["WebSiteMark"] != DBNull.Value
                ? dt.Rows[0]["WebSiteMark"].ToString() : string.Empty;
            info.TradeAddress = dt.Rows[0]["TradeAddress"] != DBNull.Value
                ? dt.Rows[0]["TradeAddress"].ToString() : string.Empty;
            info.LimitBig = dt.Rows[0]["LimitBig"] != DBNull.Value
                ? (decimal)dt.Rows[0]["LimitBig"] : 0;
            info.LimitSmall = dt.Rows[0]["LimitSmall"] != DBNull.Value
                ? (decimal)dt.Rows[0]["LimitSmall"] : 0;
            info.TradeTimeLimit = dt.Rows[0]["TradeTimeLimit"] != DBNull.Value
                ? (int)dt.Rows[0]["TradeTimeLimit"] : 0;

            return info;
            
        }

        /// <summary>
        /// 获得游戏配置数据集
        /// </summary>
        /// <param name="websitemark"></param>
        /// <returns></returns>
        public static IList<StockGameInfo> GetGameInfoList(string websitemark)
        {
            // Does the same as GameInfoListGet with only the website filter, but takes a plain
            // string and treats null or empty as missing.
            if (websitemark == null || websitemark == string.Empty)
            {
                return null;
            }
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockGameInfo.WebSiteMark, websitemark);
            DataSet ds = StockProduct.SelectStockGameInfoList(ht);
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            IList<StockGameInfo> l = new List<StockGameInfo>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                StockGameInfo info = new StockGameInfo();
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value
                    ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value
                    ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value
                    ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                info.TradeAddress = dt.Rows[i]["TradeAddress"] != DBNull.Value
                    ? dt.Rows[i]["TradeAddress"].ToString() : string.Empty;
                info.LimitBig = dt.Rows[i]["LimitBig"] != DBNull.Value
                    ? (decimal)dt.Rows[i]["LimitBig"] : 0;
                info.LimitSmall = dt.Rows[i]["LimitSmall"] != DBNull.Value
                    ? (decimal)dt.Rows[i]["LimitSmall"] : 0;
                info.TradeTimeLimit = dt.Rows[i]["TradeTimeLimit"] != DBNull.Value
                    ? (int)dt.Rows[i]["TradeTimeLimit"] : 0;
                l.Add(info);
            }

            return l;
        }
        #endregion

        #endregion
    }
}
