/*
 * Keeps game accounts and their characters (GameAccountPartInfo rows), where each character holds
 * a stock quantity StorageValue at an average price StoragePriceAvg, in one of two storages chosen
 * by FormType. It also keeps storage checks, gold check logs and site flow stats. Most methods
 * hand a model or a filter hashtable straight to Table or Sql, and FormType values always pass
 * through Form first. Stock totals come from Stat, which returns a quantity and its
 * quantity-weighted average price. InsertOutINCheckInfo moves stock from one character to another
 * and records any loss as a storage check; the class keeps no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class SysStorageManage
    {
        /// <summary>
        /// Characters are kept in two storages told apart by FormType: 2, or 1 for any other value
        /// and when none is given.
        /// </summary>
        private static int Form(object formtype)
        {
            // Convert.ToInt32 accepts a boxed int or a numeric string, so "2" selects storage 2
            // while 0, 3 or null select storage 1; a non-numeric string throws FormatException.
            return formtype != null && Convert.ToInt32(formtype) == 2 ? 2 : 1;
        }

        public bool DeleteGameAccountInfo(GameAccountInfo info)
        {
            return Table.Delete<GameAccountInfo>(info.Guid);
        }

        public bool DeleteGameAccountPartInfo(GameAccountPartInfo part)
        {
            return Table.Delete<GameAccountPartInfo>(part.Guid);
        }

        public bool DeleteStorageCheckInfo(Guid checkguid)
        {
            return Table.Delete<StorageCheckInfo>(checkguid);
        }

        public bool DeleteWebSiteFlowStats(Guid guid)
        {
            return Table.Delete<WebSiteFlowStats>(guid);
        }

        public DataTable GetHeFeiStorageValue()
        {
            // Sums stock per server for storage 2 only; COALESCE turns a server whose StorageValue
            // values are all null into 0 rather than null.
            return Sql.Typed(Connection.Query("SELECT GameServerCode, COALESCE(SUM(StorageValue), 0) AS sumstorage FROM GameAccountPartInfo"
                + " WHERE FormType = 2 GROUP BY GameServerCode").Tables[0], typeof(decimal), "sumstorage");
        }

        public DataSet GetStocks(List<Guid> listGuid)
        {
            return new Sql().In("Guid", listGuid).Query("SELECT * FROM GameAccountPartInfo");
        }

        public decimal[] GetStorageStat(string GameServerCode, int FormType)
        {
            // Unlike the overload below, this narrows the totals to one storage, and FormType goes
            // through Form, so a FormType of 5 is counted as storage 1.
            return Stat(new Sql().AndIf("GameServerCode = {0}", GameServerCode).And("FormType = {0}", Form(FormType)));
        }

        public decimal[] GetStorageStat(string GameServerCode)
        {
            // Counts both storages together.
            return Stat(new Sql().AndIf("GameServerCode = {0}", GameServerCode));
        }

        /// <summary>
        /// The stock of the matching characters: [0] the quantity, [1] its average price weighted by
        /// quantity (0 when there is no stock).
        /// </summary>
        private static decimal[] Stat(Sql filter)
        {
            // Both sums come back in one row, and COALESCE keeps each at 0 when no character
            // matches, so row[0] and row[1] are never DBNull.
            DataRow row = filter.Query("SELECT COALESCE(SUM(StorageValue), 0), COALESCE(SUM(StorageValue * StoragePriceAvg), 0) FROM GameAccountPartInfo").Tables[0].Rows[0];
            decimal value = Convert.ToDecimal(row[0]);
            // For characters holding 10 at 2.5 and 30 at 3, value is 40, the weighted sum is 25 +
            // 90 = 115 and the average is 115 / 40 = 2.875, rounded to 4 places; the zero check
            // avoids dividing by zero when there is no stock.
            return new decimal[] { value, value == 0 ? 0 : Math.Round(Convert.ToDecimal(row[1]) / value, 4) };
        }

        public GameAccountPartInfo GetStorageValueByServerCode(string gameservercode)
        {
            decimal[] stat = GetStorageStat(gameservercode);
            // Builds a model that is not a stored row: only the server code, quantity and average
            // price are set, summed over both storages.
            return new GameAccountPartInfo { GameServerCode = gameservercode, StorageValue = stat[0], StoragePriceAvg = stat[1] };
        }

        public DataTable GetTotalStoreByAccount(GameAccountInfo act)
        {
            // Gives stock per server for one account; act must not be null, since its Guid is read
            // while the arguments are built.
            return Sql.Typed(Connection.Query("SELECT GameServerCode, COALESCE(SUM(StorageValue), 0) AS StorageValue FROM GameAccountPartInfo"
                + " WHERE GuidGameAccount = @p0 GROUP BY GameServerCode", act.Guid).Tables[0], typeof(decimal), "StorageValue");
        }

        public int GoldCheckLogAdd(GoldCheckLog goldchecklog)
        {
            // Turns the insert result into 1 or 0 for callers that expect a count.
            return Table.Insert(goldchecklog) ? 1 : 0;
        }

        public DataSet GoldCheckLogSelect(DateTime datefrom, DateTime dateto)
        {
            // Both bounds are inclusive, so a dateto at midnight leaves out every later time of
            // that day.
            return Connection.Query("SELECT Guid, OrderCode, GameServer, Yielder, OrderGoldNum, CreateTime, CheckNum, OperationUser FROM GoldCheckLog"
                + " WHERE CreateTime >= @p0 AND CreateTime <= @p1 ORDER BY CreateTime", datefrom, dateto);
        }

        public bool InsertGameAccountInfo(GameAccountInfo accountinfo)
        {
            return Table.Insert(accountinfo);
        }

        /// <summary>
        /// AccountPartAdd saves a character that is already stored: its row is rewritten, keeping the
        /// stock, which only storage in and out change.
        /// </summary>
        public bool InsertGameAccountPartInfo(GameAccountPartInfo partinfo)
        {
            GameAccountPartInfo stored = Table.Select<GameAccountPartInfo>(partinfo.Guid);
            // A Guid with no stored row is a new character and is inserted with whatever
            // StorageValue the caller set.
            if (stored == null) return Table.Insert(partinfo);
            // Replacing the caller's StorageValue with the stored one means an edit through this
            // method cannot change the stock.
            partinfo.StorageValue = stored.StorageValue;
            return Table.Update(partinfo);
        }

        public bool InsertOutINCheckInfo(Hashtable ht)
        {
            // Moves VALUE from the OUTPART character to the INPART one; a LOSS found on the way is also
            // taken from OUTPART and kept as a check record of it.
            GameAccountPartInfo outpart = (GameAccountPartInfo)ht["OUTPART"];
            GameAccountPartInfo inpart = (GameAccountPartInfo)ht["INPART"];
            // A missing VALUE or LOSS counts as 0; the key names are upper case and must match
            // exactly, as Hashtable keys are case-sensitive by default.
            decimal value = Convert.ToDecimal(ht["VALUE"] ?? 0);
            decimal loss = Convert.ToDecimal(ht["LOSS"] ?? 0);
            // The outgoing character is read first, both to check its stock and to copy its server
            // and name into the check record.
            GameAccountPartInfo stored = Table.Select<GameAccountPartInfo>(outpart.Guid);
            // Rejects negative amounts and moves larger than the stock: with 100 stored, VALUE 80
            // and LOSS 30 need 110 and return false.
            if (stored == null || value < 0 || loss < 0 || stored.StorageValue < value + loss) return false;
            // The outgoing update runs before the incoming one, and false is returned when either
            // Guid matches no row; COALESCE lets an incoming character whose stock is null receive
            // VALUE.
            if (Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue - @p0 WHERE Guid = @p1", value + loss, outpart.Guid) == 0
                || Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = COALESCE(StorageValue, 0) + @p0 WHERE Guid = @p1", value, inpart.Guid) == 0)
                return false;
            // Without a loss no check record is written.
            if (loss == 0) return true;
            // With 100 stored, VALUE 20 and LOSS 5, the record keeps 80 as the old value and 75 as
            // the real one, the stock before and after the loss; CreateTime is UTC plus eight
            // hours.
            return Table.Insert(new StorageCheckInfo { Guid = Guid.NewGuid(), GuidGameAccountPart = outpart.Guid, GameServerCode = stored.GameServerCode,
                vCharacterName = stored.CharacterName, StorageOldValue = stored.StorageValue - value, StorageRealValue = stored.StorageValue - value - loss,
                CreateTime = DateTime.UtcNow.AddHours(8) });
        }

        public bool InsertStorageCheckInfo(StorageCheckInfo checkinfo)
        {
            return Table.Insert(checkinfo);
        }

        public void InsertUserWebInfoStorageDB(UserWebInfoStorageDB userWebInfoStorageDB)
        {
            Table.Insert(userWebInfoStorageDB);
        }

        public bool InsertWebSiteFlowStats(WebSiteFlowStats flowStats)
        {
            return Table.Insert(flowStats);
        }

        public DataTable SearchGameAccountPartByServer(string gameservercode)
        {
            // Index is a reserved word in SQL, so the column name is bracketed.
            return Connection.Query("SELECT * FROM GameAccountPartInfo WHERE GameServerCode = @p0 ORDER BY [Index]", gameservercode).Tables[0];
        }

        public DataTable SearchGameAccountPratByGame(string gamecode)
        {
            // The game code is a prefix of the server code, and '%' is appended for LIKE; a '%' or
            // '_' inside gamecode also acts as a wildcard, and servers whose total stock is 0 or
            // less are left out.
            return Connection.Query("SELECT GameServerCode, SUM(StorageValue) AS StorageValue FROM GameAccountPartInfo WHERE GameServerCode LIKE @p0 || '%'"
                + " GROUP BY GameServerCode HAVING SUM(StorageValue) > 0", gamecode).Tables[0];
        }

        public DataSet SelectGameAccountInfoList(Hashtable a)
        {
            return Table.List<GameAccountInfo>(a);
        }

        public GameAccountPartInfo SelectGameAccountPartInfo(Guid guidAccountgame, int FormType)
        {
            // Returns null when the Guid is absent or its row is in the other storage; FormType
            // goes through Form, so 0 looks in storage 1.
            DataTable table = Connection.Query("SELECT * FROM GameAccountPartInfo WHERE Guid = @p0 AND FormType = @p1", guidAccountgame, Form(FormType)).Tables[0];
            return table.Rows.Count == 0 ? null : Table.Fill(new GameAccountPartInfo(), table.Rows[0]);
        }

        public GameAccountPartInfo SelectGameAccountPartInfo(Guid GuidGameAccountPart)
        {
            return Table.Select<GameAccountPartInfo>(GuidGameAccountPart);
        }
        public DataSet SelectGameAccountPartInfo(Hashtable GuidGameAccountPart)
        {
            // This overload takes filters rather than a Guid and returns the same list as
            // SelectGameAccountPartInfoList.
            return SelectGameAccountPartInfoList(GuidGameAccountPart);
        }

        public DataSet SelectGameAccountPartInfoByGameCode(string gamecode)
        {
            return Connection.Query("SELECT * FROM GameAccountPartInfo WHERE GameServerCode LIKE @p0 || '%' ORDER BY GameServerCode, [Index]", gamecode);
        }

        public DataSet SelectGameAccountPartInfoList(Hashtable ht)
        {
            // The filters are copied so that setting FormType leaves the caller's table unchanged;
            // a missing FormType becomes 1, so this list always covers one storage, never both.
            Hashtable where = new Hashtable(ht);
            where["FormType"] = Form(where["FormType"]);
            return new Sql().Equal(where).Query("SELECT * FROM GameAccountPartInfo", "ORDER BY [Index]");
        }

        public IList<StorageCheckInfo> SelectStorageCheckInfoList(Hashtable ht)
        {
            // Caller keys come in pairs with their conditions: CreateUser filters CreateUsername,
            // CheckStatus filters Status, and CreateTime1 and CreateTime2 bound CreateTime
            // inclusively; the table is then turned into models, newest first.
            return Table.Rows<StorageCheckInfo>(new Sql().Equal(ht, "CreateUser", "CreateUsername = {0}", "CheckStatus", "Status = {0}",
                "CreateTime1", "CreateTime >= {0}", "CreateTime2", "CreateTime <= {0}").Query("SELECT * FROM StorageCheckInfo", "ORDER BY CreateTime DESC").Tables[0]);
        }

        public DataSet SelectStorageValueFromGameServerCode(string GameServerCode)
        {
            // The stock a server holds over all its game account parts.
            DataSet set = DAL.Database.Connection.Query("SELECT @p0 AS GameServerCode, IFNULL(SUM(StorageValue), 0) AS StorageValue FROM GameAccountPartInfo WHERE GameServerCode = @p0", GameServerCode);
            // The server code is echoed back as a column so that the one-row result names its
            // server, and IFNULL makes an unknown server give a row with 0 instead of null.
            Sql.Typed(set.Tables[0], typeof(decimal), "StorageValue");
            return set;
        }

        /// <summary>
        /// The gold in storage, summed per game server over its account parts (StorageValue).
        /// </summary>
        public DataSet SelectStorageValueFromGameServerCode()
        {
            // Unlike the overload above, this query has no IFNULL, so a server whose values are
            // all null gets a null StorageValue.
            DataSet set = DAL.Database.Connection.Query("SELECT GameServerCode, SUM(StorageValue) AS StorageValue FROM GameAccountPartInfo GROUP BY GameServerCode");
            Sql.Typed(set.Tables[0], typeof(decimal), "StorageValue");
            return set;
        }

        public DataSet SelectViewGameAccountPartInfo(Hashtable ht)
        {
            // The LEFT JOIN keeps characters whose account row is missing, leaving the account
            // columns null; the account's CreateUsername is renamed CreateUserName.
            return new Sql().Equal(ht).Query("SELECT p.*, a.AccountName, a.AccountStatus, a.CreateTime, a.CreateUsername AS CreateUserName FROM GameAccountPartInfo p"
                + " LEFT JOIN GameAccountInfo a ON a.Guid = p.GuidGameAccount", "ORDER BY p.[Index]");
        }

        public DataSet SelectViewOutStorageListTable(Hashtable hash)
        {
            // Caller keys map to view columns: the Start and End pairs bound SaleOrderTime and
            // StorageOutTime inclusively, and Type filters OrderType; the newest outputs come
            // first.
            return new Sql().Equal(hash, "AccountPartGuid", "GuidGameAccountPart = {0}", "OperateUser", "UserName = {0}", "OrderTimeStart", "SaleOrderTime >= {0}",
                "OrderTimeEnd", "SaleOrderTime <= {0}", "SaleOrderGuid", "GuidOrder = {0}", "TimeStart", "StorageOutTime >= {0}", "TimeEnd", "StorageOutTime <= {0}",
                "Type", "OrderType = {0}").Query("SELECT * FROM ViewOutStorageListTable", "ORDER BY StorageOutTime DESC");
        }

        public DataSet SelectWebSiteFlowStats(Dictionary<string, object> select)
        {
            // StartTime/EndTime bound TimePoint
            return new Sql().Range("TimePoint", select).Pick(select, "WebSiteMark", "OperatorName").Set("SELECT * FROM WebSiteFlowStats", "ORDER BY TimePoint");
        }

        /// <summary>
        /// The join is wrapped in a subquery so that filter keys and ORDER BY can name account
        /// columns such as AccountName without a table prefix.
        /// </summary>
        public DataTable StoragePartInfoSerach(Dictionary<string, object> _dic)
        {
            // Keys are columns of the characters and their accounts (GameServerCode, CharacterName,
            // AccountName, ...).
            return new Sql().Equal(_dic).Query("SELECT * FROM (SELECT p.*, a.AccountName, a.GameCode FROM GameAccountPartInfo p LEFT JOIN GameAccountInfo a ON a.Guid = p.GuidGameAccount)",
                "ORDER BY GameServerCode, [Index]").Tables[0];
        }

        public bool UpdateGameAccountInfo(Hashtable ht, Guid Guid)
        {
            Hashtable values = new Hashtable(ht);
            // FormType is dropped from a copy, so an update never moves an account between
            // storages and the caller's table is left as it was.
            values.Remove("FormType");
            return Table.Update<GameAccountInfo>(values, Guid);
        }

        public bool UpdateGameAccountPartInfo(Hashtable ht, Guid Guid)
        {
            Hashtable values = new Hashtable(ht);
            // The same rule holds for characters: their storage is never changed by an update.
            values.Remove("FormType");
            return Table.Update<GameAccountPartInfo>(values, Guid);
        }

        public bool UpdateStorageCheckInfo(Hashtable ht, Guid m_Guid)
        {
            return Table.Update<StorageCheckInfo>(ht, m_Guid);
        }

        public bool UpdateStorageCustomerPrice(IList<StorageOutInfo> _stroageoutlist)
        {
            // An empty list returns false. Otherwise the result is true only if every Guid matched
            // a row, and &= keeps looping after a failure, so every price is still written.
            bool result = _stroageoutlist.Count > 0;
            foreach (StorageOutInfo info in _stroageoutlist)
                result &= Connection.Execute("UPDATE StorageOutInfo SET CustomerPrice = @p0 WHERE Guid = @p1", info.CustomerPrice, info.Guid) > 0;
            return result;
        }

        public bool UpdateWebSiteFlowStats(WebSiteFlowStats flowStats)
        {
            return Table.Update(flowStats);
        }
    }
}
