/*
 * Data access for storage handling records (StorageHandleLog). It covers inserting, reading by
 * Guid, and the newest record of an order. It also covers the account type behind a character, a
 * check that an order has no record in force, updates, and a filtered search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class StorageHandleManage
    {
        public bool Add(StorageHandleLog log)
        {
            return Table.Insert(log);
        }

        public StorageHandleLog GetInfo(Guid Guid)
        {
            return Table.Select<StorageHandleLog>(Guid);
        }

        public StorageHandleLog GetOrderHandleInfo(Guid orderguid)
        {
            // Only the newest record of the order is read; null when the order has none.
            DataTable table = Connection.Query("SELECT * FROM StorageHandleLog WHERE OrderGuid = @p0 ORDER BY CreateTime DESC LIMIT 1", orderguid).Tables[0];
            return table.Rows.Count == 0 ? null : Table.Fill(new StorageHandleLog(), table.Rows[0]);
        }

        public int GetPartAccountType(Guid partguid)
        {
            object type = Connection.Scalar("SELECT a.Type FROM GameAccountPartInfo p JOIN GameAccountInfo a ON a.Guid = p.GuidGameAccount WHERE p.Guid = @p0", partguid);
            // -1 covers both a character with no matching account and an account whose Type is
            // null.
            return type == null || type == DBNull.Value ? -1 : Convert.ToInt32(type);
        }

        public bool IsCanBeAdded(Guid orderguid)
        {
            // An order takes a new record only when none of its records is still in force (not void).
            return Convert.ToInt64(Connection.Scalar("SELECT COUNT(*) FROM StorageHandleLog WHERE OrderGuid = @p0 AND Status <> -1", orderguid)) == 0;
        }

        public bool Update(Dictionary<StorageHandleLog.Value, object> updateData, Guid Guid)
        {
            // The typed dictionary is copied into a Hashtable for the shared update helper.
            return Table.Update<StorageHandleLog>(new Hashtable(updateData), Guid);
        }

        public DataTable search(Dictionary<StorageHandleLog.Value, object> where)
        {
            // The time keys bound their columns inclusively, and StatusList is compared with
            // Status; the newest records come first.
            return new Sql().Equal(where, "StartTime", "StartTime >= {0}", "EndTime", "EndTime <= {0}", "OrderST", "OrderTime >= {0}",
                "OrderET", "OrderTime <= {0}", "StatusList", "Status = {0}").Query("SELECT * FROM StorageHandleLog", "ORDER BY CreateTime DESC").Tables[0];
        }
    }
}
