using System;
using System.Collections.Generic;
using Entity;
using Model;

namespace SQLServerImp
{
    public class AccountRecordDataManage
    {
        public bool DeleteRecordData(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public AccountRecordData GetAccountRecordData(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }
        public AccountRecordData GetAccountRecordData(Guid gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public IList<AccountRecordData> GetAccountRecordDataByTime(Dictionary<string, object> odata)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public IList<AccountRecordData> GetAllAccountRecordData(Dictionary<string, object> odata)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool InsertRecordData(AccountRecordData data, SysUser user)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdateRecordData(AccountRecordData data, SysUser user)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }
    }
}
