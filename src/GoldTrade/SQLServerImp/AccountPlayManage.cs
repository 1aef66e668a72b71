using System;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class AccountPlayManage
    {
        public bool AddPlayerInfo(AccountPlayerInfo player)
        {
            return Table.Insert(player);
        }

        public bool DeleteManager(Guid managerguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool DeletePlayerInfo(Guid playerguid)
        {
            return Table.Delete<PlayerInfo>(playerguid);
        }

        public bool InsertManage(AccountManageInfo manager)
        {
            return Table.Insert(manager);
        }

        public DataTable SelectManagerList()
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataTable SelectPlayerList(Dictionary<AccountPlayerInfo.Member, object> strDic, int PageIndex, int PageSize, ref int pagecount)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdateManager(AccountManageInfo manager)
        {
            return Table.Update(manager);
        }

        public bool UpdatePlayerInfo(AccountPlayerInfo player)
        {
            return Table.Update(player);
        }
    }
}
