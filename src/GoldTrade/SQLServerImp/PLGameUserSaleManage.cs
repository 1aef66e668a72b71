using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class PLGameUserSaleManage
    {
        public static readonly PLGameUserSaleManage Value = new PLGameUserSaleManage();

        public PLOrderPromotion GetOrderCouponInfo(Guid _orderguid)
        {
            DataTable table = Connection.Query("SELECT * FROM PLOrderPromotion WHERE GuidOrder = @p0", _orderguid).Tables[0];
            return table.Rows.Count == 0 ? null : Table.Fill(new PLOrderPromotion(), table.Rows[0]);
        }

        /// <summary>
        /// How many client orders of the order are in one of the given statuses.
        /// </summary>
        public int GetPLOrderClientStatusCount(Guid OrderGuid, int[] numbers)
        {
            return Convert.ToInt32(new Sql().And("GuidOrder = {0}", OrderGuid).In("Status", numbers).Query("SELECT COUNT(*) FROM PLOrderClient").Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// The orders of the query, each with its client orders (one row per client order, or one
        /// row with empty client columns when it has none).
        /// </summary>
        public DataSet GetPlOrderAndClientList(PLOrderQuery args, SysUser operateuser)
        {
            return OrderWhere(args, operateuser).Query("SELECT o.*, c.Guid AS ClientOrderGuid, c.ClientUserName, c.Status AS ClientOrderStatus, c.ClientPrice, c.OtherPrice, c.PaymentPrice"
                + " FROM PLOrderInfo o LEFT JOIN PLOrderClient c ON c.GuidOrder = o.Guid", "ORDER BY o.CreateTime DESC" + Sql.Limit(args.PageSize, args.PageIndex - 1));
        }

        public DataSet GetViewPLClientOrderInfo(Hashtable ht)
        {
            return Table.List<ViewPLClientOrderInfo>(ht);
        }

        public bool InsertPLOrderClient(PLOrderClient orderclient)
        {
            return Table.Insert(orderclient);
        }

        /// <summary>
        /// Stores the order (as PLOrderInfo, whatever class it comes in) and its products, which are
        /// tied to it by GuidOrder.
        /// </summary>
        public bool InsertPLOrderInfo(PLOrderInfo info, IList<PLOrderProduct> Product)
        {
            PLOrderInfo row = new PLOrderInfo();
            Table.Copy(info, row);
            if (!Table.Insert(row)) return false;
            if (Product != null)
                foreach (PLOrderProduct product in Product)
                {
                    product.GuidOrder = info.Guid;
                    if (product.Guid == Guid.Empty) product.Guid = Guid.NewGuid();
                    if (product.CreateTime == DateTime.MinValue) product.CreateTime = info.CreateTime;
                    if (!Table.Insert(product)) return false;
                }
            return true;
        }

        public bool InsertPLOrderInfo(PLOrderInfo info, IList<PLOrderProduct> Product, PLOrderPromotion Promotion)
        {
            return InsertPLOrderInfo(info, Product) && (Promotion == null
                || Connection.Execute("INSERT INTO PLOrderPromotion (GuidOrder, CouponGuid, CouponType) VALUES (@p0, @p1, @p2)", info.Guid, Promotion.CouponGuid, Promotion.CouponType) > 0);
        }

        /// <summary>
        /// The client orders matching ht (keys are columns of ViewPLClientOrderInfo; "StartTime" and
        /// "EndTime" bound AssignTime) summed per studio: count and client, other and paid prices.
        /// </summary>
        public DataSet PLOrderAccounting(Hashtable ht)
        {
            return ViewWhere(ht, "AssignTime").Query("SELECT GuidClient, ClientUserName, COUNT(*) AS OrderCount, SUM(ClientPrice) AS ClientPrice, SUM(OtherPrice) AS OtherPrice,"
                + " SUM(PaymentPrice) AS PaymentPrice FROM ViewPLClientOrderInfo", "GROUP BY GuidClient, ClientUserName");
        }

        /// <summary>
        /// Settles the successful, still unpaid client orders matching ht (keys are columns of
        /// ViewPLClientOrderInfo; "StartTime" and "EndTime" bound ClientEndTime): each is paid its
        /// ClientPrice. True when some order was settled.
        /// </summary>
        public bool PLOrderBalance(Hashtable ht)
        {
            List<object> args = new List<object>();
            string where = ViewWhere(ht, "ClientEndTime", args).And("ClientOrderStatus = " + (int)Named.PLClientOrderStatus.Success + " AND IFNULL(PaymentPrice, 0) = 0").Where;
            return Connection.Execute("UPDATE PLOrderClient SET PaymentPrice = ClientPrice WHERE Guid IN (SELECT ClientOrderGuid FROM ViewPLClientOrderInfo" + where + ")", args.ToArray()) > 0;
        }

        /// <summary>
        /// Pays (Pay1, Pay2: PaymentPrice = ClientPrice) or takes back the payment (Cancel1,
        /// Cancel2: PaymentPrice = 0) of each order's successful client orders.
        /// </summary>
        public bool PLOrderPayMentSet(IList<PLOrderPaymentHandleArgs> args)
        {
            foreach (PLOrderPaymentHandleArgs arg in args)
            {
                bool pay = arg.Flag == (int)Named.PLOrderPaymentHandle.Pay1 || arg.Flag == (int)Named.PLOrderPaymentHandle.Pay2;
                if (Connection.Execute("UPDATE PLOrderClient SET PaymentPrice = " + (pay ? "ClientPrice" : "0") + " WHERE GuidOrder = @p0 AND Status = @p1",
                    arg.OrderGuid, Named.PLClientOrderStatus.Success) == 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The orders with the query's e-mail and/or order code, with their products and payment.
        /// </summary>
        public IList<PLOrder> PLOrderSearch(PLOrderQuery query)
        {
            IList<PLOrder> list = new List<PLOrder>();
            foreach (PLOrderInfo info in Table.Rows<PLOrderInfo>(OrderWhere(query, null).Query("SELECT * FROM PLOrderInfo o", "ORDER BY o.CreateTime DESC").Tables[0]))
            {
                Hashtable where = new Hashtable();
                where["GuidOrder"] = info.Guid;
                List<PaymentPaypal> payments = Table.Rows<PaymentPaypal>(Table.List<PaymentPaypal>(where).Tables[0]);
                list.Add(new PLOrder(info, Table.Rows<PLOrderProduct>(Table.List<PLOrderProduct>(where).Tables[0]), payments.Count == 0 ? null : payments[0]));
            }
            return list;
        }

        /// <summary>
        /// Writes ht to the order and the listed client orders' paid and other prices.
        /// </summary>
        public bool PLPrderCompleteSet(Hashtable ht, Guid OrderGuid, IList<PLOrderClient> list)
        {
            if (!Table.Update<PLOrderInfo>(ht, OrderGuid)) return false;
            foreach (PLOrderClient client in list)
            {
                Hashtable prices = new Hashtable();
                prices[ARule.PLOrderClient.PaymentPrice] = client.PaymentPrice;
                prices[ARule.PLOrderClient.OtherPrice] = client.OtherPrice;
                if (!Table.Update<PLOrderClient>(prices, client.Guid)) return false;
            }
            return true;
        }

        /// <summary>
        /// One page of the orders of the query that the user may see, newest first; PageSum is the
        /// number of pages.
        /// </summary>
        public DataSet SearchPLOrderInfoList(PLOrderQuery query, SysUser user, out int PageSum)
        {
            int count;
            DataSet set = OrderWhere(query, user).Page("SELECT *", "FROM PLOrderInfo o", "o.CreateTime DESC", query.PageSize, query.PageIndex - 1, out count);
            PageSum = query.PageSize > 0 ? Sql.Pages(count, query.PageSize) : 1;
            return set;
        }

        public PLOrderClient SelectPLOrderClient(Guid ClientOrderGuid)
        {
            return Table.Select<PLOrderClient>(ClientOrderGuid);
        }

        /// <summary>
        /// One page (PageSize 0: all) of the client orders whose columns equal the parameters;
        /// recordcount is the number of all of them.
        /// </summary>
        public DataSet SelectPLOrderClientList(Hashtable parameters, int PageIndex, int PageSize, out int recordcount)
        {
            DataSet set = Table.List<PLOrderClient>(parameters);
            DataTable table = set.Tables[0];
            recordcount = table.Rows.Count;
            if (PageSize > 0)
            {
                int first = Math.Max(PageIndex - 1, 0) * PageSize;
                for (int i = table.Rows.Count - 1; i >= 0; i--)
                    if (i < first || i >= first + PageSize) table.Rows.RemoveAt(i);
            }
            return set;
        }

        public PLOrderInfo SelectPLOrderInfo(Guid orderguid)
        {
            return Table.Select<PLOrderInfo>(orderguid);
        }

        public DataSet SelectPLOrderInfoList(Hashtable ht)
        {
            return Table.List<PLOrderInfo>(ht);
        }

        public DataSet SelectPLOrderProductList(Hashtable ht)
        {
            return Table.List<PLOrderProduct>(ht);
        }

        /// <summary>
        /// Client orders that their studio completed more than "timearea" hours ago and staff have
        /// not yet confirmed, on the "websitemark" sites (all when the list is empty).
        /// </summary>
        public DataSet SelectPLShouldCompleteClientOrderList(Dictionary<string, object> oparameters)
        {
            IList<string> sites = oparameters["websitemark"] as IList<string>;
            return new Sql().And("ClientOrderStatus = {0} AND ClientEndTime <= {1}", Named.PLClientOrderStatus.Completed, DateTime.UtcNow.AddHours(8).AddHours(-Convert.ToInt32(oparameters["timearea"])))
                .In("WebSiteMark", sites != null && sites.Count > 0 ? sites : null).Query("SELECT * FROM ViewPLClientOrderInfo", "ORDER BY ClientEndTime");
        }

        public ViewPLClientOrderInfo SelectViewPLClientOrderInfo(Guid ClientOrderGuid)
        {
            DataTable table = Connection.Query("SELECT * FROM ViewPLClientOrderInfo WHERE ClientOrderGuid = @p0", ClientOrderGuid).Tables[0];
            return table.Rows.Count == 0 ? null : Table.Fill(new ViewPLClientOrderInfo(), table.Rows[0]);
        }

        /// <summary>
        /// Sets each pay user's price for the game, adding the rows that are not there yet.
        /// </summary>
        public bool SetWorkRoomPriceInfo(List<B2BPriceSet> mList)
        {
            return new SaleB2BManage().UpdateB2BPriceInfo(mList);
        }

        public bool UpdatePLOrderClient(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLOrderClient>(ht, Guid);
        }

        public bool UpdatePLOrderInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLOrderInfo>(ht, Guid);
        }

        public bool UpdatePLOrderProduct(Hashtable ht, Guid guid)
        {
            return Table.Update<PLOrderProduct>(ht, guid);
        }

        /// <summary>
        /// The client orders handed to studios and not yet done: assigned, working, with a problem
        /// or completed by the studio.
        /// </summary>
        public DataTable ViewPLSendOrderInfoGet()
        {
            return new Sql().In("ClientOrderStatus", new[] { Named.PLClientOrderStatus.Assign, Named.PLClientOrderStatus.Working, Named.PLClientOrderStatus.Problem,
                Named.PLClientOrderStatus.Completed }).Query("SELECT * FROM ViewPLClientOrderInfo", "ORDER BY AssignTime").Tables[0];
        }

        public DataSet getPLWorkRoomPrice(Hashtable ht)
        {
            return Table.List<B2BPriceSet>(ht);
        }

        /// <summary>
        /// The terms over PLOrderInfo o for the query's e-mail, order code, status, games and
        /// studio (Client), and the user's sites and games where the user has lists.
        /// </summary>
        internal static Sql OrderWhere(PLOrderQuery query, SysUser user)
        {
            Sql sql = new Sql().AndIf("o.Email = {0}", query.Email).AndIf("o.Code = {0}", query.OrderCode).AndIf("o.Status = {0}", query.Status)
                .In("o.GameServerCode", query.GameSeverCode).AndIf("o.Guid IN (SELECT GuidOrder FROM PLOrderClient WHERE GuidClient = {0})", query.Client);
            if (user != null && user.WebSiteMarkList != null && user.WebSiteMarkList.Count > 0) sql.In("o.WebSiteMark", user.WebSiteMarkList);
            if (user != null && user.GameAndServerList != null && user.GameAndServerList.Count > 0) sql.In("o.GameServerCode", user.GameAndServerList);
            return sql;
        }

        private static Sql ViewWhere(Hashtable ht, string timecolumn, List<object> args = null)
        {
            Sql sql = args == null ? new Sql() : new Sql(args);
            foreach (DictionaryEntry e in ht)
            {
                string key = e.Key.ToString();
                sql.And((key == "StartTime" || key == "EndTime" ? timecolumn : "[" + key + "]") + (key == "StartTime" ? " >= {0}" : key == "EndTime" ? " <= {0}" : " = {0}"), e.Value);
            }
            return sql;
        }
    }
}
