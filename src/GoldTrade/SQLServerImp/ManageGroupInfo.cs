using System;
using System.Data;
using IDAL;
using Model;

namespace SQLServerImp
{
    public class ManageGroupInfo : IManageGroupInfo
    {
        public int AddGroup(ManageGroup mg)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public int DeleteGroup(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public DataTable GetGroupList()
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }

        public int UpdateGroup(ManageGroup mg)
        {
            throw new NotImplementedException("GoldTrade step 2: CRM");
        }
    }
}
