using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class StockOrderManage
    {
        public bool AddStockOrderInfo(StockOrderInfo orderinfo)
        {
            return Table.Insert(orderinfo);
        }

        public DataTable GetCreateUser(List<Guid> _orderguidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public Dictionary<Guid, string> GetOrderCreateUser(List<Guid> _orderguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public Dictionary<Guid, string> GetSaleOrderCreateUser(List<Guid> _guidlist)
        {
            // Who created each order: the writer of its first log ("[系统]" for a site order).
            List<object> args = new List<object>();
            string where = SaleSql.Where(new Hashtable { { "GuidOrder", _guidlist } }, args, "GuidOrder", "l.GuidOrder IN ({0})");
            Dictionary<Guid, string> result = new Dictionary<Guid, string>();
            foreach (DataRow row in SaleSql.Table("SELECT l.GuidOrder, l.CreateUsername FROM SaleOrderLog l" + where + " ORDER BY l.CreateTime", args).Rows)
                if (!result.ContainsKey((Guid)row["GuidOrder"])) result.Add((Guid)row["GuidOrder"], row["CreateUsername"] + string.Empty);
            return result;
        }

        public bool InsertStockOrderInfo(StockOrderInfo orderinfo)
        {
            return Table.Insert(orderinfo);
        }

        public bool InsertStockOrderLog(StockOrderLog loginfo)
        {
            return Table.Insert(loginfo);
        }

        public bool InsertStorageInInfo(StorageInInfo m_StorageInInfo, decimal tradevalue, Guid part_guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool IsExist(Guid m_Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool PaymentCheckSet(IList<GoldStockOrderHandleArgs> argsList, Named.StockOrderStatus PaymentCheck)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool PaymentSet(IList<GoldStockOrderHandleArgs> argsList, Named.StockOrderStatus Payment)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public StockOrderInfo SelectStockOrderInfo(Guid orderguid)
        {
            return Table.Select<StockOrderInfo>(orderguid);
        }

        public DataSet SelectStockOrderInfoList(Hashtable _queryht)
        {
            return Table.List<StockOrderInfo>(_queryht);
        }

        public DataSet SelectStockOrderInfoList(Hashtable _queryht, out int recordcount, int PageSize, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectStockOrderLogList(Hashtable _queryht)
        {
            return Table.List<StockOrderLog>(_queryht);
        }

        public StorageInInfo SelectStorageInInfo(Guid guid)
        {
            return Table.Select<StorageInInfo>(guid);
        }

        public DataSet SelectStorageInInfoList(Hashtable ht)
        {
            return Table.List<StorageInInfo>(ht);
        }

        public ViewStockOrderInfo SelectViewStockOrderInfo(Guid Guid)
        {
            return Table.Select<ViewStockOrderInfo>(Guid);
        }

        public DataTable SelectViewStockOrderInfoList(Hashtable hash)
        {
            return Table.List<ViewStockOrderInfo>(hash).Tables[0];
        }

        public bool UpdateStockOrderInfo(Hashtable _Hashtable, Guid Guid)
        {
            return Table.Update<StockOrderInfo>(_Hashtable, Guid);
        }

        public bool UpdateStorageInInfo(StorageInInfo m_StorageInInfo, Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }
        public bool UpdateStorageInInfo(Hashtable m_StorageInInfo, Guid Guid)
        {
            return Table.Update<StorageInInfo>(m_StorageInInfo, Guid);
        }
    }
}
