using System;
using System.Collections.Generic;
using System.Data;
using Arguments;
using Model;

namespace SQLServerImp
{
    public class PLCouponManage
    {
        public bool Add(PLCouponInfo _info)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool Delete(Guid _guid)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public PLCouponInfo Get(Guid _guid)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public PLCouponInfo GetCouponInfo(PLCouponQuery _query)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataTable Search(Dictionary<PLCouponInfo.Member, object> _tmpDic)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool Update(PLCouponInfo _info)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }
    }
}
