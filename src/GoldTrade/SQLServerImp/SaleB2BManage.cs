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
            return DAL.Database.SqlServe.Table.Delete<B2BPriceSet>(mGuid);
        }

        /// <summary>
        /// Stores the pay user's price for a game under GuidPayUser and GameCode; a new Guid is
        /// given when it has none.
        /// </summary>
        public bool InsertB2BPriceSet(B2BPriceSet newB2BPriceSet)
        {
            if (newB2BPriceSet.Guid == Guid.Empty) newB2BPriceSet.Guid = Guid.NewGuid();
            return DAL.Database.Connection.Execute("INSERT INTO B2BPriceSet (Guid, GuidPayUser, GameCode, PriceConfig) VALUES (@p0, @p1, @p2, @p3)",
                newB2BPriceSet.Guid, newB2BPriceSet.UserGuid, newB2BPriceSet.GameServerCode, newB2BPriceSet.PriceConfig) > 0;
        }

        public DataSet SelectB2BPriceSetList(Hashtable tems)
        {
            return DAL.Database.SqlServe.Table.List<B2BPriceSet>(tems);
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
            // the pay user's price rows: the code asks for them by UserGuid
            return DAL.Database.Connection.Query("SELECT * FROM B2BPriceSet WHERE GuidPayUser = @p0", wherelist["UserGuid"]).Tables[0];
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
