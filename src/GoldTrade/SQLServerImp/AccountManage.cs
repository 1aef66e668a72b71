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
    public class AccountManage
    {
        public DataSet AccountCountByGame(string websiteguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountDaySimmary(AccountDayQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountEntityAdd(Entity.Account account, string operateusercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }
        public bool AccountEntityAdd(List<Entity.Account> account, string operateusercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountEntityDelete(string guidList)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountEntityUpdate(Entity.Account account, Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountGameConfigAdd(AccountGameConfig config)
        {
            return Table.Insert(config);
        }

        public bool AccountGameConfigDelete(AccountGameConfig config)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountGameConfigEntityAdd(AccountConfig config)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountGameConfigEntityUpdate(AccountConfig config)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountGameConfigListSelect(Hashtable ht)
        {
            return Table.List<AccountGameConfig>(ht);
        }

        public AccountGameConfig AccountGameConfigSelect(Guid guid)
        {
            return Table.Select<AccountGameConfig>(guid);
        }
        public AccountGameConfig AccountGameConfigSelect(string guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountGameConfigUpdate(Hashtable ht, Guid Guid)
        {
            return Table.Update<AccountGameConfig>(ht, Guid);
        }

        public void AccountListSearch(Hashtable hash, bool flag, bool flag2)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public void AccountListSearch(Hashtable hash)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountOperationLogInsert(AccountOperationLog log)
        {
            return Table.Insert(log);
        }

        public DataSet AccountOperationLogSelect(Hashtable _ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountOrderLogAdd(AccountOrderLog log)
        {
            return Table.Insert(log);
        }

        public DataSet AccountOrderLogListSelect(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountOtherStatistics(AccountQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountOutDataAdd(AccountOutData data)
        {
            return Table.Insert(data);
        }

        public bool AccountOutDataDelete(Guid guid)
        {
            return Table.Delete<AccountOutData>(guid);
        }

        public AccountOutData AccountOutDataGet(Guid guid)
        {
            return Table.Select<AccountOutData>(guid);
        }

        public DataSet AccountOutDataSelect(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountOutDataUpdate(AccountOutData data)
        {
            return Table.Update(data);
        }

        public DataSet AccountOutDayAnalyse(AccountQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountOutIdSelect(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataTable AccountOutListCollect(Dictionary<string, object> query)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountOutSelectWithTime(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataTable AccountOutStockListSelect(Dictionary<string, object> args)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountPropertyAdd(AccountProperty property)
        {
            return Table.Insert(property);
        }

        public bool AccountPropertyDelete(Guid guid)
        {
            return Table.Delete<AccountProperty>(guid);
        }

        public DataSet AccountPropertyListSelect(Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public AccountProperty AccountPropertySelect(Guid guid)
        {
            return Table.Select<AccountProperty>(guid);
        }

        public bool AccountPropertyUpdate(Hashtable ht, Guid Guid)
        {
            return Table.Update<AccountProperty>(ht, Guid);
        }

        public bool AccountPropertyValueClear(Guid accountguid, int number)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountPropertyValueDelete(Guid guid)
        {
            return Table.Delete<AccountPropertyValue>(guid);
        }

        public DataSet AccountPropertyValueListSelect(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountPropertyValueListSelect(Guid guid, int number)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountRentGet(Guid accountguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountRentSet(IList<AccountRentPriceInfo> list, Guid AccountGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountSaleOrderAdd(AccountSaleOrder orderinfo)
        {
            return Table.Insert(orderinfo);
        }

        public DataSet AccountSaleOrderList(Hashtable hashTable)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountSaleOrderListSelect(Hashtable param, out int recordcount, int PageSize, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public AccountSaleOrderInfo AccountSaleOrderSelect(Guid Guid)
        {
            return Table.Select<AccountSaleOrderInfo>(Guid);
        }

        public AccountSaleOrderInfo AccountSaleOrderSelect(Guid guid, bool flag)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataTable AccountSaleOrderTracking(Dictionary<ARule.AccountOrderTracking, object> hashtable)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountSaleOrderUpdate(Hashtable param, Guid Guid)
        {
            return Table.Update<AccountSaleOrder>(param, Guid);
        }

        public Entity.Account AccountSelect(Guid Guid, bool flag, bool flag2)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountStatistics(AccountQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountStatusUpdate(List<string> accountRealIdList)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountStatusUpdate(string realid, int status)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountStockAdd(AccountStockInfo info)
        {
            return Table.Insert(info);
        }

        public List<Guid> AccountStockAddList(IList<AccountStockInfo> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountStockDelete(Guid accountguid)
        {
            return Table.Delete<AccountStockInfo>(accountguid);
        }

        public bool AccountStockEdit(AccountStockInfo info)
        {
            return Table.Update(info);
        }

        public DataTable AccountStockHasListSelect(AccountQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataTable AccountStockListSelect(AccountQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountStockOrderAdd(AccountStockOrder orderinfo)
        {
            return Table.Insert(orderinfo);
        }

        public DataSet AccountStockOrderListSelect(Hashtable hashselect, out int recordcount, int PageSize, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet AccountStockOrderListSelect(Hashtable hashselect, out int recordcount)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public AccountStockOrderInfo AccountStockOrderSelect(Guid guid)
        {
            return Table.Select<AccountStockOrderInfo>(guid);
        }

        public DataTable AccountStockOrderTracking(Dictionary<ARule.AccountOrderTracking, object> hashtable)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountStockOrderUpdate(Hashtable hashupdate, Guid Guid)
        {
            return Table.Update<AccountStockOrderInfo>(hashupdate, Guid);
        }

        public DataTable AccountStockSearch(Dictionary<AccountStockInfo.Value, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public int AccountTypeDelete(AccountType accountType)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public int AccountTypeInsert(AccountType accountType)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public int AccountTypeUpdate(AccountType accountType)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AccountUpdate(Hashtable accountHash, Guid Guid)
        {
            return Table.Update<AccountInfo>(accountHash, Guid);
        }

        public DataTable AccountWithOutOrder(Dictionary<string, object> datas)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool BatchEditAccountPrice(List<AccountInfo> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public int CheckAccount(Dictionary<string, string> queryParams)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool CheckIsAccountSite(string guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public int CheckRealId(string id)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool DeleteAccountCoupon(AccountCouponInfo couponInfo)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public AccountStockInfo GetAccountStockInfo(Guid guid)
        {
            return Table.Select<AccountStockInfo>(guid);
        }

        public bool InsertAccountCoupon(List<AccountCouponInfo> couponInfo)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool InsertPaymentPaypal(PaymentPaypal paymentinfo)
        {
            return Table.Insert(paymentinfo);
        }

        public bool PriceInPhase(string id, decimal price)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet SelectAccountCoupon(Hashtable _ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet SelectAccountSaleOrderInfoList(Hashtable param, out int recordcount, out int count, int PageSize, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet SelectAccountSiteCoupon(Hashtable _ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet SelectAccountStockOrderInfoList(Hashtable hashselect, out int recordcount, out int count, int PageSize, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet SelectAccountType(Hashtable hash)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet SelectPaymentPaypalList(Hashtable param)
        {
            return Table.List<PaymentPaypal>(param);
        }

        public DataSet SelectPaymentPaypalList(Hashtable param, bool tag)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdateAccountCoupon(AccountCouponInfo couponInfo)
        {
            return Table.Update(couponInfo);
        }

        public int UpdatePaypalPrice(decimal Price, Guid GuidOrder)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdateSetAccountSite(bool boo, string guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool WOWAccountInfoAdd(WOWAccountInfo _info)
        {
            return Table.Insert(_info);
        }

        public bool WOWAccountInfoDelete(Guid _guid)
        {
            return Table.Delete<WOWAccountInfo>(_guid);
        }

        public bool WOWAccountInfoEdit(WOWAccountInfo _info)
        {
            return Table.Update(_info);
        }
    }
}
