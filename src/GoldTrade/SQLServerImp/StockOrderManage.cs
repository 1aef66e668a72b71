using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL.Database;
using Arguments;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class StockOrderManage
    {
        /// <summary>
        /// Filter keys of the order searches that are not plain columns.
        /// </summary>
        private static readonly string[] OrderTerms = { "StartTime", "CreateTime >= {0}", "EndTime", "CreateTime <= {0}",
            "PayStartTime", "PayTime >= {0}", "PayEndTime", "PayTime <= {0}", "WebUserName_In", "WebUserName = {0}", "WebUserPayType", "BuyType = {0}",
            "KeyStatus", "Status = {0}", "TimeStart", "CreateTime >= {0}", "TimeEnd", "CreateTime <= {0}", "PageIndex", null };

        public bool AddStockOrderInfo(StockOrderInfo orderinfo)
        {
            return Table.Insert(orderinfo);
        }

        /// <summary>
        /// The creator of each order: the user of its first log entry (GuidOrder, CreateUsername).
        /// </summary>
        public DataTable GetCreateUser(List<Guid> _orderguidlist)
        {
            return new Sql().In("l.GuidOrder", _orderguidlist).And("l.CreateTime = (SELECT MIN(CreateTime) FROM StockOrderLog WHERE GuidOrder = l.GuidOrder)")
                .Query("SELECT l.GuidOrder, l.CreateUsername FROM StockOrderLog l").Tables[0];
        }

        public Dictionary<Guid, string> GetOrderCreateUser(List<Guid> _orderguid)
        {
            Dictionary<Guid, string> users = new Dictionary<Guid, string>();
            foreach (DataRow row in GetCreateUser(_orderguid).Rows)
                users[(Guid)row["GuidOrder"]] = row["CreateUsername"].ToString();
            return users;
        }

        public Dictionary<Guid, string> GetSaleOrderCreateUser(List<Guid> _guidlist)
        {
            // Who created each order: the writer of its first log ("[系统]" for a site order).
            Dictionary<Guid, string> result = new Dictionary<Guid, string>();
            foreach (DataRow row in new Sql().In("l.GuidOrder", _guidlist).Query("SELECT l.GuidOrder, l.CreateUsername FROM SaleOrderLog l", "ORDER BY l.CreateTime").Tables[0].Rows)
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

        /// <summary>
        /// Records the arrival and adds its quantity to the receiving character's stock, whose average
        /// price becomes the arrival's StorageInAvg.
        /// </summary>
        public bool InsertStorageInInfo(StorageInInfo m_StorageInInfo, decimal tradevalue, Guid part_guid)
        {
            if (!Table.Insert(m_StorageInInfo)) return false;
            return Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = COALESCE(StorageValue, 0) + @p0, StoragePriceAvg = @p1 WHERE Guid = @p2",
                tradevalue, m_StorageInInfo.StorageInAvg, part_guid) > 0;
        }

        /// <summary>
        /// Whether the order has already been booked into storage.
        /// </summary>
        public bool IsExist(Guid m_Guid)
        {
            return Convert.ToInt64(Connection.Scalar("SELECT COUNT(*) FROM StorageInInfo WHERE GuidOrder = @p0 AND Status <> -1", m_Guid)) > 0;
        }

        public bool PaymentCheckSet(IList<GoldStockOrderHandleArgs> argsList, Named.StockOrderStatus PaymentCheck)
        {
            return new Sql().In("Guid", argsList.Select(a => a.OrderGuid)).Update("StockOrderInfo", new Hashtable { { "Status", PaymentCheck } }) > 0;
        }

        /// <summary>
        /// Sets the orders' payment status and stamps the payment time (UTC plus eight hours).
        /// </summary>
        public bool PaymentSet(IList<GoldStockOrderHandleArgs> argsList, Named.StockOrderStatus Payment)
        {
            return new Sql().In("Guid", argsList.Select(a => a.OrderGuid)).Update("StockOrderInfo", new Hashtable { { "Status", Payment }, { "PayTime", DateTime.UtcNow.AddHours(8) } }) > 0;
        }

        public StockOrderInfo SelectStockOrderInfo(Guid orderguid)
        {
            return Table.Select<StockOrderInfo>(orderguid);
        }

        public DataSet SelectStockOrderInfoList(Hashtable _queryht)
        {
            return new Sql().Equal(_queryht, OrderTerms).Query("SELECT * FROM StockOrderInfo", "ORDER BY CreateTime DESC");
        }

        /// <summary>
        /// One page (PageIndex from 1) of the orders, newest first; recordcount is the number of all
        /// matching orders.
        /// </summary>
        public DataSet SelectStockOrderInfoList(Hashtable _queryht, out int recordcount, int PageSize, int PageIndex)
        {
            return new Sql().Equal(_queryht, OrderTerms).Page("SELECT *", "FROM StockOrderInfo", "CreateTime DESC", PageSize, PageIndex - 1, out recordcount);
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
            // GetList reads the remark ('' for none) under the name Comments.
            return new Sql().Equal(ht, "GameServerCode", "p.GameServerCode = {0}", "StockOrderCode", "o.Code = {0}", "StockOrderGuid", "i.GuidOrder = {0}",
                "TimeStart", "i.CreateTime >= {0}", "TimeEnd", "i.CreateTime <= {0}", "Type", "i.StorageType = {0}", "UserName", "i.CreateUsername = {0}",
                "WebSiteMark", "o.WebSiteMark = {0}", "GuidGameAccountPart", "i.GuidGameAccountPart = {0}", "Status", "i.Status = {0}")
                .Query("SELECT i.*, IFNULL(i.Remark, '') AS Comments FROM StorageInInfo i"
                    + " LEFT JOIN GameAccountPartInfo p ON p.Guid = i.GuidGameAccountPart LEFT JOIN StockOrderInfo o ON o.Guid = i.GuidOrder", "ORDER BY i.CreateTime DESC");
        }

        public ViewStockOrderInfo SelectViewStockOrderInfo(Guid Guid)
        {
            return Table.Select<ViewStockOrderInfo>(Guid);
        }

        public DataTable SelectViewStockOrderInfoList(Hashtable hash)
        {
            return new Sql().Equal(hash, OrderTerms).Query("SELECT * FROM ViewStockOrderInfo", "ORDER BY CreateTime DESC").Tables[0];
        }

        public bool UpdateStockOrderInfo(Hashtable _Hashtable, Guid Guid)
        {
            return Table.Update<StockOrderInfo>(_Hashtable, Guid);
        }

        /// <summary>
        /// Voids the arrival (Status -1) and takes its quantity back out of the character's stock
        /// (Guid); an arrival already void changes nothing.
        /// </summary>
        public bool UpdateStorageInInfo(StorageInInfo m_StorageInInfo, Guid Guid)
        {
            if (Connection.Execute("UPDATE StorageInInfo SET Status = -1 WHERE Guid = @p0 AND GuidGameAccountPart = @p1 AND Status <> -1", m_StorageInInfo.Guid, Guid) == 0) return false;
            return Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue - (SELECT TradeValue FROM StorageInInfo WHERE Guid = @p0) WHERE Guid = @p1",
                m_StorageInInfo.Guid, Guid) > 0;
        }
        public bool UpdateStorageInInfo(Hashtable m_StorageInInfo, Guid Guid)
        {
            return Table.Update<StorageInInfo>(m_StorageInInfo, Guid);
        }
    }
}
