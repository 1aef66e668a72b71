/*
 * Data access for a CRM covering players, their managers, sale orders and their payments, visit
 * checks, contact and player logs, tasks and managers' days off. Queries are built on the Sql
 * helper. Private builders (Report for order reports, Players for the player search, Filter for
 * rule tables, Logs, ManagerOrders) turn caller arguments into AND terms. Public methods add their
 * own terms and run them against fixed select texts such as Orders, Paid and DaysOff. Results come
 * back as DataSets, some with columns typed by Sql.Typed, or as entities filled by Table. No state
 * is kept between calls, so the methods can be called in any order through the shared Value
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Arguments;
using Arguments.CRM;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class CRMManage
    {
        /// <summary>
        /// All fields are static, so this one shared instance can serve every caller; each method
        /// builds its own Sql or query.
        /// </summary>
        public static readonly CRMManage Value = new CRMManage();

        /// <summary>
        /// Sale orders with the payment e-mail of each (column priceEmail).
        /// </summary>
        private const string OrderColumns = "SELECT s.*, (SELECT PriceEmail FROM PaymentPaypal WHERE GuidOrder = s.Guid LIMIT 1) AS priceEmail";

        /// <summary>
        /// Queries built on this give one row per sale order. priceEmail stays null for an order
        /// with no PaymentPaypal row.
        /// </summary>
        private const string Orders = OrderColumns + " FROM SaleOrderInfo s";

        /// <summary>
        /// An inner join: orders without a payment drop out, and an order with several
        /// PaymentPaypal rows yields one row per payment, so counts over it are counts of payments.
        /// </summary>
        private const string Paid = " FROM SaleOrderInfo s JOIN PaymentPaypal pp ON pp.GuidOrder = s.Guid";

        /// <summary>
        /// The orders of a manager are those of the players he manages.
        /// </summary>
        private const string OfManager = "s.Email IN (SELECT Email FROM PlayerInfo WHERE ManageGuid = {0})";

        /// <summary>
        /// The LEFT JOIN keeps a day off whose manager has no ManageInfo row; ManageName is then
        /// null.
        /// </summary>
        private const string DaysOff = "SELECT d.*, m.ManageName FROM DayOfManageInfo d LEFT JOIN ManageInfo m ON m.ManageGuid = d.ManageGuid";

        /// <summary>
        /// Names of the callers' rules (Model.ARule) for columns that the tables name otherwise.
        /// </summary>
        private static readonly string[] PlayerColumns = { "LatestContactTime", "LastTime", "ManagerName", "ManageName", "CreateUserGuid", "ManageGuid", "WowOnlineInfo", "OnlineInfo" };

        /// <summary>
        /// Passed to Sql.Columns with VisitCheckInfo updates, as PlayerColumns is with PlayerInfo
        /// updates.
        /// </summary>
        private static readonly string[] VisitColumns = { "CheckIime", "PassedTime" };

        /// <summary>
        /// An empty text matches no row.
        /// </summary>
        private static string Given(string text)
        {
            // Feeds equality terms. A null parameter gives Email = NULL, which SQL never treats as
            // true, so an empty e-mail cannot match stored players whose e-mails are empty.
            return string.IsNullOrEmpty(text) ? null : text;
        }

        /// <summary>
        /// The manager of the first player that the term finds.
        /// </summary>
        private static ManageInfo Manager(string player, params object[] values)
        {
            // The term is wrapped in parentheses so its ORs stay grouped under And. With no match
            // the method gives null; with several matching players, LIMIT 1 keeps one row in no
            // set order.
            DataTable manager = new Sql().And("(" + player + ")", values).Query("SELECT m.* FROM ManageInfo m JOIN PlayerInfo p ON p.ManageGuid = m.ManageGuid", "LIMIT 1").Tables[0];
            return manager.Rows.Count == 0 ? null : Table.Fill(new ManageInfo(), manager.Rows[0]);
        }

        private static Sql ManagerOrders(DateTime start, DateTime end, Guid manager, string coupon)
        {
            // BETWEEN includes both ends of the range, and the manager's Guid fills OfManager's
            // {0}.
            Sql q = new Sql().And("s.CreateTime BETWEEN {0} AND {1}", start, end).And(OfManager, manager);
            // A null or empty coupon adds no coupon term.
            if (!string.IsNullOrEmpty(coupon)) q.And("s.CouponCode = {0}", coupon);
            return q;
        }

        /// <summary>
        /// Live (not deleted) log entries of a player; log type 0 means any type.
        /// </summary>
        private static Sql Logs(Guid player, int type)
        {
            // Status 0 marks a deleted entry, so only entries with other statuses are listed.
            Sql q = new Sql().And("GuidPlayer = {0}", player).And("Status <> 0");
            return type == 0 ? q : q.And("LogType = {0}", type);
        }

        /// <summary>
        /// The player search: site and server lists come as quoted SQL literals, the time ranges
        /// bound the creation, visit, assignment and last-buy times.
        /// </summary>
        private static Sql Players(Dictionary<ARule.PlayerQueryArgs, object> args)
        {
            Sql q = new Sql();
            // Each entry adds one AND term, so an empty dictionary lists all players and every key
            // narrows the set.
            foreach (KeyValuePair<ARule.PlayerQueryArgs, object> e in args)
                switch (e.Key)
                {
                    case ARule.PlayerQueryArgs.StartTime: q.And("Createtime >= {0}", e.Value); break;
                    case ARule.PlayerQueryArgs.EndTime: q.And("Createtime <= {0}", e.Value); break;
                    case ARule.PlayerQueryArgs.V_StartTime: q.And("LastTime >= {0}", e.Value); break;
                    case ARule.PlayerQueryArgs.V_EndTime: q.And("LastTime <= {0}", e.Value); break;
                    case ARule.PlayerQueryArgs.AssignStart: q.And("AssignTime >= {0}", e.Value); break;
                    case ARule.PlayerQueryArgs.AssignEnd: q.And("AssignTime <= {0}", e.Value); break;
                    case ARule.PlayerQueryArgs.OrderStartTime:
                    // Both keys bound LastBuyTime from below.
                    case ARule.PlayerQueryArgs.OrderFromTime: q.And("LastBuyTime >= {0}", e.Value); break;
                    case ARule.PlayerQueryArgs.OrderEndTime: q.And("LastBuyTime <= {0}", e.Value); break;
                    case ARule.PlayerQueryArgs.WebSiteMark: q.In("WebSiteMark", Sql.Literals(e.Value)); break;
                    case ARule.PlayerQueryArgs.ServerDivison:
                    // ServerDivison filters the same GameServerCode column as GameServerCode.
                    case ARule.PlayerQueryArgs.GameServerCode: q.In("GameServerCode", Sql.Literals(e.Value)); break;
                    case ARule.PlayerQueryArgs.Coupon: q.And("LastCoupon = {0}", e.Value); break;
                    // Keeps the player linked to that CRM order.
                    case ARule.PlayerQueryArgs.OrderGuid: q.And("Guid IN (SELECT GuidPlayer FROM CRMOrderInfo WHERE Guid = {0})", e.Value); break;
                    // Any other key names its column by the enum member's name; for example, a key
                    // Status gives [Status] = value.
                    default: q.And("[" + e.Key + "] = {0}", e.Value); break;
                }
            return q;
        }

        /// <summary>
        /// Terms from a rule table (Model.ARule keys): StartTime and EndTime bound the time column
        /// (DateTime.MinValue: no bound), the other keys are columns of the prefixed table.
        /// </summary>
        private static Sql Filter(IDictionary where, string prefix, string time)
        {
            Sql q = new Sql();
            foreach (DictionaryEntry e in where)
            {
                string key = e.Key.ToString();
                // Example: StartTime = DateTime.MinValue with Status = 1 gives only the prefixed
                // [Status] = 1 term. A real StartTime would add the prefixed time column >= value.
                // Equals compares the boxed value, so only a DateTime equal to MinValue skips a
                // bound.
                if (key != "StartTime" && key != "EndTime")
                    q.And(prefix + "[" + key + "] = {0}", e.Value);
                else if (!DateTime.MinValue.Equals(e.Value))
                    q.And(prefix + time + (key == "StartTime" ? " >= {0}" : " <= {0}"), e.Value);
            }
            return q;
        }

        /// <summary>
        /// Terms of the CRM order reports: keys orderstart, orderend, orderstatus, and crmguid,
        /// the manager, whose term is given; the prefix names the order table.
        /// </summary>
        internal static Sql Report(IDictionary<string, object> dic, string prefix, string manager)
        {
            Sql q = new Sql();
            object v;
            // A null dictionary yields no terms, so only the caller's own terms decide.
            if (dic == null) return q;
            // Convert.ToDateTime accepts a DateTime or parsable text; other values throw.
            if (dic.TryGetValue("orderstart", out v) && v != null) q.And(prefix + ".CreateTime >= {0}", System.Convert.ToDateTime(v));
            if (dic.TryGetValue("orderend", out v) && v != null) q.And(prefix + ".CreateTime <= {0}", System.Convert.ToDateTime(v));
            // Appending string.Empty skips both null and empty values. Each piece from Sql.Split
            // goes through int.Parse, which throws FormatException on a non-number.
            if (dic.TryGetValue("orderstatus", out v) && v + string.Empty != string.Empty) q.In(prefix + ".Status", Array.ConvertAll(Sql.Split(v), int.Parse));
            // The manager argument is the caller's term with {0}, filled with the parsed Guid.
            // Text that isn't a Guid throws FormatException.
            if (dic.TryGetValue("crmguid", out v) && v + string.Empty != string.Empty) q.And(manager, new Guid(v.ToString()));
            return q;
        }

        public int AddVisitPictureInfo(VisitCheckInfo info)
        {
            // The next Pid is one above the highest; on an empty table IFNULL gives 0 + 1 = 1.
            info.Pid = Convert.ToInt32(Connection.Scalar("SELECT IFNULL(MAX(Pid), 0) + 1 FROM VisitCheckInfo"));
            // A failed insert returns 0, a value no Pid takes, since Pids start at 1.
            if (!Table.Insert(info)) return 0;
            // The picture is stored as PNG bytes by a separate UPDATE, only after the row exists.
            if (info.Picture != null)
            {
                MemoryStream picture = new MemoryStream();
                info.Picture.Save(picture, ImageFormat.Png);
                Connection.Execute("UPDATE VisitCheckInfo SET Picture = @p0 WHERE Pid = @p1", picture.ToArray(), info.Pid);
            }
            return info.Pid;
        }

        public bool AssignPlayer(List<Guid> PlayerGuidList, Guid OperatorGuid, string OperatorName)
        {
            // Stamps the operator and the current time. TackBackPlayer nulls the same three
            // columns.
            Hashtable manager = new Hashtable { { "ManageGuid", OperatorGuid }, { "ManageName", OperatorName }, { "AssignTime", DateTime.Now } };
            // True when at least one listed player was updated.
            return new Sql().In("Guid", PlayerGuidList).Update("PlayerInfo", manager) > 0;
        }

        public bool BatchSetPlayerCheckSuccess(IList<PlayerCheckArgs> arglist)
        {
            bool done = true;
            // && skips the player's status change when the visit update fails, and &= keeps the
            // result false once any entry fails. The loop still runs over all entries, and an
            // empty list returns true. Checked = 1 also sets the visit's Status through
            // UpdateVisitPictureInfo.
            foreach (PlayerCheckArgs args in arglist)
                done &= UpdateVisitPictureInfo(new Hashtable { { "Checked", 1 }, { "CheckerName", args.ManagerName }, { "PassedTime", DateTime.Now } }, args.VisitCheckId)
                    && PlayerInfoUpdate(new Hashtable { { "Status", Model.CRM.PlayerStatus.Formal } }, args.PlayerGuid);
            return done;
        }

        public ManageInfo CRMManageGet(PlayerQueryArgs query)
        {
            // Three alternatives: e-mail, payment e-mail, or the player linked to the CRM order.
            // Given turns empty e-mails into null so they match nothing, leaving the order Guid to
            // decide.
            return Manager("p.Email = {0} OR p.PaypalEmail = {1} OR p.Guid IN (SELECT GuidPlayer FROM CRMOrderInfo WHERE Guid = {2})", Given(query.Email), Given(query.PaypalEmail), query.OrderGuid);
        }

        public DataSet CRMPlayerInfoStat(Dictionary<string, object> args)
        {
            // Report's crmguid term here matches c.GuidManage directly. The result has one row per
            // game server with the order count and the value and price sums.
            return Report(args, "c", "c.GuidManage = {0}").Query("SELECT c.GameServerCode AS gscode, COUNT(*) AS ordercount, SUM(c.SaleTotalValue) AS totalvalue, SUM(c.SaleTotalPrice) AS totalprice FROM CRMOrderInfo c", "GROUP BY c.GameServerCode ORDER BY c.GameServerCode");
        }

        public DataSet CRMSaleGoldAnalyse(DateTime StartTime, DateTime EndTime, string Email, string CouponCode)
        {
            // BETWEEN includes both StartTime and EndTime; e-mail and coupon terms are added only
            // when given.
            Sql q = new Sql().And("s.CreateTime BETWEEN {0} AND {1}", StartTime, EndTime);
            if (!string.IsNullOrEmpty(Email)) q.And("s.Email = {0}", Email);
            if (!string.IsNullOrEmpty(CouponCode)) q.And("s.CouponCode = {0}", CouponCode);
            return q.Query(Orders, "ORDER BY s.CreateTime");
        }

        public DataSet CRMSaleGoldAnalyse(Dictionary<string, object> dic)
        {
            // dic must hold orderguid, or the indexer throws KeyNotFoundException. Players counts
            // the PlayerInfo rows whose e-mail equals that order's e-mail.
            DataTable count = Connection.Query("SELECT COUNT(*) AS Players FROM PlayerInfo p JOIN SaleOrderInfo s ON s.Email = p.Email WHERE s.Guid = @p0", dic["orderguid"]).Tables[0];
            // Typed is given int for the count column before the DataSet is returned.
            return Sql.Typed(count, typeof(int), "Players").DataSet;
        }

        public DataSet CRMSaleOrderQuery(Dictionary<string, object> condition)
        {
            // The extra term drops orders whose e-mail belongs to no player, even when no crmguid
            // limits the manager.
            return Report(condition, "s", OfManager).And("s.Email IN (SELECT Email FROM PlayerInfo)").Query(Orders, "ORDER BY s.CreateTime");
        }

        public DataSet CRMSaleOrderStatQuery(Dictionary<string, object> condition)
        {
            // cttime is the latest LastTime among players with the order's e-mail, or null when
            // there are none.
            DataTable orders = Report(condition, "s", OfManager).And("s.Email IN (SELECT Email FROM PlayerInfo)")
                .Query(OrderColumns + ", (SELECT MAX(LastTime) FROM PlayerInfo WHERE Email = s.Email) AS cttime FROM SaleOrderInfo s", "ORDER BY s.CreateTime").Tables[0];
            return Sql.Typed(orders, typeof(DateTime), "cttime").DataSet;
        }

        public DataSet ColorGet()
        {
            return Connection.Query("SELECT PlayerLevel, TaskColor FROM TaskInfo ORDER BY CreateTime");
        }

        public bool ContactLogAdd(ContactLog log)
        {
            return Table.Insert(log);
        }

        public ContactLog ContactLogGet(Guid guid)
        {
            return Table.Select<ContactLog>(guid);
        }

        public DataSet ContactLogListGet(Hashtable hashtable)
        {
            return Table.List<ContactLog>(hashtable);
        }

        public bool ContactLogUpdate(Hashtable hashtable, Guid Guid)
        {
            return Table.Update<ContactLog>(hashtable, Guid);
        }

        /// <summary>
        /// Report adds the site term only when crmguid is present. Without it, every order within
        /// the other bounds comes back, whatever its site.
        /// </summary>
        public DataSet CrmChangeWebSiteOrderSearch(Dictionary<string, object> dic)
        {
            // orders placed on another site than the one of the manager's player
            return Report(dic, "s", "s.Email IN (SELECT Email FROM PlayerInfo WHERE ManageGuid = {0} AND WebSiteMark <> s.WebSiteMark)").Query(Orders, "ORDER BY s.CreateTime");
        }

        public int CrmOwnerChange(string manageGuid, string playerGuidstring)
        {
            // new Guid throws FormatException on text that isn't a Guid. With no such manager,
            // ManageName is set to null.
            ManageInfo manager = ManageInfoGet(Guid.Empty, new Guid(manageGuid));
            Hashtable owner = new Hashtable { { "ManageGuid", new Guid(manageGuid) }, { "ManageName", manager != null ? manager.ManageName : null } };
            // Returns the number of player rows updated.
            return new Sql().In("Guid", Sql.Literals(playerGuidstring).Select(g => new Guid(g))).Update("PlayerInfo", owner);
        }

        public DataSet CrmSaleOrderAnalysis(Dictionary<string, object> dic)
        {
            // Unlike CRMSaleOrderQuery, this keeps orders whose e-mail has no player.
            return Report(dic, "s", OfManager).Query(Orders, "ORDER BY s.CreateTime");
        }

        public bool DayOfManageAdd(IList<DayOfManageInfo> managelist)
        {
            // All stops at the first failed insert and returns false; rows inserted before it
            // stay. An empty list returns true.
            return managelist.All(Table.Insert);
        }

        public bool DayOfManageDelete(Guid guid)
        {
            return Table.Delete<DayOfManageInfo>(guid);
        }

        public bool DayOfManageUpdate(DayOfManageInfo info)
        {
            return Table.Update(info);
        }

        public bool DeleteVisitPictureInfo(int VisitCheckId)
        {
            return Connection.Execute("DELETE FROM VisitCheckInfo WHERE Pid = @p0", VisitCheckId) > 0;
        }

        public ManageInfo GetCRMOrderManage(string email)
        {
            // The single {0} serves both columns, so either e-mail matches.
            return Manager("p.Email = {0} OR p.PaypalEmail = {0}", email);
        }

        public IList<CRMSaleOrderAnalysisEntity> GetCrmSqleOrderAnalysis(CRMSaleOrderArgs args)
        {
            // The inner joins drop orders whose e-mail has no player and players with no manager
            // row; each remaining order counts toward its player's manager.
            DataTable sums = new Sql().And("s.CreateTime BETWEEN {0} AND {1}", args.StartTime, args.EndTime).And("s.Status = {0}", args.Status)
                .Query("SELECT m.ManageGuid, m.ManageName, COUNT(*) AS OrderCount, SUM(s.SaleTotalValue) AS TotalValue, SUM(s.SaleTotalPrice) AS TotalPrice FROM SaleOrderInfo s JOIN PlayerInfo p ON p.Email = s.Email JOIN ManageInfo m ON m.ManageGuid = p.ManageGuid",
                    "GROUP BY m.ManageGuid, m.ManageName ORDER BY m.ManageName").Tables[0];
            return Table.Rows<CRMSaleOrderAnalysisEntity>(sums);
        }

        public DayOfManageEntity GetDayOfMangeInfo(Guid guid)
        {
            // null when no day off has this Guid.
            DataTable day = new Sql().And("d.Guid = {0}", guid).Query(DaysOff).Tables[0];
            return day.Rows.Count == 0 ? null : Table.Fill(new DayOfManageEntity(), day.Rows[0]);
        }

        public string GetGroupNameByGuid(Guid GroupGuid)
        {
            // as string gives null when no row is found or the value isn't text.
            return Connection.Scalar("SELECT GroupName FROM ManageGroup WHERE Guid = @p0", GroupGuid) as string;
        }

        public List<ManageInfo> GetManageInfoList(Hashtable where)
        {
            return Table.Rows<ManageInfo>(Table.List<ManageInfo>(where).Tables[0]);
        }

        public IList<PlayerInfo> GetNewCrmPlayerInfo(CRMPlayerInsertQuery query)
        {
            // Both ends of the creation range are included.
            DataTable players = new Sql().And("Createtime BETWEEN {0} AND {1}", query.StartTime, query.EndTime).Query("SELECT * FROM PlayerInfo", "ORDER BY Createtime").Tables[0];
            return Table.Rows<PlayerInfo>(players);
        }

        public DataSet GetPlayerbyManageGuid(Guid manageguid)
        {
            return Connection.Query("SELECT * FROM PlayerInfo WHERE ManageGuid = @p0 ORDER BY Createtime", manageguid);
        }
        public DataSet GetPlayerbyManageGuid(Dictionary<ARule.PlayerQueryArgs, object> manageguid)
        {
            return Players(manageguid).Query("SELECT * FROM PlayerInfo", "ORDER BY Createtime");
        }

        public VisitCheckInfo GetVisitPictureInfo(int id)
        {
            DataTable visit = Connection.Query("SELECT * FROM VisitCheckInfo WHERE Pid = @p0", id).Tables[0];
            if (visit.Rows.Count == 0) return null;
            VisitCheckInfo info = Table.Fill(new VisitCheckInfo(), visit.Rows[0]);
            // A null Picture column leaves info.Picture unset; otherwise the stored bytes go
            // through Common.Convert.ReadImage.
            if (!visit.Rows[0].IsNull("Picture")) info.Picture = global::Common.Convert.ReadImage((byte[])visit.Rows[0]["Picture"]);
            return info;
        }

        public DataSet GetWaitAssignPlayers()
        {
            // An unassigned player may hold null or Guid.Empty in ManageGuid, so both match;
            // TackBackPlayer leaves null.
            return Connection.Query("SELECT * FROM PlayerInfo WHERE ManageGuid IS NULL OR ManageGuid = @p0 ORDER BY Createtime", Guid.Empty);
        }

        public DataSet GetWaitCheckPlayers(int status)
        {
            return Connection.Query("SELECT * FROM PlayerInfo WHERE Status = @p0 ORDER BY Createtime", status);
        }

        public DataSet GoldDetailCRMVisit(Dictionary<string, string> dic)
        {
            Sql q = new Sql();
            string value;
            // Each given key adds one term, so an empty dictionary lists every player. OrderGuid
            // must be Guid text, or new Guid throws FormatException.
            if (dic.TryGetValue("PaypalEmail", out value) && !string.IsNullOrEmpty(value)) q.And("PaypalEmail = {0}", value);
            if (dic.TryGetValue("Email", out value) && !string.IsNullOrEmpty(value)) q.And("Email = {0}", value);
            if (dic.TryGetValue("OrderGuid", out value) && !string.IsNullOrEmpty(value)) q.And("Guid IN (SELECT GuidPlayer FROM CRMOrderInfo WHERE Guid = {0})", new Guid(value));
            return q.Query("SELECT * FROM PlayerInfo", "ORDER BY Createtime");
        }

        public DataSet GoldOrderStat(string PaymentEmails, string Websitemark, int PromotionType)
        {
            // Example: "a, ,b " gives [a, b]; pieces are trimmed and blank ones dropped. A null
            // PaymentEmails throws NullReferenceException.
            string[] emails = PaymentEmails.Split(',').Select(e => e.Trim()).Where(e => e != string.Empty).ToArray();
            Sql q = new Sql();
            // Param makes both values parameters of q, the Sql that runs the query, and their
            // texts are spliced into the select list.
            string site = q.Param(Websitemark), promotion = q.Param(PromotionType);
            // Rows come from the Paid join, one per payment. SUM over a comparison counts the rows
            // where it is true; for example, PromotionCount counts payments for orders of that
            // promotion type.
            DataTable stat = q.In("pp.PriceEmail", emails).Query("SELECT pp.PriceEmail, COUNT(*) AS BuyCount, MIN(s.CreateTime) AS FirstTime, MAX(pp.PriceTime) AS LastTime, SUM(s.PromotionType = " + promotion
                + ") AS PromotionCount, SUM(s.WebSiteMark = " + site + ") AS SiteBuyCount, SUM(s.SaleTotalValue) AS TotalValue, MAX(s.CreateTime) AS LastCreateTime" + Paid, "GROUP BY pp.PriceEmail").Tables[0];
            // A second list: every payment from those e-mails for orders on the given site, with
            // the order's CreateTime as PrevTime.
            DataTable prev = new Sql().And("s.WebSiteMark = {0}", Websitemark).In("pp.PriceEmail", emails).Query("SELECT pp.PriceEmail, s.CreateTime AS PrevTime" + Paid).Tables[0];
            Sql.Typed(Sql.Typed(stat, typeof(int), "BuyCount", "PromotionCount", "SiteBuyCount"), typeof(DateTime), "FirstTime", "LastTime", "LastCreateTime");
            // A DataTable belongs to at most one DataSet, so prev must leave its own before Add.
            // Named Table1, it becomes the second table of stat's DataSet, after the per-e-mail
            // stats.
            prev.DataSet.Tables.Remove(prev);
            prev.TableName = "Table1";
            stat.DataSet.Tables.Add(prev);
            return Sql.Typed(stat, typeof(decimal), "TotalValue").DataSet;
        }

        public DataSet GoldOrderStat(string webSites, DateTime StartTime, DateTime EndTime, int ExtendFlags)
        {
            Sql q = new Sql();
            // The range is built as text once and used inside two sums, so it does not filter rows
            // itself.
            string inner = "s.CreateTime BETWEEN " + q.Param(StartTime) + " AND " + q.Param(EndTime);
            q.In("s.WebSiteMark", Sql.Literals(webSites));
            // Every bit of ExtendFlags must be set: 6 matches flags 6, 7 or 14 but not 2. Zero
            // adds no term.
            if (ExtendFlags != 0) q.And("(s.ExtendFlags & {0}) = {0}", ExtendFlags);
            // InnerCount counts an e-mail and site's orders in the range, and OutCount the rest.
            // HAVING keeps pairs with at least one order in range, yet BuyCount, TotalValue and
            // the times cover all their orders. Days truncates the day difference since the last
            // order, so 2.9 days gives 2.
            DataTable stat = q.Query("SELECT s.Email, s.WebSiteMark, SUM(" + inner + ") AS InnerCount, SUM(NOT " + inner + ") AS OutCount, CAST(julianday('now', 'localtime') - julianday(MAX(s.CreateTime)) AS INT) AS Days,"
                + " COUNT(*) AS BuyCount, MAX(s.CreateTime) AS LastTime, SUM(s.SaleTotalValue) AS TotalValue, MIN(s.CreateTime) AS FirstTime FROM SaleOrderInfo s", "GROUP BY s.Email, s.WebSiteMark HAVING InnerCount > 0").Tables[0];
            return Sql.Typed(Sql.Typed(Sql.Typed(stat, typeof(int), "BuyCount"), typeof(DateTime), "LastTime", "FirstTime"), typeof(decimal), "TotalValue").DataSet;
        }

        public bool ManageInfoAdd(ManageInfo info)
        {
            return Table.Insert(info);
        }

        public bool ManageInfoDelete(Guid guid)
        {
            return Table.Delete<ManageInfo>(guid);
        }

        public ManageInfo ManageInfoGet(Guid Empty, Guid manageguid)
        {
            Sql q = new Sql();
            // A Guid.Empty argument adds no term. With both empty, the first row the query yields
            // is returned.
            if (Empty != Guid.Empty) q.And("Guid = {0}", Empty);
            if (manageguid != Guid.Empty) q.And("ManageGuid = {0}", manageguid);
            DataTable manager = q.Query("SELECT * FROM ManageInfo", "LIMIT 1").Tables[0];
            return manager.Rows.Count == 0 ? null : Table.Fill(new ManageInfo(), manager.Rows[0]);
        }

        public DataSet ManageInfoList()
        {
            return Connection.Query("SELECT * FROM ManageInfo ORDER BY CreateTime");
        }

        public bool ManageInfoUpdate(Hashtable ht, Guid Guid)
        {
            return Table.Update<ManageInfo>(ht, Guid);
        }

        public int PlayerAdd(IList<PlayerInfo> playlist, ref IList<PlayerInfo> replicalist)
        {
            // a player whose e-mail or payment e-mail is already stored is handed back, not added
            int added = 0;
            // Each player is checked against the table as it stands, so a later player in the list
            // with the same e-mail finds the earlier one's inserted row and goes to replicalist.
            foreach (PlayerInfo player in playlist)
            {
                // Given makes empty e-mails null, so a player with both e-mails empty counts 0 and
                // is inserted. replicalist must not be null. A failed insert is neither counted
                // nor handed back.
                if (Convert.ToInt64(Connection.Scalar("SELECT COUNT(*) FROM PlayerInfo WHERE Email = @p0 OR PaypalEmail = @p1", Given(player.Email), Given(player.PaypalEmail))) > 0)
                    replicalist.Add(player);
                else if (Table.Insert(player))
                    added++;
            }
            return added;
        }

        public bool PlayerAdd(PlayerInfo player)
        {
            return Table.Insert(player);
        }

        public int PlayerBatchAdd(IList<PlayerInfo> playlist, ref IList<PlayerInfo> replicalist)
        {
            return PlayerAdd(playlist, ref replicalist);
        }

        public DataSet PlayerCheckTimeGet(List<Guid> guidlist)
        {
            // Only checked visits count, and each player gets their latest PassedTime; players
            // with no checked visit are absent.
            DataTable checks = new Sql().And("Checked = 1").In("PlayerGuid", guidlist).Query("SELECT PlayerGuid, MAX(PassedTime) AS CheckTime FROM VisitCheckInfo", "GROUP BY PlayerGuid").Tables[0];
            return Sql.Typed(checks, typeof(DateTime), "CheckTime").DataSet;
        }
        public DataSet PlayerCheckTimeGet(Guid guidlist)
        {
            return PlayerCheckTimeGet(new List<Guid> { guidlist });
        }

        public DataTable PlayerCountAnalyse()
        {
            DataTable counts = Connection.Query("SELECT ManageName, PlayerLevel, COUNT(*) AS PlayerCount FROM PlayerInfo GROUP BY ManageName, PlayerLevel ORDER BY ManageName, PlayerLevel").Tables[0];
            return Sql.Typed(counts, typeof(int), "PlayerCount");
        }

        public bool PlayerDelete(Guid listguid)
        {
            return Table.Delete<PlayerInfo>(listguid);
        }
        public bool PlayerDelete(List<Guid> listguid)
        {
            // True when at least one row was deleted.
            return new Sql().List("Guid IN ({0})", listguid).Execute("DELETE FROM PlayerInfo") > 0;
        }

        public bool PlayerInfoAdd(PlayerInfo player)
        {
            return Table.Insert(player);
        }

        public bool PlayerInfoDelete(Guid listguid)
        {
            return Table.Delete<PlayerInfo>(listguid);
        }
        public bool PlayerInfoDelete(List<Guid> listguid)
        {
            return PlayerDelete(listguid);
        }

        public PlayerInfo PlayerInfoGet(Guid GuidPlayer)
        {
            return Table.Select<PlayerInfo>(GuidPlayer);
        }

        public bool PlayerInfoUpdate(Hashtable dic, Guid PlayerGuid)
        {
            // Keys pass through Sql.Columns with PlayerColumns before the update.
            return Table.Update<PlayerInfo>(Sql.Columns(dic, PlayerColumns), PlayerGuid);
        }

        public bool PlayerLogAdd(Model.PlayerLog log)
        {
            return Table.Insert(log);
        }

        public DataSet PlayerLogListGet(Guid PlayerGuid, int PlayerType)
        {
            return Logs(PlayerGuid, PlayerType).Query("SELECT * FROM PlayerLog", "ORDER BY CreateTime");
        }

        public DataSet PlayerLogListGet(Guid PlayerGuid, int PlayerType, DateTime StartTime, DateTime EndTime)
        {
            return Logs(PlayerGuid, PlayerType).And("CreateTime BETWEEN {0} AND {1}", StartTime, EndTime).Query("SELECT * FROM PlayerLog", "ORDER BY CreateTime");
        }

        public bool PlayerLogUpdate(Hashtable ht, Guid Guid)
        {
            return Table.Update<Model.PlayerLog>(ht, Guid);
        }

        public DataSet PlayerRevertAnalyse(PlayerSynthesizeQuery query)
        {
            // players of each manager, and those of them who bought again in the period
            Sql q = new Sql();
            // EXISTS gives 1 or 0 per player, so its SUM counts players with at least one order in
            // the period, however many orders they placed.
            string bought = "EXISTS (SELECT 1 FROM SaleOrderInfo s WHERE s.Email = p.Email AND s.CreateTime BETWEEN " + q.Param(query.StartTime) + " AND " + q.Param(query.EndTime) + ")";
            // Players without a manager name form one group whose ManageName is null.
            DataTable counts = q.Query("SELECT p.ManageName, COUNT(*) AS PlayerCount, SUM(" + bought + ") AS RevertCount FROM PlayerInfo p", "GROUP BY p.ManageName ORDER BY p.ManageName").Tables[0];
            return Sql.Typed(counts, typeof(int), "PlayerCount", "RevertCount").DataSet;
        }

        /// <summary>
        /// Any type other than 1 bounds AssignTime. An order needs to fall in the order period and
        /// belong to a player of that manager inside the player period.
        /// </summary>
        public DataSet SaleDataAnalysisByCrm(DateTime start, DateTime end, DateTime playerstart, DateTime playerend, int type, Guid manageguid)
        {
            // type 1: players created in the player period; type 2: players assigned in it
            return new Sql().And("s.CreateTime BETWEEN {0} AND {1}", start, end)
                .And("s.Email IN (SELECT Email FROM PlayerInfo WHERE ManageGuid = {0} AND " + (type == 1 ? "Createtime" : "AssignTime") + " BETWEEN {1} AND {2})", manageguid, playerstart, playerend)
                .Query(Orders, "ORDER BY s.CreateTime");
        }

        public DataSet SaleGoldAnalyse(DateTime StartTime, DateTime EndTime, Guid ManageGuid, int Status)
        {
            // Same terms as SaleGoldStatistics, but without a coupon.
            return ManagerOrders(StartTime, EndTime, ManageGuid, null).And("s.Status = {0}", Status).Query(Orders, "ORDER BY s.CreateTime");
        }

        public DataSet SaleGoldAnalyse(DateTime StartTime, DateTime EndTime, Guid ManageGuid, string StatusCollection, string CouponCode)
        {
            Sql q = ManagerOrders(StartTime, EndTime, ManageGuid, CouponCode);
            // Each status piece goes through int.Parse; an empty collection means any status.
            if (!string.IsNullOrEmpty(StatusCollection)) q.In("s.Status", Array.ConvertAll(Sql.Split(StatusCollection), int.Parse));
            return q.Query(Orders, "ORDER BY s.CreateTime");
        }

        public DataSet SaleGoldStatistics(DateTime StartTime, DateTime EndTime, Guid ManageGuid, int Status, string CouponCode)
        {
            return ManagerOrders(StartTime, EndTime, ManageGuid, CouponCode).And("s.Status = {0}", Status).Query(Orders, "ORDER BY s.CreateTime");
        }

        public DataSet SaleNOCrmOrderSearch(GoldSaleOrderQuery query)
        {
            // sale orders that have not been taken into the CRM
            Sql q = new Sql().And("s.Guid NOT IN (SELECT Guid FROM CRMOrderInfo)");
            // DateTime.MinValue leaves a bound open.
            if (query.StartTime != DateTime.MinValue) q.And("s.CreateTime >= {0}", query.StartTime);
            if (query.EndTime != DateTime.MinValue) q.And("s.CreateTime <= {0}", query.EndTime);
            if (query.WebSties != null && query.WebSties.Length > 0) q.In("s.WebSiteMark", query.WebSties);
            // PageIndex counts from 1, and Sql.Limit receives it minus one.
            return q.Query(Orders, "ORDER BY s.CreateTime" + Sql.Limit(query.PageSize, query.PageIndex - 1));
        }

        public DataTable SearchDayOfManage(DayOfManageQuery query)
        {
            // Overlap test with the placeholders swapped so {1} is the query end: a day off
            // matches when it starts before the range ends and ends after it starts. For the range
            // 10 to 20, a day off from 18 to 25 matches; one ending exactly at 10 does not.
            return new Sql().And("d.StartTime < {1} AND d.EndTime > {0}", query.StartTime, query.EndTime).Query(DaysOff, "ORDER BY d.StartTime").Tables[0];
        }

        /// <summary>
        /// Each OrderStatus piece goes through int.Parse, and PageIndex counts from 1.
        /// </summary>
        public DataSet SearchGoldOrderPlayer(bool IsCrm, string Start, string End, string GameCode, string WebSiteMark, string[] OrderStatus, int PageIndex, int PageSize)
        {
            // one row a buyer, from the buyer's latest order; IsCrm chooses buyers who are CRM players or those who are not
            Sql q = new Sql().In("s.Status", Array.ConvertAll(Sql.Split(OrderStatus), int.Parse)).And((IsCrm ? string.Empty : "NOT ") + "EXISTS (SELECT 1 FROM PlayerInfo p WHERE p.Email = s.Email)");
            // DateTime.Parse reads the text by the current culture and throws on text it cannot
            // read.
            if (!string.IsNullOrEmpty(Start)) q.And("s.CreateTime >= {0}", DateTime.Parse(Start));
            if (!string.IsNullOrEmpty(End)) q.And("s.CreateTime <= {0}", DateTime.Parse(End));
            // GameCode is a prefix: AB matches AB1 and AB2.
            if (!string.IsNullOrEmpty(GameCode)) q.And("s.GameServerCode LIKE {0}", GameCode + "%");
            if (!string.IsNullOrEmpty(WebSiteMark)) q.And("s.WebSiteMark = {0}", WebSiteMark);
            DataTable buyers = q.Query("SELECT s.CharacterName, s.Email, s.Fullname, s.GameServerCode, s.WebSiteMark, s.PhoneOne, s.PhoneTwo, MAX(s.CreateTime) AS CreateTime,"
                + " (SELECT PriceEmail FROM PaymentPaypal WHERE GuidOrder = s.Guid LIMIT 1) AS PriceEmail FROM SaleOrderInfo s", "GROUP BY s.Email ORDER BY CreateTime DESC" + Sql.Limit(PageSize, PageIndex - 1)).Tables[0];
            return Sql.Typed(buyers, typeof(DateTime), "CreateTime").DataSet;
        }

        public DataSet SearchPlayer(Dictionary<ARule.PlayerQueryArgs, object> args, int pageIndex, int pageSize)
        {
            // pageIndex counts from 1.
            return Players(args).Query("SELECT * FROM PlayerInfo", "ORDER BY Createtime" + Sql.Limit(pageSize, pageIndex - 1));
        }

        public DataSet SearchPlayerByOrderGuid(Guid orderguid)
        {
            // @p0 serves both alternatives: the player linked to the CRM order, or any player
            // whose e-mail placed that sale order.
            return Connection.Query("SELECT * FROM PlayerInfo WHERE Guid IN (SELECT GuidPlayer FROM CRMOrderInfo WHERE Guid = @p0) OR Email IN (SELECT Email FROM SaleOrderInfo WHERE Guid = @p0)", orderguid);
        }

        public DataTable SearchPlayerConvertList(Hashtable hashtable)
        {
            // Keys name VisitCheckInfo columns through the v. prefix, and StartTime and EndTime
            // bound v.CreateTime. Player columns whose names clash with visit columns get a Player
            // prefix.
            return Filter(hashtable, "v.", "CreateTime").Query("SELECT v.*, p.CharacterName, p.ContactCount, p.Email, p.FounderName, p.FullName, p.GameServerCode, p.LastTime, p.OnlineInfo, p.PaypalEmail, p.Phone,"
                + " p.Createtime AS PlayerCreatetime, p.PlayerLevel, p.ManageGuid AS PlayerManageGuid, p.ManageName AS PlayerManageName, p.Status AS PlayerStatus, p.PlayerType, p.WebSiteMark"
                + " FROM VisitCheckInfo v JOIN PlayerInfo p ON p.Guid = v.PlayerGuid", "ORDER BY v.CreateTime").Tables[0];
        }

        public DataSet SearchPlayerOrderHistory(string paypalemail)
        {
            // Orders paid from that payer e-mail, found through PaymentPaypal.
            return new Sql().And("s.Guid IN (SELECT GuidOrder FROM PaymentPaypal WHERE PriceEmail = {0})", paypalemail).Query(Orders, "ORDER BY s.CreateTime");
        }

        public DataSet SelectOrderPayInfo(SaleOrderInfo info)
        {
            return Connection.Query("SELECT * FROM PaymentPaypal WHERE GuidOrder = @p0 ORDER BY PriceTime", info.Guid);
        }

        public bool TackBackPlayer(IList<Guid> playerguidlist)
        {
            // The players become unassigned, so GetWaitAssignPlayers finds them again; true when
            // any row changed.
            return new Sql().In("Guid", playerguidlist).Update("PlayerInfo", new Hashtable { { "ManageGuid", null }, { "ManageName", null }, { "AssignTime", null } }) > 0;
        }

        public bool TaskInfoAdd(TaskInfo info)
        {
            return Table.Insert(info);
        }

        public bool TaskInfoDelete(Guid guid)
        {
            return Table.Delete<TaskInfo>(guid);
        }

        public TaskInfo TaskInfoGet(Guid guid)
        {
            return Table.Select<TaskInfo>(guid);
        }

        public DataSet TaskInfoListGet(Hashtable htTable)
        {
            // With an empty prefix, keys are TaskInfo columns and time bounds apply to CreateTime.
            return Filter(htTable, string.Empty, "CreateTime").Query("SELECT * FROM TaskInfo", "ORDER BY CreateTime");
        }

        public bool TaskInfoUpdate(Hashtable hTable, Guid guid)
        {
            return Table.Update<TaskInfo>(hTable, guid);
        }

        public DataSet TodayPlayerGet(Guid manageguid)
        {
            // A half-open day in local time, from today's midnight up to but not including
            // tomorrow's.
            return Connection.Query("SELECT * FROM PlayerInfo WHERE ManageGuid = @p0 AND Createtime >= @p1 AND Createtime < @p2 ORDER BY Createtime", manageguid, DateTime.Today, DateTime.Today.AddDays(1));
        }

        public bool UpdatePlayerInfo(Hashtable ht, Guid ManageGuid)
        {
            // Changes every player of the manager at once; a new ManageGuid in ht moves the whole
            // set. Keys go through Sql.Columns as in PlayerInfoUpdate.
            return new Sql().And("ManageGuid = {0}", ManageGuid).Update("PlayerInfo", Sql.Columns(ht, PlayerColumns)) > 0;
        }

        /// <summary>
        /// A checked record takes the Checked value as its Status too, so a manager change is no
        /// longer pending (Status -1).
        /// </summary>
        public bool UpdateVisitPictureInfo(Hashtable ht, int VisitCheckId)
        {
            Hashtable columns = Sql.Columns(ht, VisitColumns);
            // Status is set from the mapped columns, so it takes exactly the Checked value
            // written. A true result means a row changed.
            if (columns.ContainsKey("Checked")) columns["Status"] = columns["Checked"];
            return new Sql().And("Pid = {0}", VisitCheckId).Update("VisitCheckInfo", columns) > 0;
        }

        public Dictionary<string, object> UserGuidGetByEmail(string Email, string PriceEmail, ref Guid guidPlayer)
        {
            // The player found by e-mail or payer e-mail: its Guid comes back by reference, its
            // manager (Guid, Name) and site in the dictionary, which is empty for no player.
            Dictionary<string, object> result = new Dictionary<string, object>();
            // Nulls become '' first, and the <> '' checks keep an empty e-mail from matching. With
            // Email null and PriceEmail given, the search uses the payer e-mail alone.
            DataTable table = Connection.Query("SELECT Guid, ManageGuid, ManageName, WebSiteMark FROM PlayerInfo WHERE (Email = @p0 AND @p0 <> '') OR (PaypalEmail = @p1 AND @p1 <> '') LIMIT 1",
                Email ?? string.Empty, PriceEmail ?? string.Empty).Tables[0];
            if (table.Rows.Count == 0) return result;
            DataRow row = table.Rows[0];
            guidPlayer = (Guid)row["Guid"];
            // A null manager becomes Guid.Empty, and concatenating string.Empty turns a null name
            // or site into an empty string.
            result.Add("Guid", row.IsNull("ManageGuid") ? Guid.Empty : (Guid)row["ManageGuid"]);
            result.Add("Name", row["ManageName"] + string.Empty);
            result.Add("WebSiteMark", row["WebSiteMark"] + string.Empty);
            return result;
        }
    }
}
