/*
 * Declares group add, update and delete-by-Guid calls returning int, plus a DataTable listing of
 * all groups.
 */
using System;
using System.Data;
using Model;

namespace IDAL
{
    public interface IManageGroupInfo
    {
        int AddGroup(ManageGroup mg);

        int DeleteGroup(Guid guid);

        DataTable GetGroupList();

        int UpdateGroup(ManageGroup mg);
    }
}
