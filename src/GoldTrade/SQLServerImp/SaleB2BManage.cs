using DAL.Database;
using DAL.Database.SqlServe;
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
        /// Stores the pay user's price for a server; a new Guid is given when it has none.
        /// </summary>
        public bool InsertB2BPriceSet(B2BPriceSet newB2BPriceSet)
        {
            if (newB2BPriceSet.Guid == Guid.Empty) newB2BPriceSet.Guid = Guid.NewGuid();
            return DAL.Database.SqlServe.Table.Insert(newB2BPriceSet);
        }

        public DataSet SelectB2BPriceSetList(Hashtable tems)
        {
            // the code filters by the pay user (GuidPayUser) and the server (GameCode)
            Hashtable where = new Hashtable();
            foreach (DictionaryEntry e in tems)
                where[e.Key.ToString().Replace("GuidPayUser", "UserGuid").Replace("GameCode", "GameServerCode")] = e.Value;
            return DAL.Database.SqlServe.Table.List<B2BPriceSet>(where);
        }

        public bool UpdateB2BPriceInfo(List<B2BPriceSet> mList)
        {
            // A user's price for a server replaces the stored one, or is added.
            foreach (B2BPriceSet price in mList)
                if (Connection.Execute("UPDATE B2BPriceSet SET PriceConfig = @p0 WHERE UserGuid = @p1 AND GameServerCode = @p2", price.PriceConfig, price.UserGuid, price.GameServerCode) == 0
                    && Connection.Execute("INSERT INTO B2BPriceSet (Guid, UserGuid, GameServerCode, PriceConfig) VALUES (@p0, @p1, @p2, @p3)", Guid.NewGuid(), price.UserGuid, price.GameServerCode, price.PriceConfig) == 0)
                    return false;
            return true;
        }

        public bool UpdateSaleStatus(List<SaleOrderInfo> mList)
        {
            bool result = mList.Count > 0;
            foreach (SaleOrderInfo order in mList)
                result &= Connection.Execute("UPDATE SaleOrderInfo SET Status = @p0 WHERE Guid = @p1", order.Status, order.Guid) > 0;
            return result;
        }

        public DataTable getB2BUser(Hashtable wherelist)
        {
            // The users that have B2B prices, one row a price.
            return new Sql().Equal(wherelist, "UserGuid", "b.UserGuid = {0}", "GameServerCode", "b.GameServerCode IN ({0})", "WebSiteMark", "l.WebSiteMark = {0}", "Username", "l.Username = {0}")
                .Query("SELECT b.UserGuid, l.Username, l.WebSiteMark, b.GameServerCode, b.PriceConfig FROM B2BPriceSet b LEFT JOIN UserWebLogin l ON l.Guid = b.UserGuid", "ORDER BY l.Username, b.GameServerCode").Tables[0];
        }

        public DataTable getb2bPriceXML(Guid UserGuid)
        {
            return Connection.Query("SELECT GameServerCode, PriceConfig FROM B2BPriceSet WHERE UserGuid = @p0 ORDER BY GameServerCode", UserGuid).Tables[0];
        }

        public DataTable selectB2BorderList(Hashtable ht)
        {
            // Orders of the B2B buyers: e-mails of users that have B2B prices, filtered as an order search.
            return new Sql().Equal(SaleOrderOperation.Normalize(ht), SaleOrderOperation.OrderTerms(true, true)).And("o.Email IN (SELECT w.Email FROM UserWebInfo w JOIN B2BPriceSet b ON b.UserGuid = w.GuidUser)")
                .Query("SELECT o.* FROM SaleOrderInfo o", "ORDER BY o.CreateTime DESC").Tables[0];
        }
    }
}
