using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SaleDataAnalyse
    {
        public DataTable AccountOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // account sale orders an hour (TimeType 0), day (1, 2) or month (3), a site each unless summed up
            return PeriodReport(query, "AccountSaleOrderInfo", "COUNT(*) AS OrderCount, TOTAL(SaleTotalPrice) AS TotalPrice, TOTAL(SaleTotalValue) AS TotalValue");
        }

        public DataTable CRMSalesDataAnalysis(DateTime dt_begin, DateTime dt_end, IList<Guid> Guids)
        {
            // each CRM manager's orders: their number, coin and price
            return new SysSql().And("CreateTime >= {0}", dt_begin).And("CreateTime <= {0}", dt_end).In("GuidManage", Guids)
                .Table("SELECT GuidManage, COUNT(*) AS OrderCount, TOTAL(SaleTotalValue) AS SaleTotalValue, TOTAL(SaleTotalPrice) AS SaleTotalPrice FROM CRMOrderInfo",
                "GROUP BY GuidManage");
        }

        public bool DeleteSystemMoneyRate(Guid rateguid)
        {
            return Table.Delete<SystemMoneyRate>(rateguid);
        }

        public DataTable EpicItemOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // item orders and what was paid for them, as the account orders
            return PeriodReport(query, "(SELECT i.CreateTime, i.WebSiteMark, i.TotalPrice, pay.Paid FROM Itm_OrderInfo i"
                + " LEFT JOIN (SELECT OrderGuid, TOTAL(Price) AS Paid FROM Itm_OrderPaymentInfo GROUP BY OrderGuid) pay ON pay.OrderGuid = i.Guid)",
                "COUNT(*) AS OrderCount, TOTAL(TotalPrice) AS TotalPrice, TOTAL(Paid) AS RealPrice");
        }

        public object[] GetTheOldAndNewClientAnalyse(DateTime from, DateTime to, string game, IEnumerable sites)
        {
            // the buyers (by e-mail) of the range on the game's servers and the sites: new ones (no
            // order before) and old ones, and what each group bought: { new, old, new price, old price }
            DataTable table = new SysSql().And("s.CreateTime >= {0}", from).And("s.CreateTime <= {0}", to).AndIf("s.GameServerCode LIKE {0} || '%'", game).Sites("s.WebSiteMark", sites)
                .Table("SELECT s.Email, TOTAL(s.SaleTotalPrice) AS SaleTotalPrice, EXISTS (SELECT 1 FROM SaleOrderInfo x WHERE x.Email = s.Email AND x.CreateTime < @p0) AS Old" // @p0: from
                + " FROM SaleOrderInfo s", "GROUP BY s.Email");
            int[] count = new int[2];
            decimal[] price = new decimal[2];
            foreach (DataRow row in table.Rows)
            {
                int old = Convert.ToInt32(row["Old"]);
                count[old]++;
                price[old] += (decimal)row["SaleTotalPrice"];
            }
            return new object[] { count[0], count[1], price[0], price[1] };
        }

        public Dictionary<string, object> GoldOrderAfterTimeAnalyse(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GoldOrderHadelAnalyseByWebAndDate(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GoldOrderHadleAnalyse(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GoldOrderHandelAnalyseByDayAndServer(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool InsertSystemMoneyRate(SystemMoneyRate rate)
        {
            return Table.Insert(rate);
        }

        public DataTable PLOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // the power-leveling orders of the range in time order, with what was paid for them
            return new SysSql().And("o.CreateTime >= {0}", query.TimeBegin).And("o.CreateTime <= {0}", query.TimeEnd)
                .Table("SELECT o.Guid, o.CreateTime, o.TotalPrice, IFNULL(pay.Paid, 0.0) AS RealPrice, o.WebSiteMark FROM PLOrderInfo o"
                + " LEFT JOIN (SELECT GuidOrder, TOTAL(RealAmount) AS Paid FROM PaymentPaypal GROUP BY GuidOrder) pay ON pay.GuidOrder = o.Guid", "ORDER BY o.CreateTime");
        }

        public Dictionary<string, object> PlayerOlderOrderGet(Guid playerguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public Dictionary<string, object> PlayerOrderGet(Guid goldorderguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public Dictionary<string, object> SaleGoldCustomerRatesAndStatistics(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable SaleGoldOrderDataAnalyse(Dictionary<string, object> dicquery)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public SystemMoneyRate SelectSystemMoneyRate(string RateName)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectSystemMoneyRateList(Hashtable ht)
        {
            return Table.List<SystemMoneyRate>(ht);
        }

        public DataTable StoragePriceAvgSearch(DateTime stime, DateTime etime)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable StoragePriceAvgSearchByDate(DateTime st, DateTime et)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateSystemMoneyRate(Hashtable ht, Guid Guid)
        {
            return Table.Update<SystemMoneyRate>(ht, Guid);
        }

        private static DataTable PeriodReport(GoldSaleOrderAnalyes query, string table, string sums)
        {
            string period = "SUBSTR(CreateTime, 1, " + (query.TimeType == 0 ? 13 : query.TimeType == 3 ? 7 : 10) + ")";
            string site = query.IsSummary ? "''" : "WebSiteMark";
            return new SysSql().And("CreateTime >= {0}", query.TimeBegin).And("CreateTime <= {0}", query.TimeEnd)
                .Table("SELECT " + period + " AS CreateTime, " + site + " AS WebSiteMark, " + sums + " FROM " + table, "GROUP BY " + period + ", " + site + " ORDER BY 1, 2");
        }
    }
}
