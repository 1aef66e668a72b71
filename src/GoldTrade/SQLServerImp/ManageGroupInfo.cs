/*
 * Implements IManageGroupInfo over the ManageGroup table. Add and update turn the Table helper's
 * bool into 1 or 0. Delete returns the row count of its own DELETE, and the list comes sorted by
 * GroupName.
 */
using System;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using IDAL;
using Model;

namespace SQLServerImp
{
    public class ManageGroupInfo : IManageGroupInfo
    {
        public int AddGroup(ManageGroup mg)
        {
            return Table.Insert(mg) ? 1 : 0;
        }

        public int DeleteGroup(Guid guid)
        {
            return Connection.Execute("DELETE FROM ManageGroup WHERE Guid = @p0", guid);
        }

        public DataTable GetGroupList()
        {
            return Connection.Query("SELECT * FROM ManageGroup ORDER BY GroupName").Tables[0];
        }

        public int UpdateGroup(ManageGroup mg)
        {
            return Table.Update(mg) ? 1 : 0;
        }
    }
}
