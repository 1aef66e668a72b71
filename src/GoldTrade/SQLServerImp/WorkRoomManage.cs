/*
 * Adds, changes and deletes users' gift rows by Guid, and sets the storage prices of one game
 * server belonging to a user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DAL.Database;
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

        /// <summary>
        /// When ImplementationPrice is absent or null, null is passed and COALESCE keeps the stored
        /// purchase price. The other three keys are required; a missing one throws
        /// KeyNotFoundException. Returns true when some row matched the user and server.
        /// </summary>
        public bool UserPriceSet(Dictionary<string, object> d)
        {
            // d: GuidUser and GameServerCode select the user's server storage; StoragePrice is its gold
            // price and ImplementationPrice, when given, the purchase price.
            return Connection.Execute("UPDATE UserWebGameServer SET GameServerStoragePrice = @p0, GameServerStorageImplementationPrice = COALESCE(@p1, GameServerStorageImplementationPrice)"
                + " WHERE GuidUser = @p2 AND GameServerCode = @p3", d["StoragePrice"], d.ContainsKey("ImplementationPrice") ? d["ImplementationPrice"] : null,
                d["GuidUser"], d["GameServerCode"]) > 0;
        }
    }
}
