using System;
using System.Collections.Generic;
using System.Data;
using Arguments.CRM;
using DAL.Database.SqlServe;
using IDAL;
using Model;

namespace SQLServerImp
{
    public class CRMOrderInfoManage : ICRMOrderInfoManage
    {
        public bool Add(CRMOrderInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool AllocationOrder(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool CheckIsCrm(Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CrmChangeWebSiteOrderSearch(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable CrmOrderPageSearch(CRMOrderQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CrmOrderSearch(CRMOrderQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataSet CrmSaleOrderAnalysis(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable GetCRMUserOrder(string username)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public void GetEmails(Guid Guid, ref string email, ref string priceEmail)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public CRMOrderInfo GetInfo(Guid orderguid)
        {
            return Table.Select<CRMOrderInfo>(orderguid);
        }

        public bool Operate(CRMOrderInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public Dictionary<string, object> PlayerOlderOrderGet(Guid playerguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool Update(CRMOrderInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }
    }
}
