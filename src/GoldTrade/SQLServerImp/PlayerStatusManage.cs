using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class PlayerStatusManage
    {
        public bool AddInfo(IList<PlayerStatusInfo> playerstatuslist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool DeletePlayerStatusInfo(Guid playerguid)
        {
            return Table.Delete<PlayerStatusInfo>(playerguid);
        }

        public DataTable SearchPlayerStatusList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable SearchPlayerStatusList(string gameservercode, int count)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool UpdateInfo(IList<PlayerStatusInfo> playerstatuslist)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public bool UpdatePlayerStatusInfo(IList<PlayerStatusInfo> list)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }
    }
}
