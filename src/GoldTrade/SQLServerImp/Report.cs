using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using Model;

namespace SQLServerImp
{
    public class Report
    {
        public bool DeleteCostCheck(Guid m_Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetB2BStorageOutDetail(StorageOutQuery storageOutQuery, bool flag)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetDBList(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetGoldDemandReport(Dictionary<string, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetGoldProductSaleReport(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetGoldSalePaymentStatReport(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public Dictionary<string, DataTable> GetJXCState(string[] texts, DateTime time, DateTime time2)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet GetListByGameGuid(Guid gameGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetOrderCountByGameServer(IList<string> servercodes)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public Dictionary<string, DataTable> GetPLSaleClientReport(Dictionary<string, object> args, IList<string> Websites)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public Dictionary<string, DataTable> GetPLSaleGameWebSiteState(Dictionary<string, object> args, IList<string> Websites)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetReportSaleSumAndPrice(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetSaleGameWebSiteState(Dictionary<string, object> args, IList<string> Websites, IList<string> Gameservers)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetSaleGameWebSiteStateTemp(Dictionary<string, object> args, IList<string> Websites, IList<string> Gameservers)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet GetSaleOrderInteriorControl(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetSitePromotionList(string websitmark)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetSiteUserStat(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStockCollect(Dictionary<string, object> args, IList<string> WebSiteMarkList, IList<string> GameServerList)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStockUserAnalyse(Dictionary<string, object> args, IList<string> WebSiteMarkList, IList<string> GameServerCodeList)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStockValuePriceAnalyse(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageInDetail(Dictionary<string, object> dic, IList<string> Websites, IList<string> Gameservers)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageInQuery(Dictionary<string, object> dic, IList<string> Websites, IList<string> Gameservers)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageNOrderInQuery(Dictionary<string, object> dic, IList<string> Websites, IList<string> Gameservers)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageOutDetail(StorageOutQuery storageOutQuery, bool flag)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageOutEveryDay(StorageOutQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageOutInfoForMFWOW(StorageOutQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageState(Dictionary<string, object> args, IList<string> GameCodes, string currentsite)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
        public DataTable GetStorageState(Dictionary<string, object> args, IList<string> GameCodes, IList<string> currentsite)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public SaleWebOrderReport GetWebOrderReport(SaleWebOrderReportArgs args)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public int GetWebUserCount(string websitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GoldSaleInfoCompareInfoQuery(GoldSaleOrderAnalyes args)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool InsertDeptReportCost(DeptReportCost m)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet PLOrderNumStat(Dictionary<string, DateTime> time)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        /// <summary>
        /// The power-leveling orders of one game ("GameServerCode") and site ("WebSiteMark"), made
        /// between "StartTime" and "EndTime" where given, summed per status: order count, sale total
        /// and the studios' prices.
        /// </summary>
        public DataTable PLSaleSumAndPriceStat(Hashtable ht)
        {
            List<object> args = new List<object> { ht["GameServerCode"], ht["WebSiteMark"] };
            string sql = "SELECT o.Status, COUNT(*) AS OrderCount, SUM(o.TotalPrice) AS TotalPrice, SUM((SELECT SUM(c.ClientPrice) FROM PLOrderClient c WHERE c.GuidOrder = o.Guid)) AS ClientPrice"
                + " FROM PLOrderInfo o WHERE o.GameServerCode = @p0 AND o.WebSiteMark = @p1";
            if (ht["StartTime"] != null) { sql += " AND o.CreateTime >= @p" + args.Count; args.Add(ht["StartTime"]); }
            if (ht["EndTime"] != null) { sql += " AND o.CreateTime <= @p" + args.Count; args.Add(ht["EndTime"]); }
            return DAL.Database.Connection.Query(sql + " GROUP BY o.Status ORDER BY o.Status", args.ToArray()).Tables[0];
        }

        public DataTable SelectBuyGoldFromURLStat(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable SelectCostCheck(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectGameGuidByGameCode(string gameCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable SelectGoldEarnDayPeport(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable SelectSiteUserBuyGoldStat(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable SiteUserDayList(string websitemark, UserGiftsType type)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable StockManualOrderReport(Dictionary<string, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public Dictionary<string, object> StorageChannelTradeInfo(Dictionary<string, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable StorageGetByUser(Dictionary<string, object> d, IList<string> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool StorageMutilyUpdate(Dictionary<string, object> args)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable StorageOrderOutQuery(Dictionary<string, object> args, IList<string> Websites, IList<string> Gameservers)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable SupplierDayProductOut(Dictionary<string, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateDeptReportCost(Hashtable ht, Guid m_Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateSalePrice(Dictionary<string, decimal> _dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable UserStorageDetails(Dictionary<string, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable UserStorageRegistrationGet(Dictionary<string, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable UserStorageReportAnalyze(Dictionary<string, object> d, IList<string> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable UserStorageServerUpdataSelect(Dictionary<string, object> d, IList<string> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable WebSiteOrderStat(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
