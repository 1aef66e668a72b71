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
    public class SearchAccountManage
    {
        public bool AddAccountInfo(SearchAccountEntity entity)
        {
            return Table.Insert(entity);
        }

        public bool AddAccountInfoList(IList<SearchAccountInfo> accountInfo)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool AddAccountServer(ServerCodeAccount info)
        {
            return Table.Insert(info);
        }

        public bool AddServerInfo(IList<ServerCodeAccount> list)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool DeleteAccountInfo(Guid accountguid)
        {
            return Table.Delete<AccountInfo>(accountguid);
        }

        public bool DeleteAccountServer(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable GetAccountByServerCode(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public SearchAccountInfo GetAccountInfo(Guid accountguid)
        {
            return Table.Select<SearchAccountInfo>(accountguid);
        }

        public DataTable GetAccountList()
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public IList<ServerCodeAccount> GetAccountServerInfo(Guid accountguid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public ServerCodeAccount GetServerInfo(Guid guid)
        {
            return Table.Select<ServerCodeAccount>(guid);
        }

        public DataTable SearchAccountInfo(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable SearchAccountServerList(AccountServerQuery args)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public Dictionary<string, object> SearchServerAndAccountSearch(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool SetAccountStatus(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool Update(SearchAccountEntity entity)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool UpdateAccountServer(ServerCodeAccount info)
        {
            return Table.Update(info);
        }
    }
}
