using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Model;

namespace SQLServerImp
{
    public class SaleB2BManage
    {
        public bool DeleteB2BPriceSet(Guid mGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool InsertB2BPriceSet(B2BPriceSet newB2BPriceSet)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet SelectB2BPriceSetList(Hashtable tems)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool UpdateB2BPriceInfo(List<B2BPriceSet> mList)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateSaleStatus(List<SaleOrderInfo> mList)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable getB2BUser(Hashtable wherelist)
        {
            return new SysSql().Equal(wherelist).Table("SELECT * FROM B2BPriceSet");
        }

        public DataTable getb2bPriceXML(Guid UserGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable selectB2BorderList(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }
    }
}
