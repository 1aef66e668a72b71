/*
 * Statistics wrappers over DAL.SystemStatistics: most methods check that the required filter keys
 * are present and return null when any is missing, otherwise passing the values straight to the
 * data layer. GetB2BCanOutStorageSite is the one method with logic of its own. It builds a fixed
 * seven-day UTC window and queries available B2B stock through GetB2BCanOutStorage. Each row
 * becomes an entity whose available amount is stock minus sales minus adjustment, floored at zero.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL.Sys
{
    public class SystemStatistics
    {
        /// <summary>
        /// 按区服，销售数量，销售平均价的统计,工作人员拣货区服，总销售金额，总收购金额
        /// </summary>
        /// <returns></returns>
        public static DataTable GetGoldSaleStatisticsBySite(System.Collections.Hashtable where)
        {
            return DAL.SystemStatistics.GetGoldSaleStatisticsBySite(where);
        }
        /// <summary>
        /// 出库人员的统计
        /// </summary>
        /// <returns></returns>
        public static DataTable GetGoldOrderInfoByStorageOutOperate(System.Collections.Hashtable where)
        {
            if (where == null) return null;
            // A null Hashtable, or one lacking operater, starttime or endtime, gives null without
            // querying.
            if (!where.ContainsKey("operater") || !where.ContainsKey("starttime") || !where.ContainsKey("endtime")) return null;
            return DAL.SystemStatistics.GetGoldOrderInfoByStorageOutOperate(where);
        }
        /// <summary>
        /// 获取 出入库量及平均价
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static DataTable GetStorageValueAndPricAvg(Dictionary<string, DateTime> dic)
        {
            // The dictionary itself must be non-null, since calling ContainsKey on null throws
            // NullReferenceException, and both st and et are required.
            if (!dic.ContainsKey("st") || !dic.ContainsKey("et")) return null;
            return DAL.SystemStatistics.GetStorageValueAndPricAvg(dic["st"], dic["et"]);
        }
        public static DataTable GetStorageOutValueAndPrice(Dictionary<string, object> dic)
        {
            if (!dic.ContainsKey("st") || !dic.ContainsKey("et")) return null;
            // Values are boxed objects here, so each must be a DateTime or the unboxing cast
            // throws InvalidCastException.
            return DAL.SystemStatistics.GetStorageOutValueAndPrice((DateTime)dic["st"], (DateTime)dic["et"]);
        }

        public static DataTable GetStorageInTendsData(Dictionary<string, object> dic)
        {
            if (!dic.ContainsKey("st") || !dic.ContainsKey("et")) return null;
            return DAL.SystemStatistics.GetStorageInTendsData((DateTime)dic["st"], (DateTime)dic["et"]);
        }
        public static DataTable GetSaoHuoStockData(Dictionary<string, object> dic)
        {
            if (!dic.ContainsKey("st") || !dic.ContainsKey("et")) return null;
            return DAL.SystemStatistics.GetSaoHuoStockData((DateTime)dic["st"], (DateTime)dic["et"]);
        }
        /// <summary>
        /// B2B可外出库存数
        /// </summary>
        /// <param name="_dic"></param>
        /// <returns></returns>
        public static DataTable GetB2BCanOutStorage(Dictionary<string, object> _dic)
        {
            // No keys are checked here; the dictionary goes to the data layer as given.
            return DAL.SystemStatistics.GetB2BCanOutStorage(_dic);
        }
        /// <summary>
        /// 保存B2B调整数
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static bool SaveB2bAdjustedData(Dictionary<string, decimal> dic)
        {
            // The adjustment values are passed through unchecked, and the data layer's result is
            // returned as is.
            return DAL.SystemStatistics.SaveB2bAdjustedData(dic);
        }
        /// <summary>
        /// 取B2B区服可出库存集合
        /// </summary>
        /// <returns></returns>
        public static IList<Entity.B2BCanOutStorageEntity> GetB2BCanOutStorageSite()
        {
            // The stock window start and the sales start are both seven days before now in UTC,
            // taken from separate clock reads. Adding zero hours leaves st equal to nowTime.
            DateTime nowTime = DateTime.UtcNow.AddDays(-7);
            DateTime st = nowTime.AddHours(0 - 0);
            DateTime et = DateTime.UtcNow;
            DateTime saleTime = DateTime.UtcNow.AddDays(-7);
            // The game code is fixed, so only that game's servers are included.
            string gamecode = "013";
            var dic = new Dictionary<string, object>();
            dic.Add("st", st);
            dic.Add("et", et);
            dic.Add("salest", saleTime);
            dic.Add("gamecode", gamecode);
            DataTable dt = GetB2BCanOutStorage(dic);
            // No rows gives null rather than an empty list.
            if (dt == null || dt.Rows.Count == 0) return null;
            IList<Entity.B2BCanOutStorageEntity> list = new List<Entity.B2BCanOutStorageEntity>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Entity.B2BCanOutStorageEntity tempentity = new Entity.B2BCanOutStorageEntity();
                tempentity.GameServerCode = dt.Rows[i]["GameServerCode"].ToString();
                // DBNull in any of the three amount columns counts as zero, while GameServerCode
                // is read without a DBNull check.
                decimal s = dt.Rows[i]["StorageValue"] != DBNull.Value ? (decimal)dt.Rows[i]["StorageValue"] : 0;
                decimal t = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : 0;
                decimal adj = dt.Rows[i]["AjustedData"] != DBNull.Value ? (decimal)dt.Rows[i]["AjustedData"] : 0;
                // For example, StorageValue 1000, SaleTotalValue 600 and AjustedData 150 give 250.
                // With AjustedData 500 the total is -100, which is reported as 0.
                decimal total = s - t - adj;
               
                // Math.Round to two digits uses banker's rounding by default, so 12.345 becomes
                // 12.34 and 12.355 becomes 12.36.
                tempentity.CanOutStorage = total < 0 ? 0 : Math.Round(total,2);

                list.Add(tempentity);
            }
            return list;
        }
    }
}
