using System;
using System.Collections;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class CRMSaleDataAnalysis
    {
        public bool AddAdjustedInfo(AdjustedDataInfo info)
        {
            return Table.Insert(info);
        }

        public bool DeleteAdjustedInfo(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public AdjustedDataInfo GetAdjustedInfo(Guid guid)
        {
            return Table.Select<AdjustedDataInfo>(guid);
        }

        public IList<CRMAdjustedEntity> SearchAdjustedList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateAdjustedInfo(AdjustedDataInfo info)
        {
            return Table.Update(info);
        }
    }
}
