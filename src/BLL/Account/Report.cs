/*
 * Business-layer entry points for account reports, account out-data records and account record
 * data, each forwarding to AccountManage or AccountRecordDataManage. The statistics and analysis
 * methods take the first table of the returned DataSet and turn a missing or empty result into
 * null, so callers test for null rather than for zero rows. The out-data write methods reject a
 * null object or an empty Guid with false before storage is reached. AccountOutDataSelect maps
 * rows into AccountOutData objects itself. The stock-list and record-data methods return whatever
 * the manager gives unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static BLL.DAL;
using Arguments;
using System.Data;
using Model;

namespace BLL.Account
{
    public class Report
    {
        /// <summary>
        /// Returns the first table of AccountManage.AccountStatistics, or null when the DataSet is
        /// null or that table has no rows, so an empty report and a failed lookup look the same to
        /// the caller.
        /// </summary>
        public static DataTable AccountStatistics(AccountQuery query)
        {
            DataSet acstatis = AccountManage.AccountStatistics(query);
            if (acstatis != null && acstatis.Tables != null && acstatis.Tables[0].Rows.Count > 0)
            {
                return acstatis.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// Applies the same null-for-empty rule as AccountStatistics to
        /// AccountManage.AccountOtherStatistics.
        /// </summary>
        public static DataTable AccountOtherStatistics(AccountQuery query)
        {
            DataSet acstatis = AccountManage.AccountOtherStatistics(query);
            if (acstatis != null && acstatis.Tables != null && acstatis.Tables[0].Rows.Count > 0)
            {
                return acstatis.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// Applies the same null-for-empty rule to AccountManage.AccountDaySimmary, using a day
        /// query.
        /// </summary>
        public static DataTable AccountDaySummary(AccountDayQuery query)
        {
            DataSet acstatis = AccountManage.AccountDaySimmary(query);
            if (acstatis != null && acstatis.Tables != null && acstatis.Tables[0].Rows.Count > 0)
            {
                return acstatis.Tables[0];
            }
            return null;
        }

        public static bool AccountOutDataAdd(AccountOutData data)
        {
            // A null object or an empty Guid returns false without calling storage; update, delete
            // and get apply the same empty-Guid guard.
            if (data == null || data.Guid == Guid.Empty)
                return false;
            // CreateTime is always overwritten here, so any value the caller set is discarded; it
            // is the current UTC time shifted by a fixed 8 hours, so 02:00 UTC is stored as 10:00.
            data.CreateTime = DateTime.UtcNow.AddHours(8);
            return AccountManage.AccountOutDataAdd(data);
        }

        /// <summary>
        /// Update keeps whatever CreateTime the caller supplies, unlike AccountOutDataAdd.
        /// </summary>
        public static bool AccountOutDataUpdate(AccountOutData data)
        {
            if (data == null || data.Guid == Guid.Empty)
                return false;
            return AccountManage.AccountOutDataUpdate(data);
        }

        /// <summary>
        /// An empty Guid returns false without calling storage; AccountOutDataGet below returns
        /// null in the same case.
        /// </summary>
        public static bool AccountOutDataDelete(Guid guid)
        {
            if (guid == Guid.Empty)
                return false;
            return AccountManage.AccountOutDataDelete(guid);
        }

        public static AccountOutData AccountOutDataGet(Guid guid)
        {
            if (guid == Guid.Empty)
                return null;
            return AccountManage.AccountOutDataGet(guid);
        }

        /// <summary>
        /// Returns null when the query yields nothing, but an empty list when rows exist and all of
        /// them lack a Guid.
        /// </summary>
        public static IList<AccountOutData> AccountOutDataSelect(Hashtable ht)
        {
            DataSet outdataset = AccountManage.AccountOutDataSelect(ht);
            if (outdataset == null || outdataset.Tables == null || outdataset.Tables[0].Rows.Count <= 0)
                return null;
            DataTable outData = outdataset.Tables[0];
            IList<AccountOutData> acdata = new List<AccountOutData>();
            for (int i = 0; i < outData.Rows.Count; i++)
            {
                AccountOutData data = new AccountOutData();
                // Each DBNull column falls back to a default (0, empty string, DateTime.MinValue
                // or Guid.Empty). Non-null values are unboxed with direct casts, so a column's
                // stored type must match exactly, such as decimal for ADPrice; otherwise the cast
                // throws InvalidCastException.
                data.ADPrice = outData.Rows[i]["ADPrice"] != DBNull.Value ? (decimal)outData.Rows[i]["ADPrice"] : 0;
                data.CBPrice = outData.Rows[i]["CBPrice"] != DBNull.Value ? (decimal)outData.Rows[i]["CBPrice"] : 0;
                data.CreateTime = outData.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)outData.Rows[i]["CreateTime"] : DateTime.MinValue;
                data.CreateUser = outData.Rows[i]["CreateUser"] != DBNull.Value ? outData.Rows[i]["CreateUser"].ToString() : string.Empty;
                data.FromWhere = outData.Rows[i]["FromWhere"] != DBNull.Value ? (int)outData.Rows[i]["FromWhere"] : 0;
                data.GameCode = outData.Rows[i]["GameCode"] != DBNull.Value ? outData.Rows[i]["GameCode"].ToString() : string.Empty;
                data.Guid = outData.Rows[i]["Guid"] != DBNull.Value ? (Guid)outData.Rows[i]["Guid"] : Guid.Empty;
                data.OtherPrice = outData.Rows[i]["OtherPrice"] != DBNull.Value ? (decimal)outData.Rows[i]["OtherPrice"] : 0;
                data.RefundPrice = outData.Rows[i]["RefundPrice"] != DBNull.Value ? (decimal)outData.Rows[i]["RefundPrice"] : 0;
                data.Remark = outData.Rows[i]["Remark"] != DBNull.Value ? outData.Rows[i]["Remark"].ToString() : string.Empty;
                data.SaleWhere = outData.Rows[i]["SaleWhere"] != DBNull.Value ? (int)outData.Rows[i]["SaleWhere"] : 0;
                data.UseTime = outData.Rows[i]["UseTime"] != DBNull.Value ? (DateTime)outData.Rows[i]["UseTime"] : DateTime.MinValue;
                // Rows without a Guid are dropped after mapping, since update, delete and get all
                // refuse an empty Guid.
                if (data.Guid == Guid.Empty)
                    continue;
                acdata.Add(data);
            }
            return acdata;
        }

        /// <summary>
        /// Applies the same null-for-empty rule to the daily out-data analysis.
        /// </summary>
        public static DataTable AccountOutDayAnalyse(AccountQuery query)
        {
            DataSet accountoutdaydataset = AccountManage.AccountOutDayAnalyse(query);
            if (accountoutdaydataset == null || accountoutdaydataset.Tables == null || accountoutdaydataset.Tables[0].Rows.Count <= 0)
                return null;
            return accountoutdaydataset.Tables[0];
        }

        /// <summary>
        /// Unlike the DataSet-based methods above, these list methods pass AccountManage's
        /// DataTable straight through, so an empty result is not turned into null here.
        /// </summary>
        public static DataTable AccountStockListSelect(AccountQuery query)
        {
            return AccountManage.AccountStockListSelect(query);
        }

        public static DataTable AccountOutStockListSelect(Dictionary<string, object> args)
        {
            return AccountManage.AccountOutStockListSelect(args);
        }

        public static DataTable AccountStockHasListSelect(AccountQuery query)
        {
            return AccountManage.AccountStockHasListSelect(query);
        }

        public static DataTable AccountOutListCollect(Dictionary<string, object> query)
        {
             return AccountManage.AccountOutListCollect(query);
           
        }

        #region 账号录入

        /// <summary>
        /// The record-data methods below forward directly to AccountRecordDataManage with no null
        /// or empty-Guid checks at this layer. Insert and update also pass along the acting
        /// SysUser.
        /// </summary>
        public static bool InsertAccountRecordData(AccountRecordData data,Entity.SysUser user)
        {
            return AccountRecordDataManage.InsertRecordData(data, user);
        }

        public static bool UpdateAccountRecordData(AccountRecordData data, Entity.SysUser user)
        {
            return AccountRecordDataManage.UpdateRecordData(data, user);
        }

        public static bool DeleteAccountRecordData(Guid guid)
        { 
            return AccountRecordDataManage.DeleteRecordData(guid);
        }

        public static AccountRecordData GetAccountRecordDataByGameCode(string gamecode)
        {
            return AccountRecordDataManage.GetAccountRecordData(gamecode);
        }

        public static AccountRecordData GetAccountRecordDataByGuid(Guid guid)
        {
            return AccountRecordDataManage.GetAccountRecordData(guid);
        }

        public static IList<AccountRecordData> GetAllAccountRecordData(Dictionary<string,object> odata)
        { 
            return AccountRecordDataManage.GetAllAccountRecordData(odata);
        }

        public static IList<AccountRecordData> GetAccountRecordDataByEffectTime(Dictionary<string,object> odata)
        { 
            return AccountRecordDataManage.GetAccountRecordDataByTime(odata);
        }

        /// <summary>
        /// Returns counts per game code for one website. A null or empty websiteguid returns null
        /// without a query, as does a result with no tables or no rows.
        /// </summary>
        public static Dictionary<string,int> AccountCountByGame(string websiteguid)
        {
            if (websiteguid == null || websiteguid == string.Empty)
                return null;
            DataSet resultData = AccountManage.AccountCountByGame(websiteguid);
            if (resultData == null || resultData.Tables.Count <= 0 || resultData.Tables[0].Rows.Count <= 0)
                return null;
            DataTable dt = resultData.Tables[0];
            Dictionary<string,int> result = new Dictionary<string,int>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows with a null or empty gamecode are skipped and a null count becomes 0. The
                // count is parsed from its string form, so any integer-valued column type works.
                string gamecode = dt.Rows[i]["gamecode"] != DBNull.Value ? dt.Rows[i]["gamecode"].ToString() : string.Empty;
                if (gamecode == string.Empty)
                    continue;
                int count = dt.Rows[i]["count"] != DBNull.Value ? int.Parse(dt.Rows[i]["count"].ToString()) : 0;
                // Duplicate game codes keep the first count; for example, rows (A,3), (A,5),
                // (B,null) give {A:3, B:0}.
                if (!result.ContainsKey(gamecode))
                    result.Add(gamecode, count);
            }
            return result;
        }
        #endregion
    }
}
