using System;
using DAL.Database;
using DAL.Database.SqlServe;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace SQLServerImp
{
    public class SystemStatistics
    {
        public DataTable GetB2BCanOutStorage(Dictionary<string, object> _dic)
        {
            // a server of the game: its B2B storage, the coin sold since salest and the coin set aside
            return Sql.Typed(Connection.Query("SELECT p.GameServerCode, TOTAL(p.StorageValue) AS StorageValue,"
                + " (SELECT TOTAL(SaleTotalValue) FROM SaleOrderInfo s WHERE s.GameServerCode = p.GameServerCode AND s.CreateTime >= @p1) AS SaleTotalValue,"
                + " (SELECT TOTAL(AdjustedValue) FROM B2BAdjustedData a WHERE a.GameServerCode = p.GameServerCode) AS AjustedData"
                + " FROM GameAccountPartInfo p WHERE p.IsB2B = 1 AND p.GameServerCode LIKE @p0 || '%' GROUP BY p.GameServerCode ORDER BY p.GameServerCode",
                _dic["gamecode"], _dic["salest"]).Tables[0]);
        }

        public DataTable GetGoldOrderInfoByStorageOutOperate(Hashtable where)
        {
            // the sale orders the operator sent out of storage in the range, with the coin sent
            return new Sql().And("o.CreateUsername = {0}", where["operater"]).And("o.CreateTime >= {0}", where["starttime"]).And("o.CreateTime <= {0}", where["endtime"])
                .Table("SELECT s.Guid, s.Code, s.WebSiteMark, s.GameServerCode, s.CharacterName, s.SaleTotalValue, s.SaleTotalPrice, s.Status, o.CreateTime AS StorageOutTime,"
                + " o.TradeValue FROM StorageOutInfo o JOIN SaleOrderInfo s ON s.Guid = o.GuidOrder", "ORDER BY o.CreateTime");
        }

        public DataTable GetGoldSaleStatisticsBySite(Hashtable where)
        {
            // each site's sale orders of the range: their number, coin and price
            return new Sql().Range("CreateTime", where).Table("SELECT WebSiteMark, COUNT(*) AS SaleCount, TOTAL(SaleTotalValue) AS SaleTotalValue,"
                + " TOTAL(SaleTotalPrice) AS SaleTotalPrice FROM SaleOrderInfo", "GROUP BY WebSiteMark ORDER BY WebSiteMark");
        }

        public DataTable GetSaoHuoStockData(DateTime time, DateTime time2)
        {
            // the coin bought a server in the range
            return new Sql().And("CreateTime >= {0}", time).And("CreateTime <= {0}", time2).Table("SELECT GameServerCode, COUNT(*) AS OrderCount,"
                + " TOTAL(StockTotalValue) AS StockTotalValue, TOTAL(StockTotalPrice) AS StockTotalPrice FROM StockOrderInfo", "GROUP BY GameServerCode ORDER BY GameServerCode");
        }

        public DataTable GetStorageInTendsData(DateTime time, DateTime time2)
        {
            // the coin taken into storage a day, and its price a coin
            return new Sql().And("CreateTime >= {0}", time).And("CreateTime <= {0}", time2).Table("SELECT SUBSTR(CreateTime, 1, 10) AS Day, TOTAL(StorageInValue) AS StorageInValue,"
                + " IFNULL(TOTAL(StorageInValue * StorageInAvg) / TOTAL(StorageInValue), 0.0) AS StorageInAvg FROM StorageInInfo", "GROUP BY SUBSTR(CreateTime, 1, 10) ORDER BY Day");
        }

        public DataTable GetStorageOutValueAndPrice(DateTime time, DateTime time2)
        {
            // the coin sent out of storage a server, and its cost
            return new Sql().And("o.CreateTime >= {0}", time).And("o.CreateTime <= {0}", time2).Table("SELECT p.GameServerCode, TOTAL(o.TradeValue) AS OutValue,"
                + " TOTAL(o.TradeValue * o.StorageAvg) AS OutCost FROM StorageOutInfo o JOIN GameAccountPartInfo p ON p.Guid = o.GuidGameAccountPart",
                "GROUP BY p.GameServerCode ORDER BY p.GameServerCode");
        }

        public DataTable GetStorageValueAndPricAvg(DateTime time, DateTime time2)
        {
            // the coin taken into storage a server in the range, and its average price
            return new Sql().And("i.CreateTime >= {0}", time).And("i.CreateTime <= {0}", time2).Table("SELECT p.GameServerCode, TOTAL(i.StorageInValue) AS StorageValue,"
                + " IFNULL(TOTAL(i.StorageInValue * i.StorageInAvg) / TOTAL(i.StorageInValue), 0.0) AS PriceAvg FROM StorageInInfo i JOIN GameAccountPartInfo p ON p.Guid = i.GuidGameAccountPart",
                "GROUP BY p.GameServerCode ORDER BY p.GameServerCode");
        }

        public bool SaveB2bAdjustedData(Dictionary<string, decimal> dic)
        {
            // server -> the coin set aside on it, replacing what was set before
            foreach (KeyValuePair<string, decimal> e in dic)
            {
                Connection.Execute("DELETE FROM B2BAdjustedData WHERE GameServerCode = @p0", e.Key);
                if (Connection.Execute("INSERT INTO B2BAdjustedData (GameServerCode, AdjustedValue, CreateTime) VALUES (@p0, @p1, @p2)", e.Key, e.Value, DateTime.Now) == 0) return false;
            }
            return true;
        }
    }
}
