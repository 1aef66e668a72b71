/*
 * Reads and writes gold sale orders and the rows around them (products, promotions, payments,
 * logs, notes, stock-outs and character logs) through the Connection, Table and Sql helpers, and
 * hands back DataSets, DataTables or entities. Searches pass a key-to-value filter together with a
 * flat list of key and SQL-fragment pairs to Sql().Equal, where {0} marks the spot the key's value
 * fills. For order searches, Normalize reshapes the incoming hashtable and OrderTerms supplies the
 * fragments, and OrderPage combines the two. The buyer-history checks share HistoryWhere, which
 * numbers its parameters @p0, @p1 and so on in step with an args list that the caller can extend
 * afterwards. The stock moves in OutStorage, InsertStorageOutInfo and the voiding
 * UpdateStorageOutInfo change GameAccountPartInfo.StorageValue and StorageOutInfo rows together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Arguments;
using Arguments.Returns;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    /// <summary>
    /// The class keeps no per-instance state. Callers share the single Value instance, and its only
    /// other fields are the Hidden mask text and the CharacterLogTerms list.
    /// </summary>
    public class SaleOrderOperation
    {
        public static readonly SaleOrderOperation Value = new SaleOrderOperation();

        public DataSet AlphaPaymentInfoGet(string userEmail, string orderCode)
        {
            // The e-mail matches either the buyer on the order or the payer on a payment, because
            // the same value fills both {0} places. Results are listed newest payment first.
            return new Sql().Equal(new Hashtable { { "Email", userEmail }, { "Code", orderCode } }, "Email", "(o.Email = {0} OR p.PriceEmail = {0})", "Code", "o.Code = {0}")
                .Query("SELECT p.*, o.Code, o.Email, o.Status, o.SaleTotalPrice FROM PaymentPaypal p JOIN SaleOrderInfo o ON o.Guid = p.GuidOrder", "ORDER BY p.PriceTime DESC");
        }

        public bool DeleteSaleOrderNote(Guid noteguid)
        {
            return Table.Delete<SaleOrderNote>(noteguid);
        }

        public string GetCharacterNameByGuid(Guid callturePartGuid)
        {
            // The as cast turns a DBNull or any other non-string result into null instead of
            // throwing.
            return Connection.Scalar("SELECT CharacterName FROM GameAccountPartInfo WHERE Guid = @p0", callturePartGuid) as string;
        }

        public SaleOrderPromotion GetOldSaleOrderPromotion(Guid PromotionGuid)
        {
            return Table.Select<SaleOrderPromotion>(PromotionGuid);
        }

        public DataSet GetOrderDetails(Guid orderGuid, DateTime ordertime, bool selectlog, bool selectpayment, bool isCanSeeAll, bool isCanSeePayEmail, bool isBF2009)
        {
            // Orders from before 2009 are kept in the same tables here, so both forms read them alike.
            return GetOrderDetails(orderGuid, ordertime, selectlog, selectpayment, isCanSeeAll, isCanSeePayEmail);
        }

        public DataSet GetOrderDetails(Guid orderGuid, DateTime ordertime, bool selectlog, bool selectpayment, bool isCanSeeAll, bool isCanSeePayEmail)
        {
            // Tables in order: the order, its products, its promotion, its payments (when asked) and its logs (when asked).
            DataSet set = new DataSet();
            DataTable order = Connection.Query("SELECT * FROM SaleOrderInfo WHERE Guid = @p0", orderGuid).Tables[0];
            // Only non-null values are masked, so an empty field stays null and callers can still
            // tell missing data apart from hidden data. The masking changes only the in-memory
            // rows; nothing here writes them back.
            if (!isCanSeeAll)
                foreach (DataRow row in order.Rows)
                    foreach (string column in new[] { "PhoneOne", "PhoneTwo", "PayMethod", "Email", "Fullname", "CharacterName" })
                        if (!row.IsNull(column)) row[column] = Hidden;
            set.Tables.Add(Part(order));
            set.Tables.Add(Part(Connection.Query("SELECT * FROM SaleOrderProduct WHERE GuidOrder = @p0 ORDER BY CreateTime", orderGuid).Tables[0]));
            set.Tables.Add(Part(Connection.Query("SELECT m.* FROM SaleOrderPromotion m JOIN SaleOrderInfo o ON o.PromotionGuid = m.Guid WHERE o.Guid = @p0", orderGuid).Tables[0]));
            // Because the payment and log tables are optional, table positions shift. With
            // selectpayment false and selectlog true, the logs are table 3, not table 4.
            if (selectpayment)
            {
                DataTable payment = Connection.Query("SELECT * FROM PaymentPaypal WHERE GuidOrder = @p0 ORDER BY PriceTime", orderGuid).Tables[0];
                if (!isCanSeePayEmail)
                    foreach (DataRow row in payment.Rows)
                        foreach (string column in new[] { "PriceEmail", "CreditCardNumber" })
                            if (!row.IsNull(column)) row[column] = Hidden;
                set.Tables.Add(Part(payment));
            }
            // Logs with a negative State are left out, and a null State counts as 0, so those logs
            // are kept.
            if (selectlog)
                set.Tables.Add(Part(Connection.Query("SELECT * FROM SaleOrderLog WHERE GuidOrder = @p0 AND IFNULL(State, 0) >= 0 ORDER BY CreateTime", orderGuid).Tables[0]));
            return set;
        }

        public decimal GetOrderTotalPrice(Guid _orderguid)
        {
            // IFNULL makes an order with no payments sum to 0, so Convert.ToDecimal gets a number
            // rather than DBNull.
            return Convert.ToDecimal(Connection.Scalar("SELECT IFNULL(SUM(Price), 0) FROM PaymentPaypal WHERE GuidOrder = @p0", _orderguid));
        }

        public DataSet GetOutByOrder(Guid orderguid)
        {
            // The LEFT JOIN keeps stock-outs whose account part row is missing, with a null server
            // code and character name.
            return Connection.Query("SELECT o.*, p.GameServerCode, p.CharacterName FROM StorageOutInfo o LEFT JOIN GameAccountPartInfo p ON p.Guid = o.GuidGameAccountPart"
                + " WHERE o.GuidOrder = @p0 ORDER BY o.CreateTime", orderguid);
        }

        public DataTable GetPaymentList(List<Guid> guidlist)
        {
            return new Sql().In("GuidOrder", guidlist).Query("SELECT Guid, GuidOrder, PriceStatus FROM PaymentPaypal", "ORDER BY PriceTime").Tables[0];
        }

        public DataSet GetSaleOrderByPriceId(string priceid)
        {
            DataSet set = new DataSet();
            // The payment id only finds the orders. Table 0 holds those orders, and table 1 holds
            // every payment of those orders, including payments that carry other ids.
            set.Tables.Add(Part(Connection.Query("SELECT * FROM SaleOrderInfo WHERE Guid IN (SELECT GuidOrder FROM PaymentPaypal WHERE PriceId = @p0) ORDER BY CreateTime", priceid).Tables[0]));
            set.Tables.Add(Part(Connection.Query("SELECT * FROM PaymentPaypal WHERE GuidOrder IN (SELECT GuidOrder FROM PaymentPaypal WHERE PriceId = @p0) ORDER BY PriceTime", priceid).Tables[0]));
            return set;
        }

        public DataTable GetSaleOrderTotalValueFormGameCode(int state)
        {
            // the coin of the sale orders in that state, a server
            return new Sql().And("Status = {0}", state).Table("SELECT GameServerCode, TOTAL(SaleTotalValue) AS TotalValue FROM SaleOrderInfo", "GROUP BY GameServerCode");
        }

        public List<SaleOrderInfo> GetUnUsualSaleOrders(Dictionary<string, object> condition)
        {
            // "IP" comes as the quoted list "('a','b')" the BLL builds; its values go in as parameters.
            Hashtable filter = new Hashtable();
            // Keys other than IP pass through unchanged. A null IP is kept as null and does not go
            // through Sql.Literals.
            foreach (KeyValuePair<string, object> e in condition)
                filter[e.Key] = e.Key == "IP" && e.Value != null
                    ? Sql.Literals(e.Value)
                    : e.Value;
            // Status goes into an IN term, so it is expected to be a list of states. StartTime is
            // an inclusive lower bound and EndTime an exclusive upper bound.
            return Table.Rows<SaleOrderInfo>(new Sql().Equal(filter, "IP", "o.CreateIP IN ({0})", "StartTime", "o.CreateTime >= {0}", "EndTime", "o.CreateTime < {0}",
                "Status", "o.Status IN ({0})", "WebSiteMark", "o.WebSiteMark = {0}", "GameServerCode", "o.GameServerCode = {0}").Query("SELECT o.* FROM SaleOrderInfo o", "ORDER BY o.CreateTime").Tables[0]);
        }

        public bool GoldCharacterLogAdd(CharacterLog log)
        {
            return Table.Insert(log);
        }

        public DataTable GoldCharacterLogAnalyse(Dictionary<string, object> dic)
        {
            // Operators are ranked by log count, highest first. OrderCount counts each order once,
            // however many logs the operator wrote for it. Both counts are passed to Sql.Typed as
            // int.
            return Sql.Typed(new Sql().Equal(dic, CharacterLogTerms).Query("SELECT l.OperateUserCode, l.OperateUserName, COUNT(*) AS LogCount, COUNT(DISTINCT l.OrderGuid) AS OrderCount FROM CharacterLog l",
                "GROUP BY l.OperateUserCode, l.OperateUserName ORDER BY LogCount DESC").Tables[0], typeof(int), "LogCount", "OrderCount");
        }

        public DataTable GoldCharacterLogSearch(GoldSaleCharacterLogQuery args, out int count)
        {
            // A DateTime.MinValue date goes in as null rather than as a date. The (object) cast
            // lets both branches of the conditional share one type.
            Hashtable filter = new Hashtable { { "StartTime", args.StartTime == DateTime.MinValue ? null : (object)args.StartTime },
                { "EndTime", args.EndTime == DateTime.MinValue ? null : (object)args.EndTime }, { "CharacterName", args.CharacterName },
                { "OrderCode", args.OrderCode }, { "GameServerCode", args.GameServerCode }, { "OperateUserCode", args.OperateUserCode } };
            // count receives the total number of matches from Page, while the table holds just the
            // requested page, newest first.
            return new Sql().Equal(filter, CharacterLogTerms).Page("SELECT l.*", "FROM CharacterLog l", "l.CreateTime DESC", args.PageSize, args.PageIndex, out count).Tables[0];
        }

        public DataTable GoldCharacterLogSearchByUser(Dictionary<string, object> dic)
        {
            // This uses the same terms as the paged search, so any PageSize or PageIndex keys in
            // dic add no condition.
            return new Sql().Equal(dic, CharacterLogTerms).Query("SELECT l.* FROM CharacterLog l", "ORDER BY l.CreateTime DESC").Tables[0];
        }

        public bool GoldSaleOrderStatusUpdateWS(Hashtable arg)
        {
            // The order is found by its code and its site together. The method returns false when
            // no row matches. Convert.ToInt32 accepts a number or numeric text and throws on any
            // other text.
            return Connection.Execute("UPDATE SaleOrderInfo SET Status = @p0 WHERE Code = @p1 AND WebSiteMark = @p2",
                Convert.ToInt32(arg["OrderStatus"]), arg["OrderCode"], arg["WebSiteMark"]) > 0;
        }

        public bool InsertPaymentPaypal(PaymentPaypal paymentinfo)
        {
            return Table.Insert(paymentinfo);
        }

        public bool InsertSaleOrderInfo(List<SaleOrderInfo> mList)
        {
            // An empty list returns false, and null entries are skipped. A failed insert makes the
            // result false, but later orders are still inserted, so a false result can leave some
            // rows written.
            bool result = mList.Count > 0;
            foreach (SaleOrderInfo info in mList)
                if (info != null) result &= Table.Insert(Row(info));
            return result;
        }

        public bool InsertSaleOrderLog(SaleOrderLog log)
        {
            return Table.Insert(log);
        }

        public bool InsertSaleOrderNote(SaleOrderNote noteinfo)
        {
            return Table.Insert(noteinfo);
        }

        public bool InsertSaleOrderPromotion(SaleOrderPromotion Promotion)
        {
            return Table.Insert(Promotion);
        }

        public bool InsertStorageOutInfo(StorageOutInfo m_StorageOutInfo, decimal storagevalue, Guid guidAccountgame)
        {
            // The character's stock is lowered only while it still holds the quantity; the stock-out
            // keeps the character's average price as its cost.
            GameAccountPartInfo part = Table.Select<GameAccountPartInfo>(guidAccountgame);
            if (part == null) return false;
            // A missing create time becomes the current UTC time plus eight hours.
            if (m_StorageOutInfo.CreateTime == DateTime.MinValue) m_StorageOutInfo.CreateTime = DateTime.UtcNow.AddHours(8);
            // An average of 0 is treated as unset and is taken from the character's
            // StoragePriceAvg.
            if (m_StorageOutInfo.StorageAvg == 0) m_StorageOutInfo.StorageAvg = part.StoragePriceAvg;
            // The stock check and the decrement are one UPDATE, so no row changes when the stock
            // is short. With 30 in stock and storagevalue 50, nothing is written and the method
            // returns false.
            if (Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue - @p0 WHERE Guid = @p1 AND StorageValue >= @p0", storagevalue, guidAccountgame) == 0)
                return false;
            // If the stock-out row cannot be inserted, the quantity is added back, which leaves
            // the stock as it was before the call.
            if (Table.Insert(m_StorageOutInfo)) return true;
            Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue + @p0 WHERE Guid = @p1", storagevalue, guidAccountgame);
            return false;
        }

        public DataSet OldOrderDataList(Hashtable parameter, out int recordcount, out int count, int pagesize, int pageindex)
        {
            // The paging keys are no filter.
            DataSet set = new Sql().Equal(parameter, "PageSize", null, "PageCount", null).Page("SELECT *", "FROM OldSaleOrderInfo", "CreateTime DESC", pagesize, pageindex, out recordcount);
            // recordcount is the total match count from Page, and count is the page count
            // Sql.Pages derives from it and pagesize.
            count = Sql.Pages(recordcount, pagesize);
            return set;
        }

        public Dictionary<string, object> OldPlayerOrderAnalyse(Dictionary<string, object> dic)
        {
            // A returning player is an e-mail that ordered before the period and again in it.
            object start = dic.ContainsKey("StartTime") ? dic["StartTime"] : DateTime.MinValue;
            object end = dic.ContainsKey("EndTime") ? dic["EndTime"] : DateTime.MaxValue;
            // An aggregate without GROUP BY always yields one row, and IFNULL turns empty sums
            // into 0, so Rows[0] and the conversions below hold for a period with no orders.
            // Completed status is required both for the period's orders and for the earlier order.
            DataTable t = Connection.Query("SELECT COUNT(DISTINCT o.Email) AS Players, COUNT(*) AS Orders, IFNULL(SUM(o.SaleTotalValue), 0) AS SaleValue, IFNULL(SUM(o.SaleTotalPrice), 0) AS SalePrice"
                + " FROM SaleOrderInfo o WHERE o.CreateTime >= @p0 AND o.CreateTime < @p1 AND o.Status = @p2"
                + " AND EXISTS (SELECT 1 FROM SaleOrderInfo b WHERE b.Email = o.Email AND b.CreateTime < @p0 AND b.Status = @p2)",
                start, end, (int)Arguments.Named.SaleOrderStatus.Complete).Tables[0];
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("Players", Convert.ToInt32(t.Rows[0]["Players"]));
            result.Add("Orders", Convert.ToInt32(t.Rows[0]["Orders"]));
            result.Add("SaleValue", Convert.ToDecimal(t.Rows[0]["SaleValue"]));
            result.Add("SalePrice", Convert.ToDecimal(t.Rows[0]["SalePrice"]));
            return result;
        }

        public DataSet OldSaleOrderInfoList(Hashtable arg, ref int recordcount, ref int count, int PageSize, int PageIndex)
        {
            // E-mail is matched by part of its text and the coupon code exactly.
            return OrderPage(arg, false, true, PageSize, PageIndex, ref recordcount, ref count);
        }

        public DataSet OrderStatByStatus(Hashtable hashargs)
        {
            // Unlike the paged list calls, both e-mail and coupon are matched exactly here. The
            // result gives one row per status with its order count, and both columns are passed to
            // Sql.Typed as int.
            DataSet set = new Sql().Equal(Normalize(hashargs), OrderTerms(true, true)).Query("SELECT o.Status AS status, COUNT(*) AS totalcount FROM SaleOrderInfo o", "GROUP BY o.Status");
            Sql.Typed(set.Tables[0], typeof(int), "status", "totalcount");
            return set;
        }

        public int OutStorage(Guid calltureOrderGuid, Guid callturePartGuid, decimal calltureOutValue, string HandleLog, string text, string text2, ref decimal valueOutP, int oldstatus, string text3, ref decimal valueOutP_Given)
        {
            // Takes calltureOutValue from the game account part into an out document for the order;
            // text and text2 are the operator's name and code, text3 "1" marks a resend.
            SaleOrderInfo order = Table.Select<SaleOrderInfo>(calltureOrderGuid);
            GameAccountPartInfo part = Table.Select<GameAccountPartInfo>(callturePartGuid);
            // A missing order, a missing part or a non-positive quantity is refused before
            // anything is read further or written.
            if (order == null || part == null || calltureOutValue <= 0)
                return (int)Arguments.Named.SaleOrderHandleStatus.AtypismParams;
            // valueOutP gets the stock as it was before the take, and it is set even when the take
            // is refused just below.
            valueOutP = part.StorageValue;
            if (part.StorageValue < calltureOutValue)
                return (int)Arguments.Named.SaleOrderHandleStatus.OutUpperLimit;
            bool resend = text3 == "1";
            // The stock, the out document and the order totals are changed by three separate
            // statements, in that order.
            Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue - @p0 WHERE Guid = @p1", calltureOutValue, callturePartGuid);
            Connection.Execute("INSERT INTO StorageOutInfo (Guid, GuidGameAccountPart, GuidOrder, TradeValue, StorageAvg, Comments, FormType, CreateTime, CreateUserName, CreateUserCode) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                PickGold.Database.Common.NewDateCombine().Value, callturePartGuid, calltureOrderGuid, calltureOutValue, part.StoragePriceAvg, HandleLog, part.FormType, DateTime.Now, text, text2);
            // A resend adds to ResendGivenValue and a first delivery adds to GivenValue. In both
            // cases the order's Status is set to oldstatus.
            Connection.Execute(resend
                ? "UPDATE SaleOrderInfo SET ResendGivenValue = IFNULL(ResendGivenValue, 0) + @p0, Status = @p1 WHERE Guid = @p2"
                : "UPDATE SaleOrderInfo SET GivenValue = IFNULL(GivenValue, 0) + @p0, Status = @p1 WHERE Guid = @p2", calltureOutValue, oldstatus, calltureOrderGuid);
            // The value is computed from the order as read before the UPDATE. With a GivenValue of
            // 100 and an out of 50, valueOutP_Given is 150.
            valueOutP_Given = (resend ? order.ResendGivenValue : order.GivenValue) + calltureOutValue;
            return (int)Arguments.Named.SaleOrderHandleStatus.Success;
        }

        public DataTable PLStatHistoryOrderCheck(Hashtable ht)
        {
            return PLHistory(ht, false);
        }

        public DataTable PLStatHistoryOrderPhoneCheck(Hashtable ht)
        {
            return PLHistory(ht, true);
        }

        public DataTable PaymentListGet(List<Guid> guidlist)
        {
            return PaymentListGet(guidlist, false);
        }

        public DataTable PaymentListGet(List<Guid> guidlist, bool boo)
        {
            // boo keeps only the first payment of each order.
            Sql sql = new Sql().In("p.GuidOrder", guidlist);
            // The subquery keeps the payment whose time equals the order's earliest payment time.
            // Two payments that share that earliest time are both kept.
            if (boo) sql.And("p.PriceTime = (SELECT MIN(f.PriceTime) FROM PaymentPaypal f WHERE f.GuidOrder = p.GuidOrder)");
            return sql.Query("SELECT p.*, o.Code, o.WebSiteMark, o.GameServerCode, o.Status, o.SaleTotalPrice, o.SaleTotalValue FROM PaymentPaypal p JOIN SaleOrderInfo o ON o.Guid = p.GuidOrder",
                "ORDER BY p.PriceTime").Tables[0];
        }

        public DataTable SaleGoldYield(DateTime StartTime, DateTime EndTime, Guid ManagerGuid, string CouponCode)
        {
            // Orders of the period placed by the players a CRM manager looks after, with the payer's e-mail.
            List<object> args = new List<object> { StartTime, EndTime };
            // The subquery takes the payer e-mail of the order's earliest payment, or null when
            // the order has no payment.
            string sql = "SELECT o.*, (SELECT p.PriceEmail FROM PaymentPaypal p WHERE p.GuidOrder = o.Guid ORDER BY p.PriceTime LIMIT 1) AS priceEmail"
                + " FROM SaleOrderInfo o WHERE o.CreateTime >= @p0 AND o.CreateTime < @p1";
            // Guid.Empty means no manager filter, and an empty coupon code means no coupon filter.
            if (ManagerGuid != Guid.Empty)
            {
                // Placeholder numbers follow args.Count, so each one matches its position in args.
                // With both filters the manager is @p2 and the coupon @p3; with the coupon alone,
                // the coupon is @p2.
                sql += " AND o.Email IN (SELECT Email FROM PlayerInfo WHERE ManageGuid = @p" + args.Count + ")";
                args.Add(ManagerGuid);
            }
            if (!string.IsNullOrEmpty(CouponCode))
            {
                sql += " AND o.CouponCode = @p" + args.Count;
                args.Add(CouponCode);
            }
            return Connection.Query(sql + " ORDER BY o.CreateTime", args.ToArray()).Tables[0];
        }

        public bool SaleOrderAdd(GoldSaleOrder order, IList<SaleOrderProduct> Product)
        {
            // When the order row fails, no products are written. A failed product insert also
            // returns false, but the order row stays.
            if (!Table.Insert(Row(order))) return false;
            return InsertProducts(order, Product);
        }

        public bool SaleOrderEdit(GoldSaleOrder order)
        {
            return Table.Update(Row(order));
        }

        public bool SaleOrderEdit(GoldSaleOrder order, IList<SaleOrderProduct> Product)
        {
            // The order row is rewritten and its product lines replaced by the given ones.
            if (!Table.Update(Row(order))) return false;
            // Deleting before inserting replaces the whole set of lines. An empty Product list
            // leaves the order with no lines and returns true.
            Connection.Execute("DELETE FROM SaleOrderProduct WHERE GuidOrder = @p0", order.Guid);
            return InsertProducts(order, Product);
        }

        public DataTable SaleOrderSearch(Hashtable hashargs, ref int sumCount, int PageSize, int PageIndex)
        {
            // WebSiteMark goes into an IN term, so it takes a list. OrderTime is an inclusive
            // lower bound on the creation time.
            return new Sql().Equal(hashargs, "GameServerCode", "o.GameServerCode = {0}", "WebSiteMark", "o.WebSiteMark IN ({0})", "OrderTime", "o.CreateTime >= {0}")
                .Page("SELECT o.Code, o.Fullname, o.CreateTime, o.SaleTotalValue", "FROM SaleOrderInfo o", "o.CreateTime DESC", PageSize, PageIndex, out sumCount).Tables[0];
        }

        public DataSet SearchBF2009SaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag, bool flag2)
        {
            // flag2 decides whether coupon codes match exactly; e-mail is matched by part of its
            // text.
            return OrderPage(hs, false, flag2, PageSize, PageIndex, ref recordcount, ref count);
        }

        public DataSet SearchBF2009SaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag)
        {
            return OrderPage(hs, false, true, PageSize, PageIndex, ref recordcount, ref count);
        }

        public DataTable SearchOrderLog(Dictionary<string, object> dic)
        {
            // Content is found anywhere in LogConetent. OrderStatus and WebSiteMark take lists,
            // and the time keys bound l.CreateTime as from inclusive and to exclusive.
            return new Sql().Equal(dic, "StartTime", "l.CreateTime >= {0}", "EndTime", "l.CreateTime < {0}", "Content", "l.LogConetent LIKE '%' || {0} || '%'",
                "UserCode", "l.CreateUserCode = {0}", "UserName", "l.CreateUsername = {0}", "OrderCode", "o.Code = {0}", "OrderStatus", "l.OrderStatus IN ({0})", "WebSiteMark", "o.WebSiteMark IN ({0})")
                .Query("SELECT l.*, o.Code, o.WebSiteMark, o.GameServerCode FROM SaleOrderLog l JOIN SaleOrderInfo o ON o.Guid = l.GuidOrder", "ORDER BY l.CreateTime").Tables[0];
        }

        public DataSet SearchSaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag, bool flag2)
        {
            return OrderPage(hs, false, flag2, PageSize, PageIndex, ref recordcount, ref count);
        }

        public DataSet SearchSaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag)
        {
            return OrderPage(hs, false, true, PageSize, PageIndex, ref recordcount, ref count);
        }

        public int SearchUnusualOrder(IList<Guid> guidlist)
        {
            // Other orders sharing an e-mail, IP or character with the given ones: 0 none, 1 some, 2 some not yet checked.
            List<object> args = new List<object>();
            // Sql(args) collects the list's parameters into args, and the Where text is appended
            // directly to each subquery, so every copy of the subquery reuses the same parameters.
            // An empty clause ends the check with 0 before any query runs.
            string list = new Sql(args).In("Guid", guidlist).Where;
            if (list == string.Empty) return 0;
            string given = "SELECT Email, CreateIP, CharacterName FROM SaleOrderInfo" + list;
            // Blank or null e-mails, IPs and names are excluded from the given values, so a blank
            // field does not match every other blank order.
            DataTable t = Connection.Query("SELECT o.Status FROM SaleOrderInfo o WHERE o.Guid NOT IN (SELECT Guid FROM SaleOrderInfo" + list + ") AND ("
                + "o.Email IN (SELECT Email FROM (" + given + ") WHERE IFNULL(Email, '') <> '') OR o.CreateIP IN (SELECT CreateIP FROM (" + given + ") WHERE IFNULL(CreateIP, '') <> '')"
                + " OR o.CharacterName IN (SELECT CharacterName FROM (" + given + ") WHERE IFNULL(CharacterName, '') <> ''))", args.ToArray()).Tables[0];
            if (t.Rows.Count == 0) return 0;
            // The first matching order found in WaitAssign, New or WaitCheck returns 2 at once. If
            // all matches are past those states, the result is 1.
            foreach (DataRow row in t.Rows)
            {
                int status = Convert.ToInt32(row["Status"]);
                if (status == (int)Arguments.Named.SaleOrderStatus.WaitAssign || status == (int)Arguments.Named.SaleOrderStatus.New || status == (int)Arguments.Named.SaleOrderStatus.WaitCheck)
                    return 2;
            }
            return 1;
        }

        public SaleOrderInfo Select2009SaleOrderInfo(Guid Guid, bool flag)
        {
            return Table.Select<SaleOrderInfo>(Guid);
        }

        public ViewSaleHistoryOrder SelectAutoCheckInfo(Guid m_Guid)
        {
            return Table.Select<ViewSaleHistoryOrder>(m_Guid);
        }

        public DataTable SelectAutoChecking(string Email)
        {
            // Lists every order placed with that e-mail, newest first.
            return Connection.Query("SELECT Guid, Code, Status, CreateTime, SaleTotalValue, SaleTotalPrice FROM SaleOrderInfo WHERE Email = @p0 ORDER BY CreateTime DESC", Email).Tables[0];
        }

        public DataSet SelectBF2009SaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag, bool flag2)
        {
            // The Select variants match e-mail exactly, whereas the Search variants match it by
            // part of its text.
            return OrderPage(hs, true, flag2, PageSize, PageIndex, ref recordcount, ref count);
        }

        public DataSet SelectBF2009SaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag)
        {
            return OrderPage(hs, true, true, PageSize, PageIndex, ref recordcount, ref count);
        }

        public DataSet SelectOldDataLogList(Hashtable ht)
        {
            return new Sql().Equal(ht).Query("SELECT * FROM OldSaleOrderLog");
        }

        public DataSet SelectOldDataProductList(Hashtable ht)
        {
            return new Sql().Equal(ht).Query("SELECT * FROM OldSaleOrderProduct");
        }

        public DataSet SelectOldPaymentPaypalList(Hashtable ht)
        {
            return Table.List<PaymentPaypal>(ht);
        }

        public SaleOrderInfo SelectOldSaleOrderInfo(Guid orderGuid)
        {
            return Table.Select<SaleOrderInfo>(orderGuid);
        }

        public DataSet SelectOldSaleOrderLogList(Hashtable ht)
        {
            // The order time keys the month the old logs were kept in; here they share one table.
            ht.Remove(Model.ARule.SaleOrderLog.ORDERTIME);
            return Table.List<SaleOrderLog>(ht);
        }

        public DataSet SelectOldSaleOrderProductList(Hashtable ht)
        {
            return Table.List<SaleOrderProduct>(ht);
        }

        public DataSet SelectPaymentPaypalList(Hashtable ht)
        {
            return Table.List<PaymentPaypal>(ht);
        }

        public List<Guid> SelectSaleOrderGuidList(SysUser user, int status, DateTime start, DateTime end)
        {
            // These keys go straight to OrderTerms without Normalize. A single status therefore
            // fills the IN term, and the date bounds use the _Start and _End keys.
            Hashtable filter = new Hashtable { { "Status", status }, { "CreateTime_Start", start }, { "CreateTime_End", end } };
            // A null user, or a user without these lists, leaves the site or server unrestricted.
            if (user != null && user.WebSiteMarkList != null) filter["WebSiteMarkList"] = user.WebSiteMarkList;
            if (user != null && user.GameAndServerList != null) filter["GameServerCodeList"] = user.GameAndServerList;
            List<Guid> list = new List<Guid>();
            // The cast requires the Guid column to come back typed as Guid.
            foreach (DataRow row in new Sql().Equal(filter, OrderTerms(true, true)).Query("SELECT o.Guid FROM SaleOrderInfo o", "ORDER BY o.CreateTime").Tables[0].Rows)
                list.Add((Guid)row["Guid"]);
            return list;
        }

        public SaleOrderInfo SelectSaleOrderInfo(Guid orderguid)
        {
            return Table.Select<SaleOrderInfo>(orderguid);
        }

        public SaleOrderInfo SelectSaleOrderInfo(Guid Guid, bool flag)
        {
            return Table.Select<SaleOrderInfo>(Guid);
        }

        public DataSet SelectSaleOrderInfoList(Hashtable ht)
        {
            int recordcount = 0, count = 0;
            // Page size and index 0 are passed, and the counts written back are discarded.
            return OrderPage(ht, true, true, 0, 0, ref recordcount, ref count);
        }

        public DataSet SelectSaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag, bool flag2)
        {
            return OrderPage(hs, true, flag2, PageSize, PageIndex, ref recordcount, ref count);
        }

        public DataSet SelectSaleOrderInfoList(Hashtable hs, ref int recordcount, ref int count, int PageSize, int PageIndex, bool flag)
        {
            return OrderPage(hs, true, true, PageSize, PageIndex, ref recordcount, ref count);
        }

        public PagedQueryArgs<DataSet> SelectSaleOrderInfoLists(PagedQueryArgs<Hashtable> arg)
        {
            int recordcount = 0, count = 0;
            PagedQueryArgs<DataSet> result = new PagedQueryArgs<DataSet>();
            result.Data = OrderPage(arg.Data, true, true, arg.PageSize, arg.PageIndex, ref recordcount, ref count);
            result.PageSize = arg.PageSize;
            result.PageIndex = arg.PageIndex;
            result.PageCount = count;
            // A caller's SqlGuid is kept, and Guid.Empty gets a fresh id.
            result.SqlGuid = arg.SqlGuid == Guid.Empty ? Guid.NewGuid() : arg.SqlGuid;
            return result;
        }

        public SaleOrderLog SelectSaleOrderLog(Guid logguid, DateTime MinValue)
        {
            return Table.Select<SaleOrderLog>(logguid);
        }

        public DataSet SelectSaleOrderLogList(Hashtable hash)
        {
            // A deleted log keeps its row with State -1.
            return new Sql().Equal(hash).And("IFNULL(State, 0) >= 0").Query("SELECT * FROM SaleOrderLog", "ORDER BY CreateTime");
        }

        public DataSet SelectSaleOrderNoteList(Hashtable ht)
        {
            return Table.List<SaleOrderNote>(ht);
        }

        public DataSet SelectSaleOrderNoteListByType(int[] type)
        {
            // NoteType matches any of the given types.
            return new Sql().In("NoteType", type).Set("SELECT * FROM SaleOrderNote");
        }

        public DataSet SelectSaleOrderProductList(Hashtable ht)
        {
            return Table.List<SaleOrderProduct>(ht);
        }

        public StorageOutInfo SelectStorageOutInfo(Guid guid)
        {
            return Table.Select<StorageOutInfo>(guid);
        }

        public DataTable StatHistoryOrderCheck(Hashtable ht)
        {
            // A null site mark means no site filter.
            return History(ht, false, null);
        }

        public Dictionary<int, int> StatHistoryOrderFromUser(Hashtable ht)
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            foreach (DataRow row in History(ht, false, null).Rows)
            {
                int status = Convert.ToInt32(row["Status"]);
                // Counts the history orders per status. Statuses 4, 4 and -1 give {4: 2, -1: 1}.
                result[status] = result.ContainsKey(status) ? result[status] + 1 : 1;
            }
            return result;
        }

        public DataTable StatHistoryOrderPhoneCheck(Hashtable ht)
        {
            return History(ht, true, null);
        }

        public DataTable StatHistoryQueryFromUser(Hashtable ht, string text, ref int pageCount, int pageSize, int pagePrve)
        {
            // pageCount comes back as the number of matching orders; pagePrve is the page (from 0).
            DataTable all = History(ht, false, text);
            // pageCount is set to the total number of matching orders, before paging.
            pageCount = all.Rows.Count;
            // Clone keeps the columns without any rows, so ImportRow can copy the chosen rows with
            // their values.
            DataTable page = all.Clone();
            // The paging runs in memory over the full history. With pageSize 20 and pagePrve 2,
            // rows 40 to 59 are copied. A pageSize of 0 or less copies every row, and a negative
            // page counts as 0.
            int first = pageSize > 0 ? Math.Max(pagePrve, 0) * pageSize : 0;
            for (int i = first; i < all.Rows.Count && (pageSize <= 0 || i < first + pageSize); i++)
                page.ImportRow(all.Rows[i]);
            return page;
        }

        public DataSet StatOrderInfo(string sitemark, DateTime datetime, DateTime nextmonth, DateTime mbefore)
        {
            // Table 0: the month from datetime, day by day; table 1: the two months before it, month by month.
            DataSet set = new DataSet();
            // Both queries share these sums and the same four parameters: site, from (inclusive),
            // to (exclusive), and the completed status.
            const string sums = "COUNT(*) AS OrderCount, IFNULL(SUM(SaleTotalValue), 0) AS SaleValue, IFNULL(SUM(SaleTotalPrice), 0) AS SalePrice FROM SaleOrderInfo WHERE WebSiteMark = @p0 AND CreateTime >= @p1 AND CreateTime < @p2 AND Status = @p3";
            int done = (int)Arguments.Named.SaleOrderStatus.Complete;
            // Day rows cover datetime up to nextmonth and group on the first ten characters of
            // CreateTime. Month rows cover mbefore up to datetime and group on the first seven.
            set.Tables.Add(Sql.Typed(Part(Connection.Query("SELECT substr(CreateTime, 1, 10) AS Day, " + sums + " GROUP BY substr(CreateTime, 1, 10) ORDER BY Day", sitemark, datetime, nextmonth, done).Tables[0]), typeof(int), "OrderCount"));
            set.Tables.Add(Sql.Typed(Part(Connection.Query("SELECT substr(CreateTime, 1, 7) AS Month, " + sums + " GROUP BY substr(CreateTime, 1, 7) ORDER BY Month", sitemark, mbefore, datetime, done).Tables[0]), typeof(int), "OrderCount"));
            // After OrderCount is typed as int, both tables also get their sum columns typed as
            // decimal.
            foreach (DataTable t in set.Tables) Sql.Typed(t, typeof(decimal), "SaleValue", "SalePrice");
            return set;
        }

        public bool UpdateOrderStorageStatus(SaleOrderInfo info)
        {
            // Only OnlineInfo is written. The result is false when no order has that Guid.
            return Connection.Execute("UPDATE SaleOrderInfo SET OnlineInfo = @p0 WHERE Guid = @p1", info.OnlineInfo, info.Guid) > 0;
        }

        public bool UpdatePaymentPaypal(Hashtable ht, Guid Guid)
        {
            return Table.Update<PaymentPaypal>(ht, Guid);
        }

        public bool UpdateSaleOrderInfo(Hashtable htValue, Guid orderguid)
        {
            // The list keys also name the one column they filter, the channel hand-out names the
            // given total and the lock otherwise; an empty lock status is 0, as the old server
            // converted it.
            if (htValue[Model.ARule.SaleOrderInfo.LockStatus] as string == string.Empty) htValue[Model.ARule.SaleOrderInfo.LockStatus] = 0;
            return Table.Update<SaleOrderInfo>(Sql.Columns(htValue, "OrderStatus", "Status", "OrderKind", "OrderType", "WebSiteMarkList", "WebSiteMark",
                "GameServerCodeList", "GameServerCode", "GameServerIDList", "GameServerID",
                "OrderGivenValue", "GivenValue", "OperationLockUserCode", "LockUserCode", "OperationLockUserName", "LockUserName"), orderguid);
        }

        public bool UpdateSaleOrderLog(Hashtable ht, Guid logguid)
        {
            return Table.Update<SaleOrderLog>(ht, logguid);
        }

        public bool UpdateSaleOrderLog(Hashtable ht, Guid logguid, string dbname)
        {
            // dbname names the month's log table of the old store; the logs share one table here.
            return Table.Update<SaleOrderLog>(ht, logguid);
        }

        public bool UpdateSaleOrderNote(Hashtable ht, Guid Guid)
        {
            return Table.Update<SaleOrderNote>(ht, Guid);
        }

        public bool UpdateStorageOutInfo(Hashtable hash, Guid Guid)
        {
            return Table.Update<StorageOutInfo>(hash, Guid);
        }
        /// <summary>
        /// Voids the stock-out (Status -1) and gives its quantity back to the character (Guid); a
        /// stock-out already void changes nothing.
        /// </summary>
        public bool UpdateStorageOutInfo(StorageOutInfo hash, Guid Guid)
        {
            // The Status <> -1 condition makes voiding happen once. A second call finds no row,
            // returns false and adds no stock.
            if (Connection.Execute("UPDATE StorageOutInfo SET Status = -1 WHERE Guid = @p0 AND GuidGameAccountPart = @p1 AND Status <> -1", hash.Guid, Guid) == 0) return false;
            // The quantity added back is the stock-out's TradeValue, read in the same statement.
            // The result is false when the part row is missing, although the stock-out has already
            // been voided by then.
            return Connection.Execute("UPDATE GameAccountPartInfo SET StorageValue = StorageValue + (SELECT TradeValue FROM StorageOutInfo WHERE Guid = @p0) WHERE Guid = @p1",
                hash.Guid, Guid) > 0;
        }

        public bool VipOrderSet(Guid OrderGuid)
        {
            // An order whose buyer has completed an order before is a VIP order.
            return Connection.Execute("UPDATE SaleOrderInfo SET OrderType = IFNULL(OrderType, 0) | @p0 WHERE Guid = @p1 AND EXISTS (SELECT 1 FROM SaleOrderInfo b JOIN SaleOrderInfo o ON o.Guid = @p1"
                + " WHERE b.Email = o.Email AND b.Guid <> o.Guid AND b.Status = @p2)", (int)Arguments.Named.SaleOrderType.Vip, OrderGuid, (int)Arguments.Named.SaleOrderStatus.Complete) > 0;
        }

        /// <summary>
        /// This text replaces each non-null field that the caller may not see.
        /// </summary>
        private const string Hidden = "******";

        /// <summary>A copy of a query's table that can join another DataSet.</summary>
        private static DataTable Part(DataTable table)
        {
            // Copy gives a table that belongs to no DataSet, which a DataSet requires before
            // adding it. The random "T" name keeps table names unique within one set.
            DataTable part = table.Copy();
            part.TableName = "T" + Guid.NewGuid().ToString("N");
            return part;
        }

        /// <summary>
        /// Each key is followed by its fragment. CharacterName matches anywhere in the name, and
        /// the paging keys carry null so they add no condition.
        /// </summary>
        private static readonly string[] CharacterLogTerms = { "StartTime", "l.CreateTime >= {0}", "EndTime", "l.CreateTime < {0}",
            "CharacterName", "l.CharacterName LIKE '%' || {0} || '%'", "PageSize", null, "PageIndex", null };

        /// <summary>The order's own columns, whatever model class carries them.</summary>
        private static SaleOrderInfo Row(SaleOrderInfo order)
        {
            SaleOrderInfo row = new SaleOrderInfo();
            Table.Copy(order, row);
            return row;
        }

        private static bool InsertProducts(SaleOrderInfo order, IList<SaleOrderProduct> products)
        {
            // An empty list returns true. Every product is attempted, even after one fails.
            bool result = true;
            foreach (SaleOrderProduct product in products)
            {
                // Products are changed in place: each is tied to the order, given a new Guid if it
                // has none, and given the order's create time if it has no time.
                product.GuidOrder = order.Guid;
                if (product.Guid == Guid.Empty) product.Guid = Guid.NewGuid();
                if (product.CreateTime == DateTime.MinValue) product.CreateTime = order.CreateTime;
                result &= Table.Insert(product);
            }
            return result;
        }

        /// <summary>How each ARule.SaleOrderInfo key of a search filters SaleOrderInfo o.</summary>
        internal static string[] OrderTerms(bool exactEmail, bool exactCoupon)
        {
            // The like fragment finds the value anywhere in the column. CreateIP instead uses a
            // prefix match.
            const string like = " LIKE '%' || {0} || '%'";
            // The finish and problem fragments look for a log entry with status 4 or -1. They are
            // left open so each term can append its comparison and close the bracket, as in
            // "Finishorderfrom" becoming "... l.CreateTime >= {0})".
            const string finish = "EXISTS (SELECT 1 FROM SaleOrderLog l WHERE l.GuidOrder = o.Guid AND l.OrderStatus = 4 AND l.CreateTime ";
            const string problem = "EXISTS (SELECT 1 FROM SaleOrderLog l WHERE l.GuidOrder = o.Guid AND l.OrderStatus = -1 AND l.CreateTime ";
            const string price = "EXISTS (SELECT 1 FROM PaymentPaypal p WHERE p.GuidOrder = o.Guid AND p.PriceId = {0})";
            // The IsOver, IsProblem, IsTuiJian, IsHand, BonusValue and IsVip terms compare a
            // condition with the given value, so true selects the orders that meet it.
            // IsShowPayPrice carries null and adds no condition.
            return new[]
            {
                "CharacterName", "o.CharacterName" + like, "CharName", "o.CharacterName" + like, "Fullname", "o.Fullname" + like,
                "Email", exactEmail ? "o.Email = {0}" : "o.Email" + like, "CouponCode", exactCoupon ? "o.CouponCode = {0}" : "o.CouponCode" + like,
                "Code", "o.Code = {0}", "Guid", "o.Guid = {0}", "CreateIP", "o.CreateIP LIKE {0} || '%'", "ListIp", "o.CreateIP IN ({0})",
                "CreateTime", "o.CreateTime >= {0}", "CreateTime_Start", "o.CreateTime >= {0}", "StartTime", "o.CreateTime >= {0}", "FindTime_Start", "o.CreateTime >= {0}",
                "CreateTimeTo", "o.CreateTime < {0}", "CreateTime_End", "o.CreateTime < {0}", "EndTime", "o.CreateTime < {0}", "FindTime_End", "o.CreateTime < {0}",
                "Finishorderfrom", finish + ">= {0})", "Finishorderto", finish + "< {0})", "Problemorderfrom", problem + ">= {0})", "Problemorderto", problem + "< {0})",
                "IsOver", "(o.Status = 4) = {0}", "IsProblem", "(o.Status = -1) = {0}", "IsTuiJian", "(IFNULL(o.IntroducerEmail, '') <> '') = {0}",
                "IsHand", "EXISTS (SELECT 1 FROM SaleOrderLog l WHERE l.GuidOrder = o.Guid AND l.State = 1) = {0}",
                "ADType", "o.AdvertiseType IN ({0})", "GameServerCodeList", "o.GameServerCode IN ({0})", "GameServer", "o.GameServerCode IN ({0})",
                "GameServers", "o.GameServerCode IN ({0})", "GameServerCode", "o.GameServerCode IN ({0})", "GameServerIDList", "o.GameServerID IN ({0})",
                "GoldPriceID", price, "FindPriceId", price, "Status", "o.Status IN ({0})", "OrderStatus", "o.Status IN ({0})",
                "BonusValue", "(o.BonusValue > 0) = {0}", "ResendStatus", "o.ResendStatus >= {0}", "IsVip", "((o.OrderType & 1) = 1) = {0}",
                "Payment", "o.PayMethod IN ({0})", "ExtendFlags", "(o.ExtendFlags & {0}) <> 0", "MaxValue", "o.SaleTotalValue <= {0}", "MinValue", "o.SaleTotalValue >= {0}",
                "WebSiteMarkList", "o.WebSiteMark IN ({0})", "WebSite", "o.WebSiteMark IN ({0})", "WebSites", "o.WebSiteMark IN ({0})", "WebSiteMark", "o.WebSiteMark IN ({0})",
                "PromotionType", "(o.PromotionType & {0}) <> 0", "Flag", "o.Flag = {0}", "IsShowPayPrice", null, "CrmOrderType", "IFNULL(o.CrmOrderType, -1) = {0}",
            };
        }

        /// <summary>
        /// Puts a search hashtable in the form the terms take: comma lists split, flags and
        /// "0/1" texts as numbers, defaults (false, resend 0) left out, server ids under their key.
        /// </summary>
        internal static Hashtable Normalize(IDictionary hs)
        {
            Hashtable result = new Hashtable();
            // A null input gives an empty filter, which adds no condition.
            if (hs == null) return result;
            foreach (DictionaryEntry e in hs)
            {
                string key = e.Key.ToString();
                object value = e.Value;
                // A false flag is dropped, so an unticked option adds no filter instead of
                // requiring the condition to be false.
                if (value is bool && !(bool)value) continue;
                // Text values of these list keys pass through Sql.Split, so "1,4" can fill an IN
                // term.
                if (value is string && (key == "Status" || key == "OrderStatus" || key == "ADType" || key == "ListIp")) value = Sql.Split(value);
                if (key == "BonusValue" || key == "IsVip")
                {
                    // Only "0" and "1" are kept, turned into false and true. Any other value, null
                    // included, drops the key.
                    string flag = value == null ? null : value.ToString();
                    if (flag != "0" && flag != "1") continue;
                    value = flag == "1";
                }
                // Convert.ToInt32 turns null into 0, so a missing ResendStatus is dropped as well.
                // Non-numeric text throws here.
                if (key == "ResendStatus" && Convert.ToInt32(value) == 0) continue;
                // An int array of server codes holds ids, so it moves to the GameServerIDList
                // term.
                if (key == "GameServerCode" && value is int[]) key = "GameServerIDList";
                result[key] = value;
            }
            return result;
        }

        private static DataSet OrderPage(IDictionary hs, bool exactEmail, bool exactCoupon, int pageSize, int pageIndex, ref int recordcount, ref int count)
        {
            int records;
            // The out value is copied into both ref parameters because a ref argument cannot be
            // passed as out.
            DataSet set = new Sql().Equal(Normalize(hs), OrderTerms(exactEmail, exactCoupon)).Page("SELECT o.*", "FROM SaleOrderInfo o", "o.CreateTime DESC", pageSize, pageIndex, out records);
            recordcount = records;
            count = Sql.Pages(records, pageSize);
            return set;
        }

        /// <summary>
        /// A buyer's order history: orders that share any of the given HistoryOrderQueryType
        /// values (or, for phone checks, any value as a phone number).
        /// </summary>
        private static DataTable History(IDictionary ht, bool phone, string sitemark)
        {
            List<object> args = new List<object>();
            string where = HistoryWhere(ht, args, phone, "o.CharacterName", "o.CreateIP", "o.Email", "o.Fullname", "o.PhoneOne", "o.PhoneTwo");
            // The site parameter is numbered after the ones HistoryWhere added, so it takes the
            // next free position in args.
            if (!string.IsNullOrEmpty(sitemark))
            {
                where += " AND o.WebSiteMark = @p" + args.Count;
                args.Add(sitemark);
            }
            // DISTINCT collapses the copies of an order that the payment LEFT JOIN makes, one per
            // payment.
            return Connection.Query("SELECT DISTINCT o.Guid, o.Code, o.Email, o.Fullname, o.CharacterName, o.CreateIP, o.GameServerCode, o.WebSiteMark, o.SaleTotalValue, o.SaleTotalPrice, o.CreateTime, o.Status"
                + " FROM SaleOrderInfo o LEFT JOIN PaymentPaypal p ON p.GuidOrder = o.Guid WHERE " + where + " ORDER BY o.CreateTime DESC", args.ToArray()).Tables[0];
        }

        /// <summary>The same history over the power-leveling orders, in the columns of History.</summary>
        private static DataTable PLHistory(IDictionary ht, bool phone)
        {
            List<object> args = new List<object>();
            // Power-leveling orders have one phone column, PhoneNumber, passed for both phone
            // slots. The SELECT renames its columns to History's names so callers read either
            // result the same way.
            string where = HistoryWhere(ht, args, phone, "o.CharacterName", "o.ClientIP", "o.Email", "o.PlayerFullname", "o.PhoneNumber", "o.PhoneNumber");
            return Connection.Query("SELECT DISTINCT o.Guid, o.Code, o.Email, o.PlayerFullname AS Fullname, o.CharacterName, o.ClientIP AS CreateIP, o.GameServerCode, o.WebSiteMark,"
                + " o.TotalPrice AS SaleTotalPrice, o.CreateTime, o.Status FROM PLOrderInfo o LEFT JOIN PaymentPaypal p ON p.GuidOrder = o.Guid WHERE " + where + " ORDER BY o.CreateTime DESC", args.ToArray()).Tables[0];
        }

        private static string HistoryWhere(IDictionary ht, List<object> args, bool phone, string character, string ip, string email, string fullname, string phoneOne, string phoneTwo)
        {
            List<string> terms = new List<string>();
            foreach (DictionaryEntry e in ht)
            {
                // Null or empty values add neither a term nor a parameter.
                if (e.Value == null || e.Value.ToString() == string.Empty) continue;
                // Each value gets its own parameter, numbered from args.Count, so numbering
                // continues from whatever args already held.
                string p = "@p" + args.Count;
                args.Add(e.Value);
                if (phone)
                {
                    // In a phone check, every value is compared with both phone columns and the
                    // payment phone, whatever its key.
                    terms.Add(phoneOne + " = " + p + " OR " + phoneTwo + " = " + p + " OR p.PricePhone = " + p);
                    continue;
                }
                // Keys are matched exactly in upper case. A key in any other spelling adds no
                // term, but its value still takes a parameter slot.
                switch (e.Key.ToString())
                {
                    case "CHARACTERNAME": terms.Add(character + " = " + p); break;
                    case "CREATEIP": terms.Add(ip + " = " + p); break;
                    case "EMAIL": terms.Add(email + " = " + p); break;
                    case "USERNAME": terms.Add(fullname + " = " + p); break;
                    case "PAYMENTEMAIL": terms.Add("p.PriceEmail = " + p); break;
                    case "PAYMENTPHONE": terms.Add("p.PricePhone = " + p); break;
                    case "PAYMENTUSERNAME": terms.Add("p.PriceFullname = " + p); break;
                    case "CREDITCARD": terms.Add("p.CreditCardNumber = " + p); break;
                }
            }
            // With no terms, "0 = 1" makes the query return no rows rather than every order.
            return terms.Count == 0 ? "0 = 1" : "(" + string.Join(" OR ", terms) + ")";
        }
    }
}
