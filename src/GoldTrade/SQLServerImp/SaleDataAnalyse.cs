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
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable CRMSalesDataAnalysis(DateTime dt_begin, DateTime dt_end, IList<Guid> Guids)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool DeleteSystemMoneyRate(Guid rateguid)
        {
            return Table.Delete<SystemMoneyRate>(rateguid);
        }

        public DataTable EpicItemOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public object[] GetTheOldAndNewClientAnalyse(DateTime from, DateTime to, string game, IEnumerable sites)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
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
            throw new NotImplementedException("GoldTrade step 2: Sys");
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
    }
}
