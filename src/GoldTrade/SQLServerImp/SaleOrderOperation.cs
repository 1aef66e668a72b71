using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using Arguments.Returns;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class SaleOrderOperation
    {
        public static readonly SaleOrderOperation Value = new SaleOrderOperation();

        public DataSet AlphaPaymentInfoGet(string userEmail, string orderCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool DeleteSaleOrderNote(Guid noteguid)
        {
            return Table.Delete<SaleOrderNote>(noteguid);
        }

        public string GetCharacterNameByGuid(Guid callturePartGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public SaleOrderPromotion GetOldSaleOrderPromotion(Guid PromotionGuid)
        {
            return Table.Select<SaleOrderPromotion>(PromotionGuid);
        }

        public DataSet GetOrderDetails(Guid orderGuid, DateTime ordertime, bool selectlog, bool selectpayment, bool isCanSeeAll, bool isCanSeePayEmail, bool isBF2009)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet GetOrderDetails(Guid orderGuid, DateTime ordertime, bool selectlog, bool selectpayment, bool isCanSeeAll, bool isCanSeePayEmail)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public decimal GetOrderTotalPrice(Guid _orderguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet GetOutByOrder(Guid orderguid)
        {
            return Connection.Query("SELECT o.*, p.GameServerCode, p.CharacterName FROM StorageOutInfo o LEFT JOIN GameAccountPartInfo p ON p.Guid = o.GuidGameAccountPart"
                + " WHERE o.GuidOrder = @p0 ORDER BY o.CreateTime", orderguid);
        }

        public DataTable GetPaymentList(List<Guid> guidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet GetSaleOrderByPriceId(string priceid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GetSaleOrderTotalValueFormGameCode(int state)
        {
            // the coin of the sale orders in that state, a server
            return new SysSql().And("Status = {0}", state).Table("SELECT GameServerCode, TOTAL(SaleTotalValue) AS TotalValue FROM SaleOrderInfo", "GROUP BY GameServerCode");
        }

        public List<SaleOrderInfo> GetUnUsualSaleOrders(Dictionary<string, object> condition)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool GoldCharacterLogAdd(CharacterLog log)
        {
            return Table.Insert(log);
        }

        public DataTable GoldCharacterLogAnalyse(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GoldCharacterLogSearch(GoldSaleCharacterLogQuery args, out int count)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GoldCharacterLogSearchByUser(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool GoldSaleOrderStatusUpdateWS(Hashtable arg)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool InsertPaymentPaypal(PaymentPaypal paymentinfo)
        {
            return Table.Insert(paymentinfo);
        }

        public bool InsertSaleOrderInfo(List<SaleOrderInfo> mList)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool InsertSaleOrderLog(SaleOrderLog log)
        {
            return Table.Insert(log);
        }

        public bool InsertSaleOrderNote(SaleOrderNote noteinfo)
        {
            return Table.Insert(noteinfo);
        }

        public bool InsertSaleOrderPromotion(SaleOrderPromotion Promotion)
        {
            return Table.Insert(Promotion);
        }

        public bool InsertStorageOutInfo(StorageOutInfo m_StorageOutInfo, decimal storagevalue, Guid guidAccountgame)
        {
            // The character's stock is lowered only while it still holds the quantity; the stock-out
            // keeps the character's average price as its cost.
            GameAccountPartInfo part = Table.Select<GameAccountPartInfo>(guidAccountgame);
            if (part == null) return false;
            if (m_StorageOutInfo.CreateTime == DateTime.MinValue) m_StorageOutInfo.CreateTime = DateTime.UtcNow.AddHours(8);
            if (m_StorageOutInfo.StorageAvg == 0) m_StorageOutInfo.StorageAvg = part.StoragePriceAvg;
            if (Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue - @p0 WHERE Guid = @p1 AND StorageValue >= @p0", storagevalue, guidAccountgame) == 0)
                return false;
            if (Table.Insert(m_StorageOutInfo)) return true;
            Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue + @p0 WHERE Guid = @p1", storagevalue, guidAccountgame);
            return false;
        }

        public DataSet OldOrderDataList(Hashtable parameter, out int recordcount, out int count, int pagesize, int pageindex)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public Dictionary<string, object> OldPlayerOrderAnalyse(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet OldSaleOrderInfoList(Hashtable arg, ref int recordcount, ref int count, int PageSize, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet OrderStatByStatus(Hashtable hashargs)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public int OutStorage(Guid calltureOrderGuid, Guid callturePartGuid, decimal calltureOutValue, string HandleLog, string text, string text2, ref decimal valueOutP, int oldstatus, string text3, ref decimal valueOutP_Given)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable PLStatHistoryOrderCheck(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable PLStatHistoryOrderPhoneCheck(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable PaymentListGet(List<Guid> guidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable PaymentListGet(List<Guid> guidlist, bool boo)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable SaleGoldYield(DateTime StartTime, DateTime EndTime, Guid ManagerGuid, string CouponCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool SaleOrderAdd(GoldSaleOrder order, IList<SaleOrderProduct> Product)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool SaleOrderEdit(GoldSaleOrder order)
        {
            return Table.Update(order);
        }

        public bool SaleOrderEdit(GoldSaleOrder order, IList<SaleOrderProduct> Product)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable SaleOrderSearch(Hashtable hashargs, ref int sumCount, int PageSize, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SearchBF2009SaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag, bool flag2)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SearchBF2009SaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable SearchOrderLog(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SearchSaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag, bool flag2)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SearchSaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public int SearchUnusualOrder(IList<Guid> guidlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public SaleOrderInfo Select2009SaleOrderInfo(Guid Guid, bool flag)
        {
            return Table.Select<SaleOrderInfo>(Guid);
        }

        public ViewSaleHistoryOrder SelectAutoCheckInfo(Guid m_Guid)
        {
            return Table.Select<ViewSaleHistoryOrder>(m_Guid);
        }

        public DataTable SelectAutoChecking(string Email)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectBF2009SaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag, bool flag2)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectBF2009SaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectOldDataLogList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectOldDataProductList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectOldPaymentPaypalList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public SaleOrderInfo SelectOldSaleOrderInfo(Guid orderGuid)
        {
            return Table.Select<SaleOrderInfo>(orderGuid);
        }

        public DataSet SelectOldSaleOrderLogList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectOldSaleOrderProductList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectPaymentPaypalList(Hashtable ht)
        {
            return Table.List<PaymentPaypal>(ht);
        }

        public List<Guid> SelectSaleOrderGuidList(SysUser user, int status, DateTime start, DateTime end)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public SaleOrderInfo SelectSaleOrderInfo(Guid orderguid)
        {
            return Table.Select<SaleOrderInfo>(orderguid);
        }

        public SaleOrderInfo SelectSaleOrderInfo(Guid Guid, bool flag)
        {
            return Table.Select<SaleOrderInfo>(Guid);
        }

        public DataSet SelectSaleOrderInfoList(Hashtable ht)
        {
            return Table.List<SaleOrderInfo>(ht);
        }

        public DataSet SelectSaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag, bool flag2)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectSaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public PagedQueryArgs<DataSet> SelectSaleOrderInfoLists(PagedQueryArgs<Hashtable> arg)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public SaleOrderLog SelectSaleOrderLog(Guid logguid, DateTime MinValue)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectSaleOrderLogList(Hashtable hash)
        {
            return Table.List<SaleOrderLog>(hash);
        }

        public DataSet SelectSaleOrderNoteList(Hashtable ht)
        {
            return Table.List<SaleOrderNote>(ht);
        }

        public DataSet SelectSaleOrderNoteListByType(int[] type)
        {
            return new SysSql().In("NoteType", type).Set("SELECT * FROM SaleOrderNote");
        }

        public DataSet SelectSaleOrderProductList(Hashtable ht)
        {
            return Table.List<SaleOrderProduct>(ht);
        }

        public StorageOutInfo SelectStorageOutInfo(Guid guid)
        {
            return Table.Select<StorageOutInfo>(guid);
        }

        public DataTable StatHistoryOrderCheck(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public Dictionary<int, int> StatHistoryOrderFromUser(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable StatHistoryOrderPhoneCheck(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable StatHistoryQueryFromUser(Hashtable ht, string text, ref int pageCount, int pageSize, int pagePrve)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet StatOrderInfo(string sitemark, DateTime datetime, DateTime nextmonth, DateTime mbefore)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateOrderStorageStatus(SaleOrderInfo info)
        {
            return Table.Update(info);
        }

        public bool UpdatePaymentPaypal(Hashtable ht, Guid Guid)
        {
            return Table.Update<PaymentPaypal>(ht, Guid);
        }

        public bool UpdateSaleOrderInfo(Hashtable htValue, Guid orderguid)
        {
            // The channel hand-out names the given total OrderGivenValue and the lock
            // OperationLockUserCode/Name.
            Hashtable values = new Hashtable();
            foreach (DictionaryEntry e in htValue)
                values[e.Key.ToString().Replace("OrderGivenValue", "GivenValue").Replace("OperationLock", "Lock")] = e.Value;
            return Table.Update<SaleOrderInfo>(values, orderguid);
        }

        public bool UpdateSaleOrderLog(Hashtable ht, Guid logguid)
        {
            return Table.Update<SaleOrderLog>(ht, logguid);
        }

        public bool UpdateSaleOrderLog(Hashtable ht, Guid logguid, string dbname)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateSaleOrderNote(Hashtable ht, Guid Guid)
        {
            return Table.Update<SaleOrderNote>(ht, Guid);
        }

        public bool UpdateStorageOutInfo(Hashtable hash, Guid Guid)
        {
            return Table.Update<StorageOutInfo>(hash, Guid);
        }
        /// <summary>
        /// Voids the stock-out (Status -1) and gives its quantity back to the character (Guid); a
        /// stock-out already void changes nothing.
        /// </summary>
        public bool UpdateStorageOutInfo(StorageOutInfo hash, Guid Guid)
        {
            if (Connection.Execute("UPDATE StorageOutInfo SET Status = -1 WHERE Guid = @p0 AND GuidGameAccountPart = @p1 AND Status <> -1", hash.Guid, Guid) == 0) return false;
            return Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue + (SELECT TradeValue FROM StorageOutInfo WHERE Guid = @p0) WHERE Guid = @p1",
                hash.Guid, Guid) > 0;
        }

        public bool VipOrderSet(Guid OrderGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }
    }
}
