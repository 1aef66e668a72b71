using System;
using System.Collections.Generic;
using System.Data;
using Model;

namespace SQLServerImp
{
    public class AccountIndexManage
    {
        public DataSet AccountList(Guid WebSiteGuid, string GameCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet GetAccountListByIndex(Guid websiteguid, int start, int end)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet GetIndexListByWebsite(Guid websieguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool IndexAdd(List<AccountIndexInfo> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool IndexDelete(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataSet IndexList(string text, string s)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }
        public DataSet IndexList(string text, Guid s)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool IndexListCopy(Guid websiteguid, IList<AccountIndexInfo> listDefalut)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool IndexUpdate(Dictionary<Guid, int> dlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }
    }
}
