using System;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class PeerSiteSaleInfoManage
    {
        public int AddSaleInfo(PeerSiteSaleInfo model)
        {
            return Table.Insert(model) ? 1 : 0;
        }

        public int DeleteSaleInfo(Guid Guid)
        {
            return Table.Delete<PeerSiteSaleInfo>(Guid) ? 1 : 0;
        }

        public DataTable GetGoldOutTime(Dictionary<string, object> dic)
        {
            // The servers whose newest peer price is older than dic["Time"] (optionally of one
            // dic["GameCode"]), with that time as LastTime.
            Sql filter = new Sql().AndIf("GameServerCode LIKE {0} || '%'", dic.ContainsKey("GameCode") ? dic["GameCode"] : null);
            return filter.Query("SELECT GameServerCode, MAX(CreateTime) AS LastTime FROM PeerSiteSaleInfo",
                "GROUP BY GameServerCode HAVING MAX(CreateTime) < " + filter.Param(dic["Time"]) + " ORDER BY GameServerCode").Tables[0];
        }

        public DataTable GetLastOrderAfterTimeByGameServer(Dictionary<string, object> dic)
        {
            // The time of each server's newest sale order after dic["Time"], of dic["GameCode"] and
            // dic["WebSiteMark"] when given, as LastTime.
            return new Sql().Equal(dic, "Time", "CreateTime > {0}", "GameCode", "GameServerCode LIKE {0} || '%'")
                .Query("SELECT GameServerCode, MAX(CreateTime) AS LastTime FROM SaleOrderInfo", "GROUP BY GameServerCode ORDER BY GameServerCode").Tables[0];
        }

        public List<PeerSiteSaleInfo> GetList(ref PeerSiteSaleQuery query)
        {
            query.RecordCount = Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) FROM PeerSiteSaleInfo"));
            return Table.Rows<PeerSiteSaleInfo>(Connection.Query("SELECT * FROM PeerSiteSaleInfo ORDER BY CreateTime DESC LIMIT @p0 OFFSET @p1",
                query.PageSize, (query.PageIndex - 1) * query.PageSize).Tables[0]);
        }

        public PeerSiteSaleInfo GetModel(Guid Guid)
        {
            return Table.Select<PeerSiteSaleInfo>(Guid);
        }

        public IList<SaleProductInfo> GetProductGuid(Dictionary<string, object> dic)
        {
            // The sale products matching dic (SaleProductInfo columns: WebSiteMark, GameCode...).
            return Table.Rows<SaleProductInfo>(new Sql().Equal(dic).Query("SELECT * FROM SaleProductInfo", "ORDER BY ProductIndex").Tables[0]);
        }

        public DataTable GetWebSiteCurrentPrice(Dictionary<string, object> dic)
        {
            // The site's current product prices (dic: WebSiteMark, GameServerCode) with each product's
            // name and gold value.
            return new Sql().Equal(dic, "WebSiteMark", "p.WebSiteMark = {0}", "GameServerCode", "p.GameServerCode = {0}")
                .Query("SELECT p.*, s.ProductName, s.ProductValue FROM SalePrice p LEFT JOIN SaleProductInfo s ON s.Guid = p.GuidProduct", "ORDER BY p.GameServerCode, s.ProductIndex").Tables[0];
        }

        public DataTable GoldMinAndMaxPriceGet(Dictionary<string, object> dic)
        {
            return new Sql().Equal(dic, "GameCode", "GameServerCode LIKE {0} || '%'").Query("SELECT * FROM GoldMinAndMaxPrice", "ORDER BY WebSiteMark, GameServerCode").Tables[0];
        }

        public bool GoldMinAndMaxPriceSet(Dictionary<string, object> dic)
        {
            // One price range (MinPrice, MaxPrice) per site and server: a new one replaces the old.
            Connection.Execute("DELETE FROM GoldMinAndMaxPrice WHERE WebSiteMark = @p0 AND GameServerCode = @p1", dic["WebSiteMark"], dic["GameServerCode"]);
            return Connection.Execute("INSERT INTO GoldMinAndMaxPrice (Guid, WebSiteMark, GameServerCode, MinPrice, MaxPrice) VALUES (@p0, @p1, @p2, @p3, @p4)",
                Guid.NewGuid(), dic["WebSiteMark"], dic["GameServerCode"], dic["MinPrice"], dic["MaxPrice"]) > 0;
        }

        public Dictionary<string, object> PeerAanlyse(Dictionary<string, object> dic)
        {
            // Count, MinPrice, MaxPrice and AvgPrice of the peer prices seen between dic["StartTime"]
            // and dic["EndTime"], of dic["GameServerCode"] and dic["PGuid"] when given.
            DataRow row = new Sql().Equal(dic, "StartTime", "CreateTime >= {0}", "EndTime", "CreateTime <= {0}")
                .Query("SELECT COUNT(*), MIN(Price), MAX(Price), AVG(Price) FROM PeerSiteSaleInfo").Tables[0].Rows[0];
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("Count", Convert.ToInt32(row[0]));
            result.Add("MinPrice", row.IsNull(1) ? 0m : Convert.ToDecimal(row[1]));
            result.Add("MaxPrice", row.IsNull(2) ? 0m : Convert.ToDecimal(row[2]));
            result.Add("AvgPrice", row.IsNull(3) ? 0m : Math.Round(Convert.ToDecimal(row[3]), 4));
            return result;
        }

        public bool SetGoldSalePriceByOutTime(IList<SalePrice> list)
        {
            return SetGoldSalePriceByPeer(list);
        }

        public bool SetGoldSalePriceByPeer(IList<SalePrice> list)
        {
            // Each product's price on the site and server is changed, or added when it has none.
            bool result = true;
            foreach (SalePrice price in list)
                result &= Connection.Execute("UPDATE SalePrice SET SaleProductPrice = @p0 WHERE GuidProduct = @p1 AND GameServerCode = @p2 AND WebSiteMark = @p3",
                    price.SaleProductPrice, price.GuidProduct, price.GameServerCode, price.WebSiteMark) > 0 || Table.Insert(price);
            return result;
        }

        public int UpdateSaleInfo(PeerSiteSaleInfo model)
        {
            return Table.Update(model) ? 1 : 0;
        }
    }
}
