using System;
using System.Collections.Generic;
using System.Data;
using Entity;
using Model;

namespace SQLServerImp
{
    public class PLRecordDataManage
    {
        public bool DeleteRecordData(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public IList<PLRecordData> GetAllPLRecordData(Dictionary<string, object> odata)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public PLRecordData GetPLRecordData(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }
        public PLRecordData GetPLRecordData(Guid gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public IList<PLRecordData> GetPLRecordDataByTime(Dictionary<string, object> odata)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool InsertRecordData(PLRecordData data, SysUser user)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataTable PLOrderTracking(Dictionary<ARule.PLOrderTracking, object> odata)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool UpdateRecordData(PLRecordData data, SysUser user)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }
    }
}
