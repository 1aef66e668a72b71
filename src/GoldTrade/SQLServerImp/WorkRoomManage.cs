using System;
using System.Collections;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class WorkRoomManage
    {
        public bool DeleteUserGiftsInfo(Guid Guid)
        {
            return Table.Delete<UserGiftsInfo>(Guid);
        }

        public bool InsertUserGiftsInfo(UserGiftsInfo info)
        {
            return Table.Insert(info);
        }

        public bool UpdateUserGiftsInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<UserGiftsInfo>(ht, Guid);
        }

        public bool UserPriceSet(Dictionary<string, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }
    }
}
