/*
 * Data access for game accounts and their trade: accounts with their property values and rent
 * prices, per-game property configs, sale and stock orders, coupons, PayPal payments, account
 * types, and logs and reports. Most list methods turn a Hashtable or dictionary of filters into a
 * Sql object through a key-to-column helper (AccountSearch, OrderWhere, CouponWhere, Filter,
 * ReportWhere), then query or page it. Single rows go through Table. Writes that own child rows
 * delete the old children and insert the new ones. Status 2 is what the sold reports count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class AccountManage
    {
        // property values shown as columns of the account list (AccountEntityListSearch)
        private const string AccountColumns = "SELECT a.*"
            + ", (SELECT v.Value FROM AccountPropertyValue v WHERE v.AccountGuid = a.Guid AND v.ConfigTypeName = 'Armory link') AS [Armory link]"
            + ", (SELECT v.Value FROM AccountPropertyValue v WHERE v.AccountGuid = a.Guid AND v.ConfigTypeName = 'CD-KEY') AS [CD-KEY]"
            + ", (SELECT v.Value FROM AccountPropertyValue v WHERE v.AccountGuid = a.Guid AND v.ConfigTypeName = 'register address') AS [register address]"
            + ", (SELECT v.Value FROM AccountPropertyValue v WHERE v.AccountGuid = a.Guid AND v.ConfigTypeName = 'Riding skill') AS [Riding skill]";

        public DataSet AccountCountByGame(string websiteguid)
        {
            // Groups by the first three characters of GameServerCode. For example, servers ABC01
            // and ABC02 both count under ABC.
            return Connection.Query("SELECT substr(GameServerCode, 1, 3) AS gamecode, COUNT(*) AS count FROM AccountInfo WHERE WebSiteGuid = @p0 GROUP BY substr(GameServerCode, 1, 3)", websiteguid);
        }

        /// <summary>Accounts taken in and sold per day.</summary>
        public DataSet AccountDaySimmary(AccountDayQuery query)
        {
            // Each account gives an in row on its creation day and, once its Status is 2, an out
            // row on its sale day. Summing per day gives both counts. The > '1900-01-02' tests
            // drop the 1900-01-01 value that AccountUpdate writes for an empty time.
            return Connection.Query("SELECT Day, SUM(InCount) AS InCount, SUM(OutCount) AS OutCount FROM ("
                + "SELECT date(CreateInTime) AS Day, 1 AS InCount, 0 AS OutCount FROM AccountInfo WHERE CreateInTime > '1900-01-02' "
                + "UNION ALL SELECT date(CreateOutTime), 0, 1 FROM AccountInfo WHERE Status = 2 AND CreateOutTime > '1900-01-02') GROUP BY Day ORDER BY Day");
        }

        public bool AccountEntityAdd(Entity.Account account, string operateusercode)
        {
            AccountInfo info = new AccountInfo();
            Table.Copy(account, info);
            // When given, the operator code replaces whatever OperateName was copied from the
            // entity.
            if (!string.IsNullOrEmpty(operateusercode))
                info.OperateName = operateusercode;
            // && saves the property values only after the account row is inserted, and not at all
            // if that insert fails.
            return Table.Insert(info) && PropertyValuesSave(account);
        }
        public bool AccountEntityAdd(List<Entity.Account> account, string operateusercode)
        {
            // All stops at the first account that fails. Accounts saved before it stay saved, and
            // the result is false.
            return account.All(a => AccountEntityAdd(a, operateusercode));
        }

        /// <summary>guidList: 'guid','guid',...</summary>
        public bool AccountEntityDelete(string guidList)
        {
            // guidList looks like 'a','b'. Every item is parsed by ToList before the first delete,
            // so one bad item throws FormatException and nothing is removed.
            List<Guid> guids = guidList.Split(',').Select(g => new Guid(g.Trim().Trim('\''))).ToList();
            // Property values are removed before their accounts. The result reflects only the
            // account delete: true when at least one row went.
            new Sql().Add("AccountGuid", "=", guids).Execute("DELETE FROM AccountPropertyValue");
            return new Sql().Add("Guid", "=", guids).Execute("DELETE FROM AccountInfo") > 0;
        }

        public bool AccountEntityUpdate(Entity.Account account, Guid Guid)
        {
            AccountInfo info = new AccountInfo();
            Table.Copy(account, info);
            // The key goes onto both objects: onto info for the row update, and onto account so
            // PropertyValuesSave writes the values under the same key.
            info.Guid = Guid;
            account.Guid = Guid;
            return Table.Update(info) && PropertyValuesSave(account);
        }

        /// <summary>
        /// Replaces the account's property values by account.Apvalues (none given: left as they
        /// are). Values of password properties are stored DES-encoded.
        /// </summary>
        private static bool PropertyValuesSave(Entity.Account account)
        {
            if (account.Apvalues == null)
                return true;
            // A null Apvalues returned above, leaving the values untouched. An empty list gets
            // past that check, so this delete clears every value of the account and the method
            // returns true.
            Connection.Execute("DELETE FROM AccountPropertyValue WHERE AccountGuid = @p0", account.Guid);
            foreach (AccountPropertyValue value in account.Apvalues)
            {
                // Each value is copied into a new row, so the caller's objects keep their own
                // Guid, AccountGuid and plain Value.
                AccountPropertyValue row = new AccountPropertyValue();
                Table.Copy(value, row);
                row.AccountGuid = account.Guid;
                if (row.Guid == Guid.Empty)
                    row.Guid = Guid.NewGuid();
                // The bit test takes any type whose flags include the password bit, even with
                // other bits set. Empty values are not encoded.
                if ((row.Type & (int)Arguments.Named.AccountConfigType.密码) != 0 && !string.IsNullOrEmpty(row.Value))
                    row.Value = global::BLL.Common.DESEnCode(row.Value, global::BLL.Common.Key);
                // A failed insert ends the save with false. The delete above and the rows already
                // inserted stay.
                if (!Table.Insert(row))
                    return false;
            }
            return true;
        }

        public bool AccountGameConfigAdd(AccountGameConfig config)
        {
            return Table.Insert(config);
        }

        public bool AccountGameConfigDelete(AccountGameConfig config)
        {
            // The config's properties are deleted before the config row.
            Connection.Execute("DELETE FROM AccountProperty WHERE AccountGameConfigGuid = @p0", config.Guid);
            return Table.Delete<AccountGameConfig>(config.Guid);
        }

        public bool AccountGameConfigEntityAdd(AccountConfig config)
        {
            AccountGameConfig row = new AccountGameConfig();
            Table.Copy(config, row);
            return Table.Insert(row) && PropertiesSave(config);
        }

        public bool AccountGameConfigEntityUpdate(AccountConfig config)
        {
            AccountGameConfig row = new AccountGameConfig();
            Table.Copy(config, row);
            return Table.Update(row) && PropertiesSave(config);
        }

        /// <summary>Replaces the config's properties by config.Properties (none given: left as they are).</summary>
        private static bool PropertiesSave(AccountConfig config)
        {
            if (config.Properties == null)
                return true;
            Connection.Execute("DELETE FROM AccountProperty WHERE AccountGameConfigGuid = @p0", config.Guid);
            foreach (AccountProperty property in config.Properties)
            {
                // Unlike PropertyValuesSave, this writes the config key and any new Guid into the
                // caller's own property objects.
                property.AccountGameConfigGuid = config.Guid;
                if (property.Guid == Guid.Empty)
                    property.Guid = Guid.NewGuid();
                if (!Table.Insert(property))
                    return false;
            }
            return true;
        }

        /// <summary>The GameCode filter may be one code or a quoted list: 'a','b'.</summary>
        public DataSet AccountGameConfigListSelect(Hashtable ht)
        {
            // A GameCode value that starts with a quote, such as 'A','B', goes through
            // Sql.Literals as a list. Any other key becomes a bracketed column name tested for
            // equality. An unquoted GameCode is also plain equality.
            Sql filter = new Sql();
            foreach (DictionaryEntry e in ht)
            {
                string code = e.Value as string;
                if (e.Key.ToString() == Model.ARule.AccountGameConfig.GameCode && code != null && code.StartsWith("'"))
                    filter.Add("GameCode", "=", Sql.Literals(code));
                else
                    filter.Add("[" + e.Key + "]", "=", e.Value);
            }
            return filter.Query("SELECT * FROM AccountGameConfig", " ORDER BY TypeIndex");
        }

        public AccountGameConfig AccountGameConfigSelect(Guid guid)
        {
            return Table.Select<AccountGameConfig>(guid);
        }
        /// <summary>The game's config (the callers pass a game code).</summary>
        public AccountGameConfig AccountGameConfigSelect(string guid)
        {
            // When a game has several configs, ORDER BY TypeIndex with LIMIT 1 returns the one
            // with the lowest TypeIndex. With none, the result is null.
            DataTable table = Connection.Query("SELECT * FROM AccountGameConfig WHERE GameCode = @p0 ORDER BY TypeIndex LIMIT 1", guid).Tables[0];
            return table.Rows.Count == 0 ? null : Table.Fill(new AccountGameConfig(), table.Rows[0]);
        }

        public bool AccountGameConfigUpdate(Hashtable ht, Guid Guid)
        {
            return Table.Update<AccountGameConfig>(ht, Guid);
        }

        /// <summary>
        /// Account search: the filters are the Model.ARule.AccountInfo keys of hash; the page goes
        /// to hash[RESULT] (Tables[0] accounts, with flag Tables[1] their property values, with
        /// flag2 Tables[2] their rent prices) and the count of all matches to hash[PageCount].
        /// </summary>
        public void AccountListSearch(Hashtable hash, bool flag, bool flag2)
        {
            int total;
            DataSet set = AccountSearch(hash, out total);
            // flag2 matters only together with flag, because the rent table is added inside
            // AddAccountTables. total counts all matches, not just the page.
            if (flag)
                AddAccountTables(set, set.Tables[0], flag2);
            hash[ARule.AccountInfo.PageCount] = total;
            hash[ARule.AccountInfo.RESULT] = set;
        }

        /// <summary>As above; hash[RESULT] holds RecordCount, the accounts and their property values.</summary>
        public void AccountListSearch(Hashtable hash)
        {
            int total;
            DataSet found = AccountSearch(hash, out total);
            DataTable accounts = found.Tables[0];
            // A DataTable can belong to one DataSet only, so the accounts table is taken out of
            // the search result before it joins the new set. The set then holds RecordCount,
            // AccountInfo and AccountPropertyValue, in that order.
            found.Tables.Remove(accounts);
            DataSet set = new DataSet();
            DataTable count = set.Tables.Add("RecordCount");
            count.Columns.Add("RecordCount", typeof(int));
            count.Rows.Add(total);
            set.Tables.Add(accounts);
            AddAccountTables(set, accounts, false);
            hash[ARule.AccountInfo.RESULT] = set;
        }

        private static DataSet AccountSearch(Hashtable hash, out int total)
        {
            Sql filter = new Sql();
            foreach (DictionaryEntry e in hash)
            {
                object v = e.Value;
                // Keys not listed in the switch add no filter; this includes the paging and sort
                // keys read below. Several spellings map to the same column: Guid and its other
                // key both test a.Guid, and Discount and Discounts both test a.Discount.
                switch (e.Key.ToString())
                {
                    case "AccountType": case "AccountFromType": case "RoleLevel": case "Status": case "AccountSaleType": case "Guid":
                        filter.Add("a." + e.Key, "=", v); break;
                    case "账号GUID": filter.Add("a.Guid", "=", v); break;
                    case "SainWhere": filter.Add("a.SaleWhere", "=", v); break;
                    case "GameId": filter.Add("a.ID", "=", v); break;
                    case "RealId": filter.Add("a.RealID", "=", v); break;
                    case "OperationName": filter.Add("a.OperateName", "=", v); break;
                    case "WobSiteId": filter.Add("a.WebSiteGuid", "=", v); break;
                    case "Country": filter.Add("a.CountryGuid", "=", v); break;
                    case "Discount": case "Discounts": filter.Add("a.Discount", "=", v); break;
                    case "CreateInTimeStart": filter.Add("a.CreateInTime", ">=", v); break;
                    case "CreateInTimeEnd": filter.Add("a.CreateInTime", "<=", v); break;
                    case "CreateOutTimeStart": filter.Add("a.CreateOutTime", ">=", v); break;
                    case "CreateOutTimeEnd": filter.Add("a.CreateOutTime", "<=", v); break;
                    case "SalePriceRegionStart": filter.Add("a.SalePrice", ">=", v); break;
                    case "SalePriceRegionEnd": filter.Add("a.SalePrice", "<=", v); break;
                    case "RoleLevelRegionStart": filter.Add("a.RoleLevel", ">=", v); break;
                    case "RoleLevelRegionEnd": filter.Add("a.RoleLevel", "<=", v); break;
                    // Server codes that start with the value match, so a game code alone selects
                    // all its servers.
                    case "GameAndServerCode": filter.Add("a.GameServerCode", "LIKE", v + "%"); break;
                    case "RoleName": filter.Like("a.RoleName", v); break;
                    case "AccountDescription": case "Description": filter.Like("a.AccountDescription", v); break;
                    case "PropertyList": case "Properties":
                        // The value must be an IEnumerable<string>, or the cast throws
                        // InvalidCastException. Each entry adds its own Like term on
                        // PropertyGuidList.
                        foreach (string p in (IEnumerable<string>)v)
                            filter.Like("a.PropertyGuidList", p);
                        break;
                    case "RoleWork": case "Race": case "UnionCode":
                        // An account matches when any of its property values equals v, whatever
                        // that property's type name is.
                        filter.And("EXISTS (SELECT 1 FROM AccountPropertyValue v WHERE v.AccountGuid = a.Guid AND v.Value = {0})", v); break;
                }
            }
            // A missing or non-int PageSize reads as 0 and PageIndex as 1. The index is 1-based
            // here and is passed to Page 0-based, so page 1 goes as 0.
            int size = hash[ARule.AccountInfo.PageSize] as int? ?? 0;
            int index = hash[ARule.AccountInfo.PageIndex] as int? ?? 1;
            DataSet set = filter.Page(AccountColumns, "FROM AccountInfo a", AccountOrder(hash[ARule.AccountInfo.SortBy] as string), size, index - 1, out total);
            // Named AccountInfo so it can be told apart from the AccountPropertyValue and
            // AccountRentPriceInfo tables that RowsOf adds.
            set.Tables[0].TableName = "AccountInfo";
            return set;
        }

        /// <summary>"Column" or "Column desc", a column of AccountInfo; else the newest first.</summary>
        private static string AccountOrder(string sortBy)
        {
            // GetProperty is case-sensitive, so only exact AccountInfo property names get into the
            // brackets. For example, "SalePrice desc" gives a.[SalePrice] DESC and "SalePrice"
            // sorts ascending, while "saleprice", a blank value or null fall back to newest first.
            // The last word decides the direction, so "SalePrice  desc" with two spaces still
            // sorts descending.
            string[] parts = (sortBy ?? string.Empty).Trim().Split(' ');
            if (typeof(AccountInfo).GetProperty(parts[0]) == null)
                return "a.CreateInTime DESC";
            return "a.[" + parts[0] + "]" + (parts.Length > 1 && parts[parts.Length - 1].ToLower() == "desc" ? " DESC" : string.Empty);
        }

        private static void AddAccountTables(DataSet set, DataTable accounts, bool rent)
        {
            // The Guids come from the rows of the current page, so the added tables hold only the
            // children of the accounts shown.
            List<object> guids = accounts.Rows.Cast<DataRow>().Select(r => r["Guid"]).ToList();
            set.Tables.Add(RowsOf("AccountPropertyValue", guids));
            if (rent)
                set.Tables.Add(RowsOf("AccountRentPriceInfo", guids));
        }

        private static DataTable RowsOf(string table, List<object> accountGuids)
        {
            Sql filter = new Sql().Add("AccountGuid", "=", accountGuids);
            // With no accounts, the term 0 = 1 makes the query return an empty table that still
            // has its columns.
            if (accountGuids.Count == 0)
                filter.And("0 = 1");
            DataSet set = filter.Query("SELECT * FROM " + table, string.Empty);
            DataTable rows = set.Tables[0];
            // Taken out of its own set so the caller can add it to another DataSet.
            set.Tables.Remove(rows);
            rows.TableName = table;
            return rows;
        }

        public bool AccountOperationLogInsert(AccountOperationLog log)
        {
            return Table.Insert(log);
        }

        public DataSet AccountOperationLogSelect(Hashtable _ht)
        {
            Sql filter = new Sql();
            foreach (DictionaryEntry e in _ht)
            {
                // StartTime and EndTime bound CreateTime. Any other key is used as a column name
                // as it stands.
                if (e.Key.ToString() == "StartTime")
                    filter.Add("CreateTime", ">=", e.Value);
                else if (e.Key.ToString() == "EndTime")
                    filter.Add("CreateTime", "<=", e.Value);
                else
                    filter.Add(e.Key.ToString(), "=", e.Value);
            }
            return filter.Query("SELECT * FROM AccountOperationLog", " ORDER BY CreateTime DESC");
        }

        public bool AccountOrderLogAdd(AccountOrderLog log)
        {
            return Table.Insert(log);
        }

        public DataSet AccountOrderLogListSelect(Guid guid)
        {
            return Connection.Query("SELECT * FROM AccountOrderLog WHERE GuidOrder = @p0 ORDER BY CreateTime", guid);
        }

        /// <summary>Accounts of the query per place of sale.</summary>
        public DataSet AccountOtherStatistics(AccountQuery query)
        {
            return ReportWhere(query).Query("SELECT a.SaleWhere, COUNT(*) AS AccountCount, SUM(a.SalePrice) AS SalePrice, SUM(a.StockPrice) AS StockPrice FROM AccountInfo a", " GROUP BY a.SaleWhere");
        }

        /// <summary>The filters of the report queries.</summary>
        /// <summary>
        /// Equality terms for the entries whose key is a column of the model; the keys "StartTime"
        /// and "EndTime" bound timeColumn.
        /// </summary>
        internal static Sql Filter(Type model, string alias, IDictionary<string, object> values, string timeColumn)
        {
            Sql filter = new Sql();
            if (values == null)
                return filter;
            foreach (KeyValuePair<string, object> e in values)
            {
                // Keys that are neither a time bound nor a property of model add nothing. For
                // example, with timeColumn UseTime, {StartTime: d, Foo: 1} gives UseTime >= d and
                // drops Foo. The alias is "a." for the joined queries and "" for single-table
                // ones.
                if (e.Key == "StartTime")
                    filter.Add(alias + timeColumn, ">=", e.Value);
                else if (e.Key == "EndTime")
                    filter.Add(alias + timeColumn, "<=", e.Value);
                else if (model.GetProperty(e.Key) != null)
                    filter.Add(alias + "[" + e.Key + "]", "=", e.Value);
            }
            return filter;
        }

        private static Sql ReportWhere(AccountQuery query)
        {
            Sql filter = new Sql();
            // A null query gives an empty filter, so the report covers every account.
            if (query == null)
                return filter;
            // A GameCode matches every server code that starts with it. An empty one is passed to
            // Add as null.
            filter.Add("a.GameServerCode", "LIKE", string.IsNullOrEmpty(query.GameCode) ? null : query.GameCode + "%");
            filter.Add("a.GameServerCode", "=", query.GameServerCode);
            filter.Add("a.WebSiteGuid", "=", query.WebSiteGuid);
            filter.Add("a.Status", "=", query.Status);
            // DateTime.MinValue, the value of an unset DateTime, marks a bound as absent.
            if (query.CreateInTimeStart != DateTime.MinValue) filter.Add("a.CreateInTime", ">=", query.CreateInTimeStart);
            if (query.CreateInTimeEnd != DateTime.MinValue) filter.Add("a.CreateInTime", "<=", query.CreateInTimeEnd);
            if (query.CreateOutTimeStart != DateTime.MinValue) filter.Add("a.CreateOutTime", ">=", query.CreateOutTimeStart);
            if (query.CreateOutTimeEnd != DateTime.MinValue) filter.Add("a.CreateOutTime", "<=", query.CreateOutTimeEnd);
            return filter;
        }

        public bool AccountOutDataAdd(AccountOutData data)
        {
            return Table.Insert(data);
        }

        public bool AccountOutDataDelete(Guid guid)
        {
            return Table.Delete<AccountOutData>(guid);
        }

        public AccountOutData AccountOutDataGet(Guid guid)
        {
            return Table.Select<AccountOutData>(guid);
        }

        public DataSet AccountOutDataSelect(Hashtable ht)
        {
            return Table.List<AccountOutData>(ht);
        }

        public bool AccountOutDataUpdate(AccountOutData data)
        {
            return Table.Update(data);
        }

        /// <summary>Accounts of the query sold per day.</summary>
        public DataSet AccountOutDayAnalyse(AccountQuery query)
        {
            // Only accounts with Status 2 count, grouped by the date part of CreateOutTime.
            return ReportWhere(query).And("a.Status = 2").Query("SELECT date(a.CreateOutTime) AS Day, COUNT(*) AS AccountCount, SUM(a.SalePrice) AS SalePrice, SUM(a.StockPrice) AS StockPrice FROM AccountInfo a", " GROUP BY date(a.CreateOutTime) ORDER BY Day");
        }

        public DataSet AccountOutIdSelect(string gamecode)
        {
            return Connection.Query("SELECT RealID FROM AccountInfo WHERE GameServerCode LIKE @p0 ORDER BY CreateInTime", gamecode + "%");
        }

        /// <summary>Out data per game: the filters are AccountOutData columns, and StartTime/EndTime on UseTime.</summary>
        public DataTable AccountOutListCollect(Dictionary<string, object> query)
        {
            // Groups out data by GameCode, giving the number of rows and the ADPrice, CBPrice,
            // OtherPrice and RefundPrice sums of each game.
            return Filter(typeof(AccountOutData), string.Empty, query, "UseTime")
                .Query("SELECT GameCode, COUNT(*) AS OutCount, SUM(ADPrice) AS ADPrice, SUM(CBPrice) AS CBPrice, SUM(OtherPrice) AS OtherPrice, SUM(RefundPrice) AS RefundPrice FROM AccountOutData", " GROUP BY GameCode").Tables[0];
        }

        public DataSet AccountOutSelectWithTime(string gamecode)
        {
            return Connection.Query("SELECT ID, CreateInTime FROM AccountInfo WHERE GameServerCode LIKE @p0 ORDER BY CreateInTime", gamecode + "%");
        }

        /// <summary>Sold accounts that came in by a stock order: the filters are AccountInfo columns, and StartTime/EndTime on CreateOutTime.</summary>
        public DataTable AccountOutStockListSelect(Dictionary<string, object> args)
        {
            // The inner JOIN keeps only accounts with a stock order. That order's code and price
            // come back as StockOrderCode and StockOrderPrice.
            return Filter(typeof(AccountInfo), "a.", args, "CreateOutTime").And("a.Status = 2")
                .Query("SELECT a.*, o.Code AS StockOrderCode, o.GivingPrice AS StockOrderPrice FROM AccountInfo a JOIN AccountStockOrderInfo o ON o.AccountInfoGuid = a.Guid", " ORDER BY a.CreateOutTime").Tables[0];
        }

        public bool AccountPropertyAdd(AccountProperty property)
        {
            return Table.Insert(property);
        }

        public bool AccountPropertyDelete(Guid guid)
        {
            return Table.Delete<AccountProperty>(guid);
        }

        public DataSet AccountPropertyListSelect(Guid Guid)
        {
            return Connection.Query("SELECT * FROM AccountProperty WHERE AccountGameConfigGuid = @p0", Guid);
        }

        public AccountProperty AccountPropertySelect(Guid guid)
        {
            return Table.Select<AccountProperty>(guid);
        }

        public bool AccountPropertyUpdate(Hashtable ht, Guid Guid)
        {
            // The key GameCfgGuid is renamed to the column AccountGameConfigGuid. Other keys pass
            // through unchanged.
            Hashtable values = new Hashtable();
            foreach (DictionaryEntry e in ht)
                values[e.Key.ToString() == "GameCfgGuid" ? "AccountGameConfigGuid" : e.Key] = e.Value;
            return Table.Update<AccountProperty>(values, Guid);
        }

        /// <summary>Empties the account's property values whose type has the bits of number.</summary>
        public bool AccountPropertyValueClear(Guid accountguid, int number)
        {
            // (Type & number) = number requires every bit of number. With 6, types 6, 7 and 14
            // match, while 2 and 4 do not. The method returns true whether or not any row changed.
            Connection.Execute("UPDATE AccountPropertyValue SET Value = '' WHERE AccountGuid = @p0 AND (Type & @p1) = @p1", accountguid, number);
            return true;
        }

        public bool AccountPropertyValueDelete(Guid guid)
        {
            return Table.Delete<AccountPropertyValue>(guid);
        }

        public DataSet AccountPropertyValueListSelect(Guid guid)
        {
            return Connection.Query("SELECT * FROM AccountPropertyValue WHERE AccountGuid = @p0", guid);
        }

        public DataSet AccountPropertyValueListSelect(Guid guid, int number)
        {
            return Connection.Query("SELECT * FROM AccountPropertyValue WHERE AccountGuid = @p0 AND (Type & @p1) = @p1", guid, number);
        }

        public DataSet AccountRentGet(Guid accountguid)
        {
            return Connection.Query("SELECT * FROM AccountRentPriceInfo WHERE AccountGuid = @p0 ORDER BY Days", accountguid);
        }

        public bool AccountRentSet(IList<AccountRentPriceInfo> list, Guid AccountGuid)
        {
            // The old prices are deleted first, so an empty list clears them. The caller's objects
            // receive the account key and any new Guid. A failed insert returns false and leaves
            // the earlier rows.
            Connection.Execute("DELETE FROM AccountRentPriceInfo WHERE AccountGuid = @p0", AccountGuid);
            foreach (AccountRentPriceInfo price in list)
            {
                price.AccountGuid = AccountGuid;
                if (price.Guid == Guid.Empty)
                    price.Guid = Guid.NewGuid();
                if (!Table.Insert(price))
                    return false;
            }
            return true;
        }

        public bool AccountSaleOrderAdd(AccountSaleOrder orderinfo)
        {
            AccountSaleOrderInfo row = new AccountSaleOrderInfo();
            Table.Copy(orderinfo, row);
            return Table.Insert(row);
        }

        public DataSet AccountSaleOrderList(Hashtable hashTable)
        {
            return OrderWhere(hashTable).Query("SELECT o.* FROM AccountSaleOrderInfo o", " ORDER BY o.CreateTime DESC");
        }

        public DataSet AccountSaleOrderListSelect(Hashtable param, out int recordcount, int PageSize, int PageIndex)
        {
            return OrderWhere(param).Page("SELECT o.*", "FROM AccountSaleOrderInfo o", "o.CreateTime DESC", PageSize, PageIndex - 1, out recordcount);
        }

        /// <summary>
        /// The filters of the sale and stock order lists: Model.ARule.AccountSaleOrderInfo and
        /// AccountStockOrderInfo keys.
        /// </summary>
        private static Sql OrderWhere(IDictionary param)
        {
            Sql filter = new Sql();
            foreach (DictionaryEntry e in param)
            {
                switch (e.Key.ToString())
                {
                    case "开始创建时间": case "CreateTimeStart": filter.Add("o.CreateTime", ">=", e.Value); break;
                    case "结束创建时间": case "CreateTimeEnd": filter.Add("o.CreateTime", "<=", e.Value); break;
                    // Server codes that start with the value match.
                    case "游戏英文简码": case "GameServerCode": filter.Add("o.GameServerCode", "LIKE", e.Value + "%"); break;
                    // These two keys test through subqueries: one on the account's ID, the other
                    // on the PayPal transaction id of a payment tied to the order.
                    case "账号编号": filter.And("o.AccountInfoGuid IN (SELECT Guid FROM AccountInfo WHERE ID = {0})", e.Value); break;
                    case "付款编号": filter.And("o.Guid IN (SELECT GuidOrder FROM PaymentPaypal WHERE PTxnID = {0})", e.Value); break;
                    case "站点列表": filter.Add("o.WebSiteMark", "=", e.Value); break;
                    // Every other key goes through SaleOrderColumn. OrderWhere serves both the
                    // sale and the stock order tables, so any mapped column has to exist in the
                    // queried table.
                    default: filter.Add("o." + SaleOrderColumn(e.Key), "=", e.Value); break;
                }
            }
            return filter;
        }

        private static string SaleOrderColumn(object key)
        {
            // Shared by OrderWhere and AccountSaleOrderUpdate, so list filters and updates accept
            // the same keys. A key not listed here is used as the column name.
            switch (key.ToString())
            {
                case "支付金额": return "SaleTotalPrice";
                case "收货地址": return "Address";
                case "真实姓名": return "FullName";
                case "游戏服务器": case "GameServerList": return "GameServerCode";
                case "操作用户名": return "OperateName";
                case "销售类型": return "OrderType";
                case "Paypal邮箱": return "PaypalEmail";
                case "电话": return "Phone";
                case "站点集合": return "WebSiteMark";
                case "订单状态": return "Status";
                case "备注": return "Remark";
                case "付款方式": return "PayMethod";
                case "订单编号": return "Code";
                case "优惠码": return "CouponCode";
                default: return key.ToString();
            }
        }

        /// <summary>
        /// The order, its null text read as "" (Edit trims each field).
        /// </summary>
        public AccountSaleOrderInfo AccountSaleOrderSelect(Guid Guid)
        {
            AccountSaleOrderInfo info = Table.Select<AccountSaleOrderInfo>(Guid);
            // Only writable string properties that read null become "". Numbers, dates and
            // non-null text stay as read, and a missing order stays null.
            if (info != null)
                foreach (System.Reflection.PropertyInfo p in typeof(AccountSaleOrderInfo).GetProperties())
                    if (p.PropertyType == typeof(string) && p.CanWrite && p.GetValue(info, null) == null) p.SetValue(info, string.Empty, null);
            return info;
        }

        public AccountSaleOrderInfo AccountSaleOrderSelect(Guid guid, bool flag)
        {
            return AccountSaleOrderSelect(guid);
        }

        public DataTable AccountSaleOrderTracking(Dictionary<ARule.AccountOrderTracking, object> hashtable)
        {
            return TrackingWhere(hashtable).Query("SELECT o.* FROM AccountSaleOrderInfo o", " ORDER BY o.CreateTime DESC").Tables[0];
        }

        private static Sql TrackingWhere(Dictionary<ARule.AccountOrderTracking, object> values)
        {
            Sql filter = new Sql();
            object value;
            // Email is matched against PaypalEmail. Absent keys add nothing, and no other
            // dictionary key is read.
            if (values.TryGetValue(ARule.AccountOrderTracking.SaleOrderCode, out value)) filter.Add("o.Code", "=", value);
            if (values.TryGetValue(ARule.AccountOrderTracking.Email, out value)) filter.Add("o.PaypalEmail", "=", value);
            if (values.TryGetValue(ARule.AccountOrderTracking.OrderStatus, out value)) filter.Add("o.Status", "=", value);
            if (values.TryGetValue(ARule.AccountOrderTracking.Websites, out value)) filter.Add("o.WebSiteMark", "=", value);
            return filter;
        }

        public bool AccountSaleOrderUpdate(Hashtable param, Guid Guid)
        {
            Hashtable values = new Hashtable();
            // Keys are mapped to columns with the same SaleOrderColumn rules that the list filters
            // use.
            foreach (DictionaryEntry e in param)
                values[SaleOrderColumn(e.Key)] = e.Value;
            return Table.Update<AccountSaleOrderInfo>(values, Guid);
        }

        /// <summary>The account; flag: with its property values, flag2: with its rent prices.</summary>
        public Entity.Account AccountSelect(Guid Guid, bool flag, bool flag2)
        {
            DataTable table = Connection.Query("SELECT * FROM AccountInfo WHERE Guid = @p0", Guid).Tables[0];
            if (table.Rows.Count == 0)
                return null;
            // Without flag, the result is a bare fill. flag2 is checked only after flag, so
            // (false, true) gives no rent prices either.
            if (!flag)
                return Table.Fill(new Entity.Account(), table.Rows[0]);
            // Property values are read with AccountPropertyValueListSelect. Rent prices come from
            // AccountRentGet, ordered by Days.
            AccountPropertyValue[] values = AccountPropertyValue.GetArray(AccountPropertyValueListSelect(Guid).Tables[0]);
            if (!flag2)
                return new Entity.Account(table.Rows[0], values);
            return new Entity.Account(table.Rows[0], values, AccountRentPriceInfo.GetArray(AccountRentGet(Guid).Tables[0]));
        }

        /// <summary>Accounts of the query per game.</summary>
        public DataSet AccountStatistics(AccountQuery query)
        {
            return ReportWhere(query).Query("SELECT substr(a.GameServerCode, 1, 3) AS GameCode, COUNT(*) AS AccountCount, SUM(a.StockPrice) AS StockPrice, SUM(a.SalePrice) AS SalePrice FROM AccountInfo a", " GROUP BY substr(a.GameServerCode, 1, 3)");
        }

        /// <summary>Takes the accounts of these real IDs off sale.</summary>
        public bool AccountStatusUpdate(List<string> accountRealIdList)
        {
            // Status 2 is the value the sold reports count. The result is true when at least one
            // real ID matched.
            return new Sql().Add("RealID", "=", accountRealIdList).Execute("UPDATE AccountInfo SET Status = 2") > 0;
        }

        public bool AccountStatusUpdate(string realid, int status)
        {
            return Connection.Execute("UPDATE AccountInfo SET Status = @p1 WHERE RealID = @p0", realid, status) > 0;
        }

        public bool AccountStockAdd(AccountStockInfo info)
        {
            return Table.Insert(info);
        }

        public List<Guid> AccountStockAddList(IList<AccountStockInfo> list)
        {
            // Where keeps going past a failed insert, unlike the All calls elsewhere. Only the
            // Guids of items that were inserted come back, in list order.
            return list.Where(Table.Insert).Select(i => i.Guid).ToList();
        }

        public bool AccountStockDelete(Guid accountguid)
        {
            return Table.Delete<AccountStockInfo>(accountguid);
        }

        public bool AccountStockEdit(AccountStockInfo info)
        {
            return Table.Update(info);
        }

        /// <summary>Accounts of the query taken in by a stock order and held (SoldStatus have).</summary>
        public DataTable AccountStockHasListSelect(AccountQuery query)
        {
            return ReportWhere(query).Add("a.SoldStatus", "=", (int)Arguments.Named.AccountSaleStockType.have)
                .Query("SELECT a.*, o.Code AS StockOrderCode, o.GivingPrice AS StockOrderPrice FROM AccountInfo a JOIN AccountStockOrderInfo o ON o.AccountInfoGuid = a.Guid", " ORDER BY a.CreateInTime").Tables[0];
        }

        /// <summary>Accounts of the query taken in by a stock order.</summary>
        public DataTable AccountStockListSelect(AccountQuery query)
        {
            return ReportWhere(query).Query("SELECT a.*, o.Code AS StockOrderCode, o.GivingPrice AS StockOrderPrice FROM AccountInfo a JOIN AccountStockOrderInfo o ON o.AccountInfoGuid = a.Guid", " ORDER BY a.CreateInTime").Tables[0];
        }

        public bool AccountStockOrderAdd(AccountStockOrder orderinfo)
        {
            AccountStockOrderInfo row = new AccountStockOrderInfo();
            Table.Copy(orderinfo, row);
            return Table.Insert(row);
        }

        // the stock order lists name PaypalEmail Email
        private const string StockOrderColumns = "SELECT o.*, o.PaypalEmail AS Email";

        public DataSet AccountStockOrderListSelect(Hashtable hashselect, out int recordcount, int PageSize, int PageIndex)
        {
            return OrderWhere(hashselect).Page(StockOrderColumns, "FROM AccountStockOrderInfo o", "o.CreateTime DESC", PageSize, PageIndex - 1, out recordcount);
        }

        public DataSet AccountStockOrderListSelect(Hashtable hashselect, out int recordcount)
        {
            // Passes size 0 and page 1, which the paged overload hands to Page as 0 and 0.
            return AccountStockOrderListSelect(hashselect, out recordcount, 0, 1);
        }

        public AccountStockOrderInfo AccountStockOrderSelect(Guid guid)
        {
            return Table.Select<AccountStockOrderInfo>(guid);
        }

        public DataTable AccountStockOrderTracking(Dictionary<ARule.AccountOrderTracking, object> hashtable)
        {
            return TrackingWhere(hashtable).Query(StockOrderColumns + " FROM AccountStockOrderInfo o", " ORDER BY o.CreateTime DESC").Tables[0];
        }

        public bool AccountStockOrderUpdate(Hashtable hashupdate, Guid Guid)
        {
            return Table.Update<AccountStockOrderInfo>(hashupdate, Guid);
        }

        public DataTable AccountStockSearch(Dictionary<AccountStockInfo.Value, object> dic)
        {
            return Table.List<AccountStockInfo>(dic).Tables[0];
        }

        public int AccountTypeDelete(AccountType accountType)
        {
            // These three turn Table's bool into 1 or 0.
            return Table.Delete<AccountType>(accountType.Guid) ? 1 : 0;
        }

        public int AccountTypeInsert(AccountType accountType)
        {
            return Table.Insert(accountType) ? 1 : 0;
        }

        public int AccountTypeUpdate(AccountType accountType)
        {
            return Table.Update(accountType) ? 1 : 0;
        }

        /// <summary>
        /// Sets the Model.ARule.AccountInfo columns of hash: 出售类型 is the account's Status,
        /// 可见状态 its Revision, SortAndIndexID its AccountIndex.
        /// </summary>
        public bool AccountUpdate(Hashtable accountHash, Guid Guid)
        {
            Hashtable values = new Hashtable();
            foreach (DictionaryEntry e in accountHash)
            {
                string column = AccountColumn(e.Key);
                object value = e.Value;
                // A Guid for WebSiteGuid is stored as text, like the string comparisons in
                // CheckIsAccountSite and AccountList. An empty string for a column whose name ends
                // in Time becomes 1900-01-01, which AccountDaySimmary's > '1900-01-02' tests skip.
                // Non-string values are never rewritten as dates.
                if (value is Guid && column == "WebSiteGuid")
                    value = value.ToString();
                else if (value as string == string.Empty && column.EndsWith("Time"))
                    value = new DateTime(1900, 1, 1);   // an empty date, as SQL Server stores ''
                values[column] = value;
            }
            return Table.Update<AccountInfo>(values, Guid);
        }

        private static string AccountColumn(object key)
        {
            switch (key.ToString())
            {
                case "出售类型": return "Status";
                case "可见状态": return "Revision";
                case "订单GUID": return "OrderGuid";
                case "修改时间": return "ModifyTime";
                case "OperationName": return "OperateName";
                case "SortAndIndexID": return "AccountIndex";
                default: return key.ToString();
            }
        }

        /// <summary>Accounts without a sale order: the filters are AccountInfo columns, and StartTime/EndTime on CreateInTime.</summary>
        public DataTable AccountWithOutOrder(Dictionary<string, object> datas)
        {
            // NOT EXISTS keeps accounts that no sale order refers to.
            return Filter(typeof(AccountInfo), "a.", datas, "CreateInTime")
                .And("NOT EXISTS (SELECT 1 FROM AccountSaleOrderInfo o WHERE o.AccountInfoGuid = a.Guid)")
                .Query("SELECT a.Guid, a.RealID, a.ID, a.GameServerCode, a.WebSiteGuid, a.CreateInTime FROM AccountInfo a", " ORDER BY a.CreateInTime").Tables[0];
        }

        public bool BatchEditAccountPrice(List<AccountInfo> list)
        {
            bool result = true;
            // &= runs every update. The result is false if any Guid matched no row.
            foreach (AccountInfo info in list)
                result &= Connection.Execute("UPDATE AccountInfo SET SalePrice = @p0 WHERE Guid = @p1", info.SalePrice, info.Guid) > 0;
            return result;
        }

        /// <summary>
        /// Accounts with the same RealID or ID; "Status" keeps those of that status, "Guid" leaves
        /// that account out.
        /// </summary>
        public int CheckAccount(Dictionary<string, string> queryParams)
        {
            string realId, id, value;
            queryParams.TryGetValue("RealID", out realId);
            queryParams.TryGetValue("ID", out id);
            // When both RealID and ID are blank, no query runs and the count is 0.
            if (string.IsNullOrEmpty(realId) && string.IsNullOrEmpty(id))
                return 0;
            Sql same = new Sql();
            // With one of them given, only that column is tested. With both, either one matching
            // counts. For example, RealID R1 with no ID counts rows whose RealID is R1.
            if (string.IsNullOrEmpty(realId) || string.IsNullOrEmpty(id))
                same.Add(string.IsNullOrEmpty(id) ? "RealID" : "ID", "=", string.IsNullOrEmpty(id) ? realId : id);
            else
                same.And("(RealID = {0} OR ID = {1})", realId, id);
            // int.Parse and new Guid throw FormatException on bad text. Guid leaves that account
            // out, so an account compared with its own values does not count itself.
            if (queryParams.TryGetValue("Status", out value)) same.Add("Status", "=", int.Parse(value));
            if (queryParams.TryGetValue("Guid", out value)) same.Add("Guid", "<>", new Guid(value));
            return Convert.ToInt32(same.Query("SELECT COUNT(*) FROM AccountInfo", string.Empty).Tables[0].Rows[0][0]);
        }

        public bool CheckIsAccountSite(string guid)
        {
            // The scalar's text is compared with "0", so any matching row makes the site an
            // account site.
            return Connection.Scalar("SELECT COUNT(*) FROM AccountSite WHERE WebSiteGuid = @p0", guid).ToString() != "0";
        }

        public int CheckRealId(string id)
        {
            return Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) FROM AccountInfo WHERE RealID = @p0", id));
        }

        public bool DeleteAccountCoupon(AccountCouponInfo couponInfo)
        {
            return Table.Delete<AccountCouponInfo>(couponInfo.Guid);
        }

        public AccountStockInfo GetAccountStockInfo(Guid guid)
        {
            return Table.Select<AccountStockInfo>(guid);
        }

        public bool InsertAccountCoupon(List<AccountCouponInfo> couponInfo)
        {
            return couponInfo.All(Table.Insert);
        }

        public bool InsertPaymentPaypal(PaymentPaypal paymentinfo)
        {
            return Table.Insert(paymentinfo);
        }

        /// <summary>Sets the cost (the official auction price) of the account of this real ID.</summary>
        public bool PriceInPhase(string id, decimal price)
        {
            // Matched by RealID. The result is true when at least one row changed.
            return Connection.Execute("UPDATE AccountInfo SET CostPrice = @p1 WHERE RealID = @p0", id, price) > 0;
        }

        public DataSet SelectAccountCoupon(Hashtable _ht)
        {
            return CouponWhere(_ht, false).Query("SELECT * FROM AccountCouponInfo", " ORDER BY CreateTime DESC");
        }

        /// <summary>The coupon filters (Model.ARule.AccountCoupon keys); site: coupons of no site count for every site.</summary>
        private static Sql CouponWhere(Hashtable ht, bool site)
        {
            Sql filter = new Sql();
            foreach (DictionaryEntry e in ht)
            {
                string key = e.Key.ToString();
                // The two time keys bound the columns of the same names. With site set, coupons
                // whose WebSiteMark is null or empty match every site. Without it, WebSiteMark is
                // plain equality.
                if (key == "CouponTimeStart")
                    filter.Add(key, ">=", e.Value);
                else if (key == "CouponTimeEnd")
                    filter.Add(key, "<=", e.Value);
                else if (key == "WebSiteMark" && site)
                    filter.And("(WebSiteMark = {0} OR IFNULL(WebSiteMark, '') = '')", e.Value);
                else
                    filter.Add(key, "=", e.Value);
            }
            return filter;
        }

        public DataSet SelectAccountSaleOrderInfoList(Hashtable param, out int recordcount, out int count, int PageSize, int PageIndex)
        {
            DataSet set = AccountSaleOrderListSelect(param, out recordcount, PageSize, PageIndex);
            // count is what Sql.Pages gives for the total and the page size. PageIndex is 1-based,
            // as in AccountSaleOrderListSelect.
            count = Sql.Pages(recordcount, PageSize);
            return set;
        }

        public DataSet SelectAccountSiteCoupon(Hashtable _ht)
        {
            return CouponWhere(_ht, true).Query("SELECT * FROM AccountCouponInfo", " ORDER BY WebSiteMark DESC");
        }

        public DataSet SelectAccountStockOrderInfoList(Hashtable hashselect, out int recordcount, out int count, int PageSize, int PageIndex)
        {
            DataSet set = AccountStockOrderListSelect(hashselect, out recordcount, PageSize, PageIndex);
            count = Sql.Pages(recordcount, PageSize);
            return set;
        }

        /// <summary>Account types (columns in the order AccountTypeInfo reads them); WebSiteMark filters WebSite.</summary>
        public DataSet SelectAccountType(Hashtable hash)
        {
            Sql filter = new Sql();
            // The key WebSiteMark is mapped to the WebSite column. Other keys are used as they
            // stand.
            foreach (DictionaryEntry e in hash)
                filter.Add(e.Key.ToString() == "WebSiteMark" ? "WebSite" : e.Key.ToString(), "=", e.Value);
            return filter.Query("SELECT Guid, Name, [Text], Ishot, Num, StartLevel, EndLevel, StartPrice, EndPrice, HotImageUrl, WebSite, GameCode FROM AccountType", " ORDER BY StartLevel");
        }

        public DataSet SelectPaymentPaypalList(Hashtable param)
        {
            return Table.List<PaymentPaypal>(param);
        }

        public DataSet SelectPaymentPaypalList(Hashtable param, bool tag)
        {
            return SelectPaymentPaypalList(param);
        }

        public bool UpdateAccountCoupon(AccountCouponInfo couponInfo)
        {
            return Table.Update(couponInfo);
        }

        public int UpdatePaypalPrice(decimal Price, Guid GuidOrder)
        {
            // Returns the number that Execute reports for the order's payments, not a bool.
            return Connection.Execute("UPDATE PaymentPaypal SET Price = @p0 WHERE GuidOrder = @p1", Price, GuidOrder);
        }

        public bool UpdateSetAccountSite(bool boo, string guid)
        {
            // INSERT OR IGNORE skips a row that would break a table constraint instead of failing.
            // Deleting a site that is not listed is no error. Both paths return true.
            Connection.Execute(boo ? "INSERT OR IGNORE INTO AccountSite (WebSiteGuid) VALUES (@p0)" : "DELETE FROM AccountSite WHERE WebSiteGuid = @p0", guid);
            return true;
        }

        public bool WOWAccountInfoAdd(WOWAccountInfo _info)
        {
            return Table.Insert(_info);
        }

        public bool WOWAccountInfoDelete(Guid _guid)
        {
            return Table.Delete<WOWAccountInfo>(_guid);
        }

        public bool WOWAccountInfoEdit(WOWAccountInfo _info)
        {
            return Table.Update(_info);
        }
    }
}
