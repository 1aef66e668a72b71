/*
 * Reads and updates sale-order records for the Order class. It queries order logs, the payment row
 * and product lines through SaleOrderOperation.Value, then copies the first table of each returned
 * DataSet into SaleOrderLog, PaymentPaypal or SaleOrderProduct objects, putting a default in place
 * of any DBNull column. Filters and updates reach the data layer as a Hashtable keyed by
 * Model.ARule or HistoryOrderQueryType constants. The Old variants map rows the same way but call
 * the SelectOld data methods. Static members build history-query filters, merge two history
 * tables, set payment mind or price, insert orders after filling server IDs, and prepend risk
 * notes to order comments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using System.Collections;
using IBusiness;
using SQLServerImp;
using DALFactory;
using Entity;
using static Arguments.Named;
using Arguments;
using Arguments.Gold;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 订单向导单元
    /// </summary>
    public partial class Order : RemotingObject, IBusiness.Gold.Sale.IOrder
    {

        #region 查询订单日志
        public static IList<SaleOrderLog> ___________________GetLogList(Dictionary<string, object> dty)
        {
            #region 旧的

            IList<Model.SaleOrderLog> lst = new List<SaleOrderLog>();
            Hashtable ht = new Hashtable();
            // dty must contain an "orderGuid" entry holding a boxed Guid. A missing key throws
            // KeyNotFoundException, and a value of another type throws InvalidCastException before
            // anything else runs.
            ht.Add(Model.ARule.SaleOrderLog.GUIDORDER, (Guid)dty["orderGuid"]);

            #region 订单日志

            DataSet ds = null;

            #endregion

            if (ds == null || ds.Tables.Count <= 0) return lst;

            DataTable dt = ds.Tables[0];

            for (int rowindex = 0; rowindex < dt.Rows.Count; rowindex++)
            {
                SaleOrderLog orderLogInfo = new SaleOrderLog();

                orderLogInfo.CreateTime = dt.Rows[rowindex]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["CreateTime"] : DateTime.MinValue;
                orderLogInfo.CreateUserCode = dt.Rows[rowindex]["CreateUserCode"] != DBNull.Value ? dt.Rows[rowindex]["CreateUserCode"].ToString() : "";
                orderLogInfo.CreateUsername = dt.Rows[rowindex]["CreateUsername"] != DBNull.Value ? dt.Rows[rowindex]["CreateUsername"].ToString() : "";
                orderLogInfo.Guid = dt.Rows[rowindex]["Guid"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["Guid"] : Guid.Empty;
                orderLogInfo.GuidOrder = dt.Rows[rowindex]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["GuidOrder"] : Guid.Empty;
                orderLogInfo.OrderTime = dt.Rows[rowindex]["OrderTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["OrderTime"] : DateTime.MinValue;
                orderLogInfo.LogConetent = dt.Rows[rowindex]["LogConetent"] != DBNull.Value ? dt.Rows[rowindex]["LogConetent"].ToString() : "";
                orderLogInfo.OrderStatus = dt.Rows[rowindex]["OrderStatus"] != DBNull.Value ? (int)dt.Rows[rowindex]["OrderStatus"] : 0;
                orderLogInfo.State = dt.Rows[rowindex]["State"] != DBNull.Value ? (int)dt.Rows[rowindex]["State"] : 0;
                lst.Add(orderLogInfo);
            }

            dt.Dispose();
            ds.Dispose();
            return lst;

            #endregion
        }
        /// <summary>
        /// Builds a filter from the order GUID and the order time, queries the old log table
        /// through SelectOldSaleOrderLogList, and turns every row of the first table into a
        /// SaleOrderLog. If no data set comes back, or it has no tables, the method returns an
        /// empty list rather than null.
        /// </summary>
        public IList<SaleOrderLog> GetOldLogList(Guid orderGuid, DateTime orderTime)
        {
            IList<Model.SaleOrderLog> lst = new List<SaleOrderLog>();

            Hashtable ht = new Hashtable();
            // Hashtable.Add throws on a duplicate key, so each ARule key is added only once per
            // filter.
            ht.Add(Model.ARule.SaleOrderLog.GUIDORDER, orderGuid);
            ht.Add(Model.ARule.SaleOrderLog.ORDERTIME, orderTime);

            #region 订单日志

            DataSet ds = SaleOrderOperation.Value.SelectOldSaleOrderLogList(ht);

            #endregion

            // Returning the empty list created above lets callers iterate the result without a
            // null check, even when the query produced nothing.
            if (ds == null || ds.Tables.Count <= 0) return lst;

            DataTable dt = ds.Tables[0];

            // Rows are read in table order, so the list keeps whatever ordering the data layer
            // returned.
            for (int rowindex = 0; rowindex < dt.Rows.Count; rowindex++)
            {
                SaleOrderLog orderLogInfo = new SaleOrderLog();

                // Each column falls back to a default when it holds DBNull: DateTime.MinValue for
                // times, an empty string for text, Guid.Empty for ids and 0 for the ints. Non-null
                // values are unboxed with direct casts, so the column types must match exactly; a
                // State stored as bigint would arrive boxed as long and the (int) cast would throw
                // InvalidCastException.
                orderLogInfo.CreateTime = dt.Rows[rowindex]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["CreateTime"] : DateTime.MinValue;
                orderLogInfo.CreateUserCode = dt.Rows[rowindex]["CreateUserCode"] != DBNull.Value ? dt.Rows[rowindex]["CreateUserCode"].ToString() : "";
                orderLogInfo.CreateUsername = dt.Rows[rowindex]["CreateUsername"] != DBNull.Value ? dt.Rows[rowindex]["CreateUsername"].ToString() : "";
                orderLogInfo.Guid = dt.Rows[rowindex]["Guid"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["Guid"] : Guid.Empty;
                orderLogInfo.GuidOrder = dt.Rows[rowindex]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["GuidOrder"] : Guid.Empty;
                orderLogInfo.OrderTime = dt.Rows[rowindex]["OrderTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["OrderTime"] : DateTime.MinValue;
                orderLogInfo.LogConetent = dt.Rows[rowindex]["LogConetent"] != DBNull.Value ? dt.Rows[rowindex]["LogConetent"].ToString() : "";
                orderLogInfo.OrderStatus = dt.Rows[rowindex]["OrderStatus"] != DBNull.Value ? (int)dt.Rows[rowindex]["OrderStatus"] : 0;
                orderLogInfo.State = dt.Rows[rowindex]["State"] != DBNull.Value ? (int)dt.Rows[rowindex]["State"] : 0;
                lst.Add(orderLogInfo);
            }

            // The table and data set are disposed only after every row has been copied into model
            // objects. The returned list keeps the mapped field values and no reference to the
            // DataTable.
            dt.Dispose();
            ds.Dispose();
            return lst;
        }
        #endregion

        #region 删除订单日志
        /// <summary>
        /// Soft-deletes one log entry. It returns false for Guid.Empty or when SelectSaleOrderLog
        /// finds no log; otherwise it writes State = -1 through UpdateSaleOrderLog and returns that
        /// call's result.
        /// </summary>
        public bool DeleteSaleOrderLog(Guid logguid, SysUser user)
        {
            if (logguid == Guid.Empty) return false;

            // The lookup passes DateTime.MinValue as its time argument. Its result only decides
            // whether to go on, because the update below is keyed by logguid alone.
            SaleOrderLog ordeLog = SaleOrderOperation.Value.SelectSaleOrderLog(logguid, DateTime.MinValue);
            if (ordeLog == null) return false;

            Hashtable ht = new Hashtable();
            // Deletion here is an update of State to -1, not a removal of the row, so the log
            // record remains in storage with that marker.
            ht.Add(Model.ARule.SaleOrderLog.STATE, -1);

            return SaleOrderOperation.Value.UpdateSaleOrderLog(ht, logguid);
        }
        #endregion

        #region 删除订单日志
        public static bool ____________________DeleteSaleOrderLog(Dictionary<string, object> dty, SysUser user)
        {
            Guid logguid = (Guid)dty["logguid"];
            // dty must hold "logguid" as a Guid and "logcreatetime" as a DateTime. The creation
            // time is passed through Common.GetYearMonth, and the resulting dbname becomes the
            // third argument of UpdateSaleOrderLog.
            string dbname = Common.GetYearMonth((DateTime)dty["logcreatetime"]);

            if (logguid == Guid.Empty) return false;

            SaleOrderLog ordeLog = null;

            #region 检查 ordeLog

            if (ordeLog == null
                    || ordeLog.CreateUserCode != user.UserCode
                    || ordeLog.CreateUsername != user.Username
                )
                return false;

            #endregion

            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleOrderLog.STATE, -1);

            return SaleOrderOperation.Value.UpdateSaleOrderLog(ht, logguid, dbname);
        }
        #endregion

        #region PaymentPaypal
        /// <summary>
        /// Returns the payment record for an order, or null when the query yields no data set, no
        /// table or no rows. Only row 0 is mapped even when several rows match the order GUID, and
        /// the list exists just to hold that single object.
        /// </summary>
        internal PaymentPaypal GetPaymentInfo(Guid orderguid)
        {
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PaymentPaypal.GUIDORDER, orderguid);
            DataSet ds = SaleOrderOperation.Value.SelectPaymentPaypalList(ht);
            // The Rows.Count check guarantees that row 0 exists before the loop reads it, so the
            // indexer below cannot go out of range.
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count < 1)
                return null;
            IList<Model.PaymentPaypal> lst = new List<PaymentPaypal>();
            DataTable dt = ds.Tables[0];
            // The loop bound is the constant 1, so exactly one row is read no matter how many rows
            // the table holds.
            for (int rowindex = 0; rowindex < 1; rowindex++)
            {
                PaymentPaypal paypalInfo = new PaymentPaypal();
                paypalInfo.Guid = dt.Rows[rowindex]["Guid"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["Guid"] : Guid.Empty;
                paypalInfo.GuidOrder = dt.Rows[rowindex]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["GuidOrder"] : Guid.Empty;
                // Handing and Price go through ToString and then Convert.ToDecimal, so any numeric
                // column type is accepted. For example, a stored value 12.50 becomes 12.50m.
                // RealAmount below is unboxed directly instead and needs a decimal column.
                paypalInfo.Handing = dt.Rows[rowindex]["Handing"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[rowindex]["Handing"].ToString()) : 0;
                paypalInfo.Price = dt.Rows[rowindex]["Price"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[rowindex]["Price"].ToString()) : 0;
                paypalInfo.PriceAddress = dt.Rows[rowindex]["PriceAddress"] != DBNull.Value ? dt.Rows[rowindex]["PriceAddress"].ToString() : "";
                // The Checked flags are unboxed as int and default to 0 when the column holds
                // DBNull.
                paypalInfo.PriceAddressChecked = dt.Rows[rowindex]["PriceAddressChecked"] != DBNull.Value ? (int)dt.Rows[rowindex]["PriceAddressChecked"] : 0;
                paypalInfo.OperateTime = dt.Rows[rowindex]["OperateTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["OperateTime"] : DateTime.MinValue;
                paypalInfo.OperateUserName = dt.Rows[rowindex]["OperateUserName"] != DBNull.Value ? dt.Rows[rowindex]["OperateUserName"].ToString() : "";
                paypalInfo.PriceCountry = dt.Rows[rowindex]["PriceCountry"] != DBNull.Value ? dt.Rows[rowindex]["PriceCountry"].ToString() : "";
                paypalInfo.PriceEmail = dt.Rows[rowindex]["PriceEmail"] != DBNull.Value ? dt.Rows[rowindex]["PriceEmail"].ToString() : "";
                paypalInfo.PriceEmailChecked = dt.Rows[rowindex]["PriceEmailChecked"] != DBNull.Value ? (int)dt.Rows[rowindex]["PriceEmailChecked"] : 0;
                paypalInfo.PriceFax = dt.Rows[rowindex]["PriceFax"] != DBNull.Value ? dt.Rows[rowindex]["PriceFax"].ToString() : "";
                paypalInfo.PriceFullname = dt.Rows[rowindex]["PriceFullname"] != DBNull.Value ? dt.Rows[rowindex]["PriceFullname"].ToString() : "";
                paypalInfo.PriceId = dt.Rows[rowindex]["PriceId"] != DBNull.Value ? dt.Rows[rowindex]["PriceId"].ToString() : "";
                paypalInfo.PriceIP = dt.Rows[rowindex]["PriceIP"] != DBNull.Value ? dt.Rows[rowindex]["PriceIP"].ToString() : "";
                paypalInfo.PricePhone = dt.Rows[rowindex]["PricePhone"] != DBNull.Value ? dt.Rows[rowindex]["PricePhone"].ToString() : "";
                paypalInfo.PriceStatus = dt.Rows[rowindex]["PriceStatus"] != DBNull.Value ? dt.Rows[rowindex]["PriceStatus"].ToString() : "";
                paypalInfo.PriceTime = dt.Rows[rowindex]["PriceTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["PriceTime"] : DateTime.MinValue;
                paypalInfo.PriceZipCode = dt.Rows[rowindex]["PriceZipCode"] != DBNull.Value ? dt.Rows[rowindex]["PriceZipCode"].ToString() : "";

                // CurrencyType, RealAmount and CreditCardNumber are mapped only in this method.
                // GetOldPaymentInfo leaves these three properties unset.
                paypalInfo.CurrencyType = dt.Rows[rowindex]["CurrencyType"] != DBNull.Value ? dt.Rows[rowindex]["CurrencyType"].ToString() : string.Empty;
                paypalInfo.RealAmount = dt.Rows[rowindex]["RealAmount"] != DBNull.Value ? (decimal)dt.Rows[rowindex]["RealAmount"] : 0;

                paypalInfo.CreditCardNumber = dt.Rows[rowindex]["CreditCardNumber"] != DBNull.Value ? dt.Rows[rowindex]["CreditCardNumber"].ToString() : string.Empty;

                lst.Add(paypalInfo);
            }
            dt.Dispose();
            ds.Dispose();
            // lst[0] is the one payment mapped above, which is the first row of the result.
            return lst[0];
        }

        /// <summary>
        /// Mirrors GetPaymentInfo but is static and reads through SelectOldPaymentPaypalList. It
        /// returns null when nothing matches and otherwise the first row only.
        /// </summary>
        internal static PaymentPaypal GetOldPaymentInfo(Guid orderguid)
        {
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PaymentPaypal.GUIDORDER, orderguid);
            DataSet ds = SaleOrderOperation.Value.SelectOldPaymentPaypalList(ht);
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count < 1)
                return null;
            IList<Model.PaymentPaypal> lst = new List<PaymentPaypal>();
            DataTable dt = ds.Tables[0];
            for (int rowindex = 0; rowindex < 1; rowindex++)
            {
                PaymentPaypal paypalInfo = new PaymentPaypal();
                paypalInfo.Guid = dt.Rows[rowindex]["Guid"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["Guid"] : Guid.Empty;
                paypalInfo.GuidOrder = dt.Rows[rowindex]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["GuidOrder"] : Guid.Empty;
                paypalInfo.Handing = dt.Rows[rowindex]["Handing"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[rowindex]["Handing"].ToString()) : 0;
                paypalInfo.Price = dt.Rows[rowindex]["Price"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[rowindex]["Price"].ToString()) : 0;
                paypalInfo.PriceAddress = dt.Rows[rowindex]["PriceAddress"] != DBNull.Value ? dt.Rows[rowindex]["PriceAddress"].ToString() : "";
                paypalInfo.PriceAddressChecked = dt.Rows[rowindex]["PriceAddressChecked"] != DBNull.Value ? (int)dt.Rows[rowindex]["PriceAddressChecked"] : 0;
                paypalInfo.OperateTime = dt.Rows[rowindex]["OperateTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["OperateTime"] : DateTime.MinValue;
                paypalInfo.OperateUserName = dt.Rows[rowindex]["OperateUserName"] != DBNull.Value ? dt.Rows[rowindex]["OperateUserName"].ToString() : "";
                paypalInfo.PriceCountry = dt.Rows[rowindex]["PriceCountry"] != DBNull.Value ? dt.Rows[rowindex]["PriceCountry"].ToString() : "";
                paypalInfo.PriceEmail = dt.Rows[rowindex]["PriceEmail"] != DBNull.Value ? dt.Rows[rowindex]["PriceEmail"].ToString() : "";
                paypalInfo.PriceEmailChecked = dt.Rows[rowindex]["PriceEmailChecked"] != DBNull.Value ? (int)dt.Rows[rowindex]["PriceEmailChecked"] : 0;
                paypalInfo.PriceFax = dt.Rows[rowindex]["PriceFax"] != DBNull.Value ? dt.Rows[rowindex]["PriceFax"].ToString() : "";
                paypalInfo.PriceFullname = dt.Rows[rowindex]["PriceFullname"] != DBNull.Value ? dt.Rows[rowindex]["PriceFullname"].ToString() : "";
                paypalInfo.PriceId = dt.Rows[rowindex]["PriceId"] != DBNull.Value ? dt.Rows[rowindex]["PriceId"].ToString() : "";
                paypalInfo.PriceIP = dt.Rows[rowindex]["PriceIP"] != DBNull.Value ? dt.Rows[rowindex]["PriceIP"].ToString() : "";
                paypalInfo.PricePhone = dt.Rows[rowindex]["PricePhone"] != DBNull.Value ? dt.Rows[rowindex]["PricePhone"].ToString() : "";
                paypalInfo.PriceStatus = dt.Rows[rowindex]["PriceStatus"] != DBNull.Value ? dt.Rows[rowindex]["PriceStatus"].ToString() : "";
                paypalInfo.PriceTime = dt.Rows[rowindex]["PriceTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["PriceTime"] : DateTime.MinValue;
                paypalInfo.PriceZipCode = dt.Rows[rowindex]["PriceZipCode"] != DBNull.Value ? dt.Rows[rowindex]["PriceZipCode"].ToString() : "";

                lst.Add(paypalInfo);
            }
            dt.Dispose();
            ds.Dispose();
            return lst[0];
        }


        /// <summary>
        /// Forwards the GUID list to the data layer. A null or empty list returns null without
        /// running any query, so callers must be ready for a null table.
        /// </summary>
        public static DataTable PaymentListGet(List<Guid> guidlist)
        {
            if (guidlist != null && guidlist.Count > 0) return SaleOrderOperation.Value.PaymentListGet(guidlist);
            else return null;
        }

        /// <summary>
        /// Uses the same guard as the one-argument overload. boo is passed through unchanged to
        /// SaleOrderOperation.Value.PaymentListGet.
        /// </summary>
        public static DataTable PaymentListGet(List<Guid> guidlist, bool boo)
        {
            if (guidlist != null && guidlist.Count > 0) return SaleOrderOperation.Value.PaymentListGet(guidlist, boo);
            else return null;
        }
        #endregion


        #region SaleOrderProduct
        /// <summary>
        /// Maps every product row of the order into a SaleOrderProduct. No data set, or one without
        /// tables, gives an empty list instead of null.
        /// </summary>
        internal IList<SaleOrderProduct> GetProductList(Guid orderguid)
        {
            IList<Model.SaleOrderProduct> lst = new List<SaleOrderProduct>();
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleOrderProduct.GUIDORDER, orderguid);
            DataSet ds = SaleOrderOperation.Value.SelectSaleOrderProductList(ht);
            if (ds == null || ds.Tables.Count <= 0) return lst;
            DataTable dt = ds.Tables[0];
            for (int rowindex = 0; rowindex < dt.Rows.Count; rowindex++)
            {
                SaleOrderProduct productInfo = new SaleOrderProduct();
                productInfo.CreateTime = dt.Rows[rowindex]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["CreateTime"] : DateTime.MinValue;
                productInfo.Guid = dt.Rows[rowindex]["Guid"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["Guid"] : Guid.Empty;
                productInfo.GuidOrder = dt.Rows[rowindex]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["GuidOrder"] : Guid.Empty;
                productInfo.ProductName = dt.Rows[rowindex]["ProductName"] != DBNull.Value ? dt.Rows[rowindex]["ProductName"].ToString() : "";
                // ProductNumber and ProductPrice are parsed through Convert.ToDecimal, so integer
                // or decimal columns both work. For example, a stored integer 3 becomes 3m, and
                // DBNull becomes 0.
                productInfo.ProductNumber = dt.Rows[rowindex]["ProductNumber"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[rowindex]["ProductNumber"].ToString()) : 0;
                productInfo.ProductPrice = dt.Rows[rowindex]["ProductPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[rowindex]["ProductPrice"].ToString()) : 0;
                lst.Add(productInfo);
            }
            // Disposal happens after the loop, once no row of dt is read again.
            dt.Dispose();
            ds.Dispose();
            return lst;
        }

        /// <summary>
        /// Same mapping as GetProductList, but the rows come from SelectOldSaleOrderProductList.
        /// </summary>
        internal IList<SaleOrderProduct> GetOldProductList(Guid orderguid)
        {
            IList<Model.SaleOrderProduct> lst = new List<SaleOrderProduct>();
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleOrderProduct.GUIDORDER, orderguid);
            DataSet ds = SaleOrderOperation.Value.SelectOldSaleOrderProductList(ht);
            if (ds == null || ds.Tables.Count <= 0) return lst;
            DataTable dt = ds.Tables[0];
            for (int rowindex = 0; rowindex < dt.Rows.Count; rowindex++)
            {
                SaleOrderProduct productInfo = new SaleOrderProduct();
                productInfo.CreateTime = dt.Rows[rowindex]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[rowindex]["CreateTime"] : DateTime.MinValue;
                productInfo.Guid = dt.Rows[rowindex]["Guid"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["Guid"] : Guid.Empty;
                productInfo.GuidOrder = dt.Rows[rowindex]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[rowindex]["GuidOrder"] : Guid.Empty;
                productInfo.ProductName = dt.Rows[rowindex]["ProductName"] != DBNull.Value ? dt.Rows[rowindex]["ProductName"].ToString() : "";
                productInfo.ProductNumber = dt.Rows[rowindex]["ProductNumber"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[rowindex]["ProductNumber"].ToString()) : 0;
                productInfo.ProductPrice = dt.Rows[rowindex]["ProductPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[rowindex]["ProductPrice"].ToString()) : 0;
                lst.Add(productInfo);
            }
            dt.Dispose();
            ds.Dispose();
            return lst;
        }
        #endregion

        #region 订单系统人工审核|查询、操作
        /// <summary>
        /// Builds a filter from the filled fields of args and returns the int-to-int dictionary
        /// that StatHistoryOrderFromUser produces. Null args returns null.
        /// </summary>
        public static Dictionary<int, int> SearchHistoryOrder(GoldSaleHistoryOrderQuery args)
        {
            if (args == null)
                return null;
            Hashtable ht = new Hashtable();
            // A criterion is added only when it differs from string.Empty. If only UserName is
            // filled, the filter has one entry keyed by USERNAME. A null field is not equal to
            // string.Empty, so it is added with a null value.
            if (args.CharacterName != string.Empty)
                ht.Add(HistoryOrderQueryType.CHARACTERNAME, args.CharacterName);
            if (args.CreateIP != string.Empty)
                ht.Add(HistoryOrderQueryType.CREATEIP, args.CreateIP);
            if (args.Email != string.Empty)
                ht.Add(HistoryOrderQueryType.EMAIL, args.Email);
            if (args.PaymentEmail != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTEMAIL, args.PaymentEmail);
            if (args.PaymentPhone != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTPHONE, args.PaymentPhone);
            if (args.PaymentUserName != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTUSERNAME, args.PaymentUserName);
            if (args.UserName != string.Empty)
                ht.Add(HistoryOrderQueryType.USERNAME, args.UserName);
            Dictionary<int, int> dict = SaleOrderOperation.Value.StatHistoryOrderFromUser(ht);
            return dict;
        }

        /// <summary>
        /// 获取信息订单表
        /// </summary>
        /// <param name="args">信誉查询条件</param>
        /// <returns>综合信誉报表</returns>
        public static DataTable getHistoryOrderTable(GoldSaleHistoryOrderQuery args)
        {
            // Null args returns null before any query is made.
            if (args == null)
                return null;

            Hashtable ht = new Hashtable();
            if (args.CharacterName != string.Empty)
                ht.Add(HistoryOrderQueryType.CHARACTERNAME, args.CharacterName);
            if (args.CreateIP != string.Empty)
                ht.Add(HistoryOrderQueryType.CREATEIP, args.CreateIP);
            if (args.Email != string.Empty)
                ht.Add(HistoryOrderQueryType.EMAIL, args.Email);
            if (args.PaymentEmail != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTEMAIL, args.PaymentEmail);
            if (args.PaymentPhone != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTPHONE, args.PaymentPhone);
            if (args.PaymentUserName != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTUSERNAME, args.PaymentUserName);
            if (args.UserName != string.Empty)
                ht.Add(HistoryOrderQueryType.USERNAME, args.UserName);
            // CreditCardNumber is a criterion in this method only, not in SearchHistoryOrder or
            // SearchHistoryQuery.
            if (args.CreditCardNumber != string.Empty)
                ht.Add(HistoryOrderQueryType.CREDITCARD, args.CreditCardNumber);

            // Both queries run with the same filter. StatHistoryOrderCheck supplies the base
            // table, and the rows from PLStatHistoryOrderCheck are appended to it.
            DataTable dtold = SaleOrderOperation.Value.StatHistoryOrderCheck(ht);
            DataTable dtPL = SaleOrderOperation.Value.PLStatHistoryOrderCheck(ht);
            if (dtPL != null && dtPL.Rows != null && dtPL.Rows.Count >= 0)
            {
                for (int i = 0; i < dtPL.Rows.Count; i++)
                {
                    // Status is overwritten on the source row before ImportRow copies it into
                    // dtold, so the merged table shows these rows as deleted, and dtPL itself is
                    // changed as well. ImportRow matches columns by name, and values in columns
                    // that dtold lacks are dropped.
                    dtPL.Rows[i]["Status"] = SaleOrderStatus.DELETED;// -4
                    dtold.ImportRow(dtPL.Rows[i]);
                }
            }

            // The returned table is dtold with the extra rows added, not a new table.
            return dtold;
        }

        /// <summary>
        /// Phone-based counterpart of getHistoryOrderTable. The caller passes the filter Hashtable
        /// directly; the base query runs first, then the PL rows are marked DELETED and appended in
        /// the same way.
        /// </summary>
        public static DataTable getHistoryOrderPhoneTable(Hashtable ht)
        {
            DataTable dtold = SQLServerImp.SaleOrderOperation.Value.StatHistoryOrderPhoneCheck(ht);
            DataTable dtPL = SQLServerImp.SaleOrderOperation.Value.PLStatHistoryOrderPhoneCheck(ht);
            if (dtPL != null && dtPL.Rows != null && dtPL.Rows.Count >= 0)
            {
                for (int i = 0; i < dtPL.Rows.Count; i++)
                {
                    dtPL.Rows[i]["Status"] = SaleOrderStatus.DELETED;// -4
                    dtold.ImportRow(dtPL.Rows[i]);
                }
            }
            return dtold;
        }

        /// <summary>
        /// 根据条件查询履历信息
        /// </summary>
        /// <param name="args">信誉查询条件</param>
        /// <param name="pageCount">本次查询总计记录数</param>
        /// <param name="pageSize">每页数据大小</param>
        /// <param name="pagePrve">当前在第几页</param>
        /// <returns></returns>
        public static Hashtable SearchHistoryQuery(GoldSaleHistoryOrderQuery args, int pageCount, int pageSize, int pagePrve)
        {
            // Null args returns null and no page query is made.
            if (args == null)
                return null;
            // The filter is built with the same rules as in SearchHistoryOrder, and
            // CreditCardNumber is not included.
            Hashtable ht = new Hashtable();
            if (args.CharacterName != string.Empty)
                ht.Add(HistoryOrderQueryType.CHARACTERNAME, args.CharacterName);
            if (args.CreateIP != string.Empty)
                ht.Add(HistoryOrderQueryType.CREATEIP, args.CreateIP);
            if (args.Email != string.Empty)
                ht.Add(HistoryOrderQueryType.EMAIL, args.Email);
            if (args.PaymentEmail != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTEMAIL, args.PaymentEmail);
            if (args.PaymentPhone != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTPHONE, args.PaymentPhone);
            if (args.PaymentUserName != string.Empty)
                ht.Add(HistoryOrderQueryType.PAYMENTUSERNAME, args.PaymentUserName);
            if (args.UserName != string.Empty)
                ht.Add(HistoryOrderQueryType.USERNAME, args.UserName);

            // pageCount is passed by ref, so the total record count reported by the data layer
            // replaces the caller's value. pageSize and pagePrve select the page.
            DataTable dt = SaleOrderOperation.Value.StatHistoryQueryFromUser(ht, args.SiteMark != null ? args.SiteMark : null, ref pageCount, pageSize, pagePrve);
            // The result has two keys: "Data" holds the page table, and "pageCount" holds the
            // updated total as a boxed int.
            Hashtable htResult = new Hashtable();
            htResult.Add("Data", dt);
            htResult.Add("pageCount", pageCount);
            return htResult;
        }

        #endregion

        #region 为财务录入保存风控信息
        #region 为财务录入保存风控信息
        /// <summary>
        /// Requires both the "paymentguid" and "mind" keys, otherwise returns false. mind is stored
        /// in its string form, so a null value throws at ToString. paymentguid must be a boxed Guid
        /// or the cast throws.
        /// </summary>
        public static bool PayMindSet(Dictionary<string, object> d)
        {
            if (d == null || !d.ContainsKey("paymentguid") || !d.ContainsKey("mind")) return false;

            Hashtable ht = new Hashtable();

            ht.Add(Model.ARule.PaymentPaypal.MIND, d["mind"].ToString());
            return SaleOrderOperation.Value.UpdatePaymentPaypal(ht, (Guid)d["paymentguid"]);
        }
        #endregion
        #endregion

        #region 为财务录入保存金额信息
        #region 为财务录入保存金额信息
        /// <summary>
        /// Unlike PayMindSet, price is written as the raw object without conversion, so its type is
        /// whatever the caller placed in the dictionary.
        /// </summary>
        public static bool PayPriceSet(Dictionary<string, object> d)
        {
            if (d == null || !d.ContainsKey("paymentguid") || !d.ContainsKey("price")) return false;

            Hashtable ht = new Hashtable();

            ht.Add(Model.ARule.PaymentPaypal.PRICE, d["price"]);
            return SaleOrderOperation.Value.UpdatePaymentPaypal(ht, (Guid)d["paymentguid"]);
        }
        #endregion
        #endregion

        #region 前台保存并扣点

        /// <summary>
        /// 前台保存并扣点
        /// </summary>
        /// <param name="mList">订单列表</param>
        /// <returns></returns>
        public static bool InsertAllSaleOrder(List<SaleOrderInfo> mList)
        {
            // 返回真实结果 表示插入订单成功 否则 插入订单失败 

            if (!Common.RunAtForm) return SaleOrderOperation.Value.InsertSaleOrderInfo(mList); // 代入 Model.SaleOrderInfo
            // When Common.RunAtForm is true, each order first gets GameServerID looked up from its
            // GameServerCode in CacheManager.GameServerInfo. Null entries are skipped, and an
            // unknown code leaves GameServerID as it was.
            for (int i = 0; i < mList.Count; i++)
            {
                if (mList[i] == null)
                {
                    continue;
                }

                GameServerInfo gameServerInfo = CacheManager.GameServerInfo.GetServer(mList[i].GameServerCode);
                if (gameServerInfo != null)
                    mList[i].GameServerID = gameServerInfo.ItemID;
            }
            // The same list, including any null entries, goes to InsertSaleOrderInfo in one call.
            return SaleOrderOperation.Value.InsertSaleOrderInfo(mList);// 代入 Model.SaleOrderInfo
        }
        #endregion

        #region 设置订单信息风控意见 参数
        public static bool PayMentRiskSet(string content, Guid orderguid)
        {
            // Returns false for an empty GUID or empty content before the order is loaded.
            if (orderguid == Guid.Empty || content == string.Empty) return false;

            Model.SaleOrderInfo order = SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);
            if (order == null) return false;

            Hashtable ht = new Hashtable();

            // The new content goes in front of the existing Comments with no separator. For
            // example, content "R1;" with Comments "old" stores "R1;old".
            ht.Add(Model.ARule.SaleOrderInfo.COMMENTS, content + order.Comments);

            // Only the COMMENTS column is in the update, so the other order fields are left as
            // they were.
            return SaleOrderOperation.Value.UpdateSaleOrderInfo(ht, orderguid);
        }
        #endregion

        #region 发送邮件
        /// <summary>
        /// 发送邮件
        /// </summary>
        private static MailModel.MissionInfo SentMail(Model.SaleOrderInfo order, SaleOrderStatus oldStatus, SaleOrderStatus newStatus, string taskName
            , int delay)
        {
            // Casts both enum statuses to int and delegates to the overload that takes int
            // statuses.
            return SentMail(order, (int)oldStatus, (int)newStatus, taskName, delay);
        }
        private static MailModel.MissionInfo SentMail(Model.SaleOrderInfo order, int oldStatus, SaleOrderStatus newStatus, string taskName
            , int delay)
        {
            // Casts only newStatus, since oldStatus is already an int, and delegates to the same
            // int overload.
            return SentMail(order, oldStatus, (int)newStatus, taskName, delay);
        }
        private static MailModel.MissionInfo SentMail(Model.SaleOrderInfo order, int oldStatus, int newStatus, string taskName
            , int delay)
        {
            return null;
        }
        #endregion
    }
}
