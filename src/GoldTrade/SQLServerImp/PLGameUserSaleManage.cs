using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class PLGameUserSaleManage
    {
        public static readonly PLGameUserSaleManage Value = new PLGameUserSaleManage();

        public PLOrderPromotion GetOrderCouponInfo(Guid _orderguid)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public int GetPLOrderClientStatusCount(Guid OrderGuid, int[] numbers)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet GetPlOrderAndClientList(PLOrderQuery args, SysUser operateuser)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet GetViewPLClientOrderInfo(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool InsertPLOrderClient(PLOrderClient orderclient)
        {
            return Table.Insert(orderclient);
        }

        public bool InsertPLOrderInfo(PLOrderInfo info, IList<PLOrderProduct> Product)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool InsertPLOrderInfo(PLOrderInfo info, IList<PLOrderProduct> Product, PLOrderPromotion Promotion)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet PLOrderAccounting(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool PLOrderBalance(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool PLOrderPayMentSet(IList<PLOrderPaymentHandleArgs> args)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public IList<PLOrder> PLOrderSearch(PLOrderQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool PLPrderCompleteSet(Hashtable ht, Guid OrderGuid, IList<PLOrderClient> list)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet SearchPLOrderInfoList(PLOrderQuery query, SysUser user, out int PageSum)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public PLOrderClient SelectPLOrderClient(Guid ClientOrderGuid)
        {
            return Table.Select<PLOrderClient>(ClientOrderGuid);
        }

        public DataSet SelectPLOrderClientList(Hashtable parameters, int PageIndex, int PageSize, out int recordcount)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public PLOrderInfo SelectPLOrderInfo(Guid orderguid)
        {
            return Table.Select<PLOrderInfo>(orderguid);
        }

        public DataSet SelectPLOrderInfoList(Hashtable ht)
        {
            return Table.List<PLOrderInfo>(ht);
        }

        public DataSet SelectPLOrderProductList(Hashtable ht)
        {
            return Table.List<PLOrderProduct>(ht);
        }

        public DataSet SelectPLShouldCompleteClientOrderList(Dictionary<string, object> oparameters)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public ViewPLClientOrderInfo SelectViewPLClientOrderInfo(Guid ClientOrderGuid)
        {
            return Table.Select<ViewPLClientOrderInfo>(ClientOrderGuid);
        }

        public bool SetWorkRoomPriceInfo(List<B2BPriceSet> mList)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool UpdatePLOrderClient(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLOrderClient>(ht, Guid);
        }

        public bool UpdatePLOrderInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLOrderInfo>(ht, Guid);
        }

        public bool UpdatePLOrderProduct(Hashtable ht, Guid guid)
        {
            return Table.Update<PLOrderProduct>(ht, guid);
        }

        public DataTable ViewPLSendOrderInfoGet()
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet getPLWorkRoomPrice(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }
    }
}
