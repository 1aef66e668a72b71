using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SaleGameUserManage
    {
        public bool DeleteUserWebLogin(Guid Guid)
        {
            return Table.Delete<UserWebLogin>(Guid);
        }

        public DataSet GetStockUserGameLevel(Guid userInfoGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageStat(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet GetUserInfo(Hashtable wherelist)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet GetUserInfoByGuidList(List<Guid> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet GetUserWebInfoByGuids(string ids)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool InsertUserWebInfo(UserWebInfo userWebInfo)
        {
            return Table.Insert(userWebInfo);
        }

        public bool InsertUserWebLogin(UserWebLogin userweblogin)
        {
            return Table.Insert(userweblogin);
        }

        public UserWebInfo SelectUserInfoFromEmail(string strEmail)
        {
            DataTable t = DAL.Database.Connection.Query("SELECT * FROM UserWebInfo WHERE Email = @p0", strEmail).Tables[0];
            return t.Rows.Count == 0 ? null : Table.Fill(new UserWebInfo(), t.Rows[0]);
        }

        public DataSet SelectUserWebGameServerList(Hashtable wherelist)
        {
            return Table.List<UserWebGameServer>(wherelist);
        }

        public DataSet SelectUserWebInfoList(Hashtable wherelist)
        {
            return Table.List<UserWebInfo>(wherelist);
        }

        public UserWebLogin SelectUserWebLogin(Guid loginGuid)
        {
            return Table.Select<UserWebLogin>(loginGuid);
        }

        public DataSet SelectUserWebLoginList(Hashtable wherelist)
        {
            return Table.List<UserWebLogin>(wherelist);
        }

        public DataSet SelectViewUserInfo(Hashtable wherelist, out int recordcount, int PageSize, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectViewUserInfoWithSort(Hashtable wherelist, out int recordcount, int PageSize, int PageIndex, int sortCol)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectViewWebUserInfo(Hashtable wherelist, int count)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateStockUserGameLevel(List<StockUserGameLevel> userGameLevel)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateUserWebInfo(Hashtable wherelist, Guid Guid)
        {
            return Table.Update<UserWebInfo>(wherelist, Guid);
        }

        public bool UpdateUserWebLogin(Hashtable wherelist, Guid loginGuid)
        {
            return Table.Update<UserWebLogin>(wherelist, loginGuid);
        }

        public decimal UserWebGameServerStorageGet(string gameservercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }
    }
}
