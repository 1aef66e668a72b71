using System;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class StorageHandleManage
    {
        public bool Add(StorageHandleLog log)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public StorageHandleLog GetInfo(Guid Guid)
        {
            return Table.Select<StorageHandleLog>(Guid);
        }

        public StorageHandleLog GetOrderHandleInfo(Guid orderguid)
        {
            return Table.Select<StorageHandleLog>(orderguid);
        }

        public int GetPartAccountType(Guid partguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool IsCanBeAdded(Guid orderguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool Update(Dictionary<StorageHandleLog.Value, object> updateData, Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataTable search(Dictionary<StorageHandleLog.Value, object> where)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }
    }
}
