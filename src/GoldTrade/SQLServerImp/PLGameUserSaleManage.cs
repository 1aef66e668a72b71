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
            List<object> args = new List<object> { OrderGuid };
            return Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) FROM PLOrderClient WHERE GuidOrder = @p0 AND " + Table.In("Status", numbers, args), args.ToArray()));
        }

        /// <summary>
        /// The orders of the query, each with its client orders (one row per client order, or one
        /// row with empty client columns when it has none).
        /// </summary>
        public DataSet GetPlOrderAndClientList(PLOrderQuery args, SysUser operateuser)
        {
            List<object> values = new List<object>();
            string sql = "SELECT o.*, c.Guid AS ClientOrderGuid, c.ClientUserName, c.Status AS ClientOrderStatus, c.ClientPrice, c.OtherPrice, c.PaymentPrice"
                + " FROM PLOrderInfo o LEFT JOIN PLOrderClient c ON c.GuidOrder = o.Guid" + OrderWhere(args, operateuser, values) + " ORDER BY o.CreateTime DESC";
            return Connection.Query(sql + Page(args.PageIndex, args.PageSize), values.ToArray());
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
            List<object> args = new List<object>();
            return Connection.Query("SELECT GuidClient, ClientUserName, COUNT(*) AS OrderCount, SUM(ClientPrice) AS ClientPrice, SUM(OtherPrice) AS OtherPrice,"
                + " SUM(PaymentPrice) AS PaymentPrice FROM ViewPLClientOrderInfo" + ViewWhere(ht, "AssignTime", args) + " GROUP BY GuidClient, ClientUserName", args.ToArray());
        }

        /// <summary>
        /// Settles the successful, still unpaid client orders matching ht (keys are columns of
        /// ViewPLClientOrderInfo; "StartTime" and "EndTime" bound ClientEndTime): each is paid its
        /// ClientPrice. True when some order was settled.
        /// </summary>
        public bool PLOrderBalance(Hashtable ht)
        {
            List<object> args = new List<object>();
            string where = ViewWhere(ht, "ClientEndTime", args);
            where += (where.Length == 0 ? " WHERE " : " AND ") + "ClientOrderStatus = " + (int)Named.PLClientOrderStatus.Success + " AND IFNULL(PaymentPrice, 0) = 0";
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
            List<object> args = new List<object>();
            IList<PLOrder> list = new List<PLOrder>();
            foreach (PLOrderInfo info in Table.Rows<PLOrderInfo>(Connection.Query("SELECT * FROM PLOrderInfo o" + OrderWhere(query, null, args) + " ORDER BY o.CreateTime DESC", args.ToArray()).Tables[0]))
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
            List<object> args = new List<object>();
            string where = OrderWhere(query, user, args);
            int count = Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) FROM PLOrderInfo o" + where, args.ToArray()));
            PageSum = query.PageSize > 0 ? (count + query.PageSize - 1) / query.PageSize : 1;
            return Connection.Query("SELECT * FROM PLOrderInfo o" + where + " ORDER BY o.CreateTime DESC" + Page(query.PageIndex, query.PageSize), args.ToArray());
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
            List<object> args = new List<object> { Named.PLClientOrderStatus.Completed, DateTime.UtcNow.AddHours(8).AddHours(-Convert.ToInt32(oparameters["timearea"])) };
            string sql = "SELECT * FROM ViewPLClientOrderInfo WHERE ClientOrderStatus = @p0 AND ClientEndTime <= @p1";
            IList<string> sites = oparameters["websitemark"] as IList<string>;
            if (sites != null && sites.Count > 0) sql += " AND " + Table.In("WebSiteMark", sites, args);
            return Connection.Query(sql + " ORDER BY ClientEndTime", args.ToArray());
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
            List<object> args = new List<object>();
            return Connection.Query("SELECT * FROM ViewPLClientOrderInfo WHERE " + Table.In("ClientOrderStatus", new[] { Named.PLClientOrderStatus.Assign,
                Named.PLClientOrderStatus.Working, Named.PLClientOrderStatus.Problem, Named.PLClientOrderStatus.Completed }, args) + " ORDER BY AssignTime", args.ToArray()).Tables[0];
        }

        public DataSet getPLWorkRoomPrice(Hashtable ht)
        {
            return Table.List<B2BPriceSet>(ht);
        }

        /// <summary>
        /// " WHERE ..." over PLOrderInfo o for the query's e-mail, order code, status, games and
        /// studio (Client), and the user's sites and games where the user has lists; "" for none.
        /// </summary>
        internal static string OrderWhere(PLOrderQuery query, SysUser user, List<object> args)
        {
            List<string> terms = new List<string>();
            if (!string.IsNullOrEmpty(query.Email)) { terms.Add("o.Email = @p" + args.Count); args.Add(query.Email); }
            if (!string.IsNullOrEmpty(query.OrderCode)) { terms.Add("o.Code = @p" + args.Count); args.Add(query.OrderCode); }
            if (query.Status.HasValue) { terms.Add("o.Status = @p" + args.Count); args.Add(query.Status.Value); }
            if (query.GameSeverCode != null) terms.Add(Table.In("o.GameServerCode", query.GameSeverCode, args));
            if (query.Client.HasValue) { terms.Add("o.Guid IN (SELECT GuidOrder FROM PLOrderClient WHERE GuidClient = @p" + args.Count + ")"); args.Add(query.Client.Value); }
            if (user != null && user.WebSiteMarkList != null && user.WebSiteMarkList.Count > 0) terms.Add(Table.In("o.WebSiteMark", user.WebSiteMarkList, args));
            if (user != null && user.GameAndServerList != null && user.GameAndServerList.Count > 0) terms.Add(Table.In("o.GameServerCode", user.GameAndServerList, args));
            return terms.Count == 0 ? "" : " WHERE " + string.Join(" AND ", terms);
        }

        private static string ViewWhere(Hashtable ht, string timecolumn, List<object> args)
        {
            List<string> terms = new List<string>();
            foreach (DictionaryEntry e in ht)
            {
                string key = e.Key.ToString();
                string column = key == "StartTime" || key == "EndTime" ? timecolumn : "[" + key + "]";
                terms.Add(column + (key == "StartTime" ? " >= @p" : key == "EndTime" ? " <= @p" : " = @p") + args.Count);
                args.Add(e.Value);
            }
            return terms.Count == 0 ? "" : " WHERE " + string.Join(" AND ", terms);
        }

        private static string Page(int index, int size)
        {
            return size > 0 ? " LIMIT " + size + " OFFSET " + Math.Max(index - 1, 0) * size : "";
        }
    }
}
