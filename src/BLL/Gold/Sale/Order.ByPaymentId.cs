/*
 * Confirms a captured payment by its payment transaction ID against two order stores.
 * DocaptureGCSet first looks for a Gold sale order through GetSaleOrderInfoByPaymentId, which
 * reads an order table and a payment table and builds each order with GetGoldSaleOrder, attaching
 * only payment rows whose status is "525". When a matching Gold order exists, it marks the payment
 * row, moves the order from waiting for payment to payed, sends mail, refreshes the cache and
 * writes a log. Otherwise it falls back to GetItemSaleOrderInfoByPaymentId, which returns the item
 * order and its payment in a Hashtable, and it moves that order to the QA state. In both branches
 * the out amount comes from the stored payment price, not from the incoming one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IBusiness;
using PickGold.Database;
using System.Data;
using Entity;
using IOSS3.Item.SQLServerDAL;
using IOSS3.Item.Model;
using Arguments;
using Arguments.EventPayArguments;
using Model;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 销售订单处理
    /// </summary>
    public partial class Order : RemotingObject, IBusiness.Gold.Sale.IOrder
    {
        #region 确认付款

        /// <summary>
        /// 修改订单支付信息状态(Check_DoCapture)
        /// </summary>
        /// <param name="paymentinfo"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public bool DocaptureGCSet(PaymentPaypal paymentinfo, SysUser operateuser, out decimal amount)
        {
            // completed is true only when the incoming PriceStatus equals Completed, ignoring
            // case. Every write below requires it, but the lookups and the setting of amount still
            // run when it is false.
            bool completed = false;
            if (!string.IsNullOrEmpty(paymentinfo.PriceStatus) && paymentinfo.PriceStatus.Equals("Completed", StringComparison.OrdinalIgnoreCase))
            {
                completed = true;
            }
            // amount stays 0 when neither store has a matching order. Otherwise it is overwritten
            // with the stored price before the completed check, so a false result can still carry
            // a non-zero amount.
            amount = 0.00M;
            #region IOSS
            // The operator's name is written onto the incoming payment object, and the IOSS branch
            // later passes this name to AddEpicPayLog. With a null operateuser the incoming value
            // is kept as it is.
            if (operateuser != null)
                paymentinfo.OperateUserName = operateuser.Username;
            // One timestamp, UTC shifted forward eight hours, is shared by the order's
            // RestStatusTime and the log's CreateTime, so both record the same instant. For
            // example, 02:00 UTC is stored as 10:00.
            DateTime DocaptureTime = DateTime.UtcNow.AddHours(8);
            // GetSaleOrderInfoByPaymentId returns a new list in every case, empty for a null or
            // empty ID, so the null test here only guards against other results.
            IList<GoldSaleOrder> orderList = GetSaleOrderInfoByPaymentId(paymentinfo.PTxnID);
            GoldSaleOrder goldorder = null;
            if (orderList != null && orderList.Count > 0)
            {
                // The first order whose attached payment is in status "525" is taken. Orders
                // without such a payment row have no PaymentInfo set by GetGoldSaleOrder and are
                // passed over.
                foreach (GoldSaleOrder order in orderList)
                {
                    if (order.PaymentInfo != null && order.PaymentInfo.PriceStatus.Equals("525"))
                    {
                        goldorder = order;
                        break;
                    }
                }
            }
            #endregion

            // A Gold order with an empty Code is treated as not found and sends control to the
            // IOSS branch below.
            if (goldorder != null && !string.IsNullOrEmpty(goldorder.Code) && goldorder.PaymentInfo != null)
            {
                amount = goldorder.PaymentInfo.Price;
                #region update PaymentPaypal
                // The completed check comes after amount is set and before any write, so a
                // notification that is not completed changes nothing in the Gold store.
                if (!completed)
                {
                    return false;
                }
                // Only the payment row's status and fee are written in this step, and the row is
                // addressed by its own Guid, not by the order Guid.
                Hashtable ht = new Hashtable();
                // The += both changes the in-memory status and passes the new text to the update.
                // Once stored, the row no longer reads exactly "525", so a repeat call for the
                // same payment ID will not pick this order again.
                ht.Add(ARule.PaymentPaypal.PriceStatus, goldorder.PaymentInfo.PriceStatus += "(确认到款)");
                // Fees accumulate: a stored Handing of 1.50 plus an incoming 0.30 is written as
                // 1.80.
                ht.Add(ARule.PaymentPaypal.Handing, goldorder.PaymentInfo.Handing + paymentinfo.Handing);
                // A failed payment update ends the method before the order status is looked at,
                // with amount already set.
                if (!SQLServerImp.SaleOrderOperation.Value.UpdatePaymentPaypal(ht, goldorder.PaymentInfo.Guid))
                    return false;
                #endregion
                // The order status is tested only after the payment row was updated. An order not
                // in wait_for_payment therefore still gets its payment row marked and its fee
                // added, while the method returns false.
                if (goldorder.Status != (int)Arguments.Named.SaleOrderStatus.wait_for_payment)
                    return false;

                #region UpdateSaleOrderInfo
                Hashtable h = new Hashtable();
                // The order moves to payed and needs checking again. Clearing LockStatus,
                // LockUserCode and LockUserName in the database releases any operator lock.
                h.Add(ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.payed);
                h.Add(ARule.SaleOrderInfo.OrderCheckStatus, (int)Arguments.Named.OrderCheckStatus.No_Check);
                h.Add(ARule.SaleOrderInfo.LockStatus, string.Empty);
                h.Add(ARule.SaleOrderInfo.LockUserCode, string.Empty);
                h.Add(ARule.SaleOrderInfo.LockUserName, string.Empty);
                h.Add(ARule.SaleOrderInfo.RestStatusTime, DocaptureTime);
                // All six columns go in one call against the order Guid. If it fails, the payment
                // row stays updated and no mail, cache change or log follows.
                if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(h, goldorder.Guid))
                    return false;

                // Mail is sent only when the incoming payment carries a positive price.
                // goldorder.Status still holds the old status at this point, since the in-memory
                // object is moved to payed only further down, so SentMail receives both the old
                // and the new status.
                if (paymentinfo.Price > 0)
                {
                    SentMail(goldorder, goldorder.Status, Arguments.Named.SaleOrderStatus.payed, "订单付款", 0);
                }
                #endregion
                // When Common.RunAtForm is false, the method ends successfully here and skips the
                // cache refresh and the log entry; both run only in the other mode.
                if (!Common.RunAtForm)
                    return true;
                //确认付款 回收锁单
                goldorder.LockStatus = (int)Arguments.Named.LockStatus.No_Lock;
                goldorder.LockUserCode = string.Empty;
                goldorder.LockUserName = string.Empty;
                goldorder.Status = (int)Arguments.Named.SaleOrderStatus.payed;
                goldorder.OrderCheckStatus = (int)Arguments.Named.OrderCheckStatus.No_Check;
                // The cached copy is updated with the lock cleared, matching what was just written
                // to the database. Its Status and check state are set to match as well.
                CacheManager.GoldSaleOrderNewInsert(goldorder);

                #region  LOG
                // The log records the move to payed with the same timestamp as the order update.
                // LogAdd receives the operator, which may be null.
                SaleOrderLog log = new SaleOrderLog();
                log.CreateTime = DocaptureTime;
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = goldorder.Guid;
                log.LogConetent = "确认付款";
                log.OrderStatus = (int)Arguments.Named.SaleOrderStatus.payed;
                log.State = 0;
                LogAdd(log, operateuser);
                #endregion
                return true;
            }
            else
            {
                #region IOSS
                // This branch is reached when no Gold order with a "525" payment and a non-empty
                // Code was found. The lookup may return null, an empty table or both entries;
                // anything short of both entries ends with false and amount still at 0.
                Hashtable ht2 = GetItemSaleOrderInfoByPaymentId(paymentinfo.PTxnID);
                if (ht2 == null || !ht2.ContainsKey("OrderInfo") || !ht2.ContainsKey("PaymentInfo"))
                    return false;
                Itm_OrderInfo orderInfo = ht2["OrderInfo"] as Itm_OrderInfo;
                Itm_OrderPaymentInfo paymentInfo = ht2["PaymentInfo"] as Itm_OrderPaymentInfo;

                // The as casts give null for entries of another type, and those cases fall to the
                // final false.
                if (orderInfo != null && !string.IsNullOrEmpty(orderInfo.Code) && paymentInfo != null)
                {
                    // A null status also fails this test, since null differs from "525".
                    if (paymentInfo.Status != "525")
                        return false;
                    // A null Price leaves amount at 0.
                    if (paymentInfo.Price.HasValue)
                        amount = paymentInfo.Price.Value;
                    if (!completed)
                    {
                        return false;
                    }
                    #region update PaymentPaypal

                    // Appending to Status moves it away from "525", so once the update is stored,
                    // a repeat call for this payment ID stops at the status test above.
                    paymentInfo.Status += "-已确认到款(Completed)";
                    // A null stored fee counts as zero, so the incoming fee is kept.
                    paymentInfo.Handing = (paymentInfo.Handing ?? 0) + paymentinfo.Handing;
                    // ParentTxnId takes the incoming transaction ID, and the whole payment object
                    // is written back in the Update below.
                    paymentInfo.ParentTxnId = paymentinfo.PTxnID;
                    IOSS3.Item.SQLServerDAL.OrderPaymentInfo itm_PaymentDAL = new IOSS3.Item.SQLServerDAL.OrderPaymentInfo();
                    // The payment update runs before the order status test, as in the Gold branch,
                    // so a failed status test below leaves the payment already marked.
                    if (!itm_PaymentDAL.Update(paymentInfo))
                        return false;
                    #endregion
                    // Only orders in ToBePayment move on; any other status, including null,
                    // returns false.
                    if (orderInfo.Status != (int)(Arguments.Named.OrderStatus.ToBePayment))
                        return false;

                    #region UpdateSaleOrderInfo
                    // The order's own Status property is changed before the update, and that same
                    // value is then passed to the log.
                    orderInfo.Status = (int)Arguments.Named.OrderStatus.ToBeQA;
                    IOSS3.Item.SQLServerDAL.OrderInfo orderDAL = new IOSS3.Item.SQLServerDAL.OrderInfo();
                    // A failed order update returns false with the payment row already marked and
                    // no log written.
                    if (!orderDAL.Update(orderInfo))
                        return false;

                    // Status.Value cannot throw here because Status was just assigned. The
                    // operator name comes from the incoming payment, which was filled from
                    // operateuser at the top when one was given.
                    AddEpicPayLog(orderInfo.Guid, "确认付款", orderInfo.Status.Value, paymentinfo.OperateUserName);
                    #endregion

                    return true;
                }
                else
                    return false;
                #endregion
            }
        }

        #endregion 确认付款

        #region Gold

        /// <summary>
        /// 根据PaymentId查询出订单列表
        /// </summary>
        /// <param name="priceid"></param>
        /// <returns></returns>
        public IList<GoldSaleOrder> GetSaleOrderInfoByPaymentId(string priceid)
        {
            // A new list is returned in every case. It stays empty for a null or empty ID, a null
            // DataSet, no tables or an empty first table, so callers need no null check.
            IList<GoldSaleOrder> orderList = new List<GoldSaleOrder>();
            if (!string.IsNullOrEmpty(priceid))
            {
                // The DataSet holds orders in its first table and their payment rows in its
                // second, linked through the GuidOrder column.
                DataSet ds = SQLServerImp.SaleOrderOperation.Value.GetSaleOrderByPriceId(priceid);

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataRow[] rowPayArray;
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Rows with no usable Guid are skipped, since the Guid is the key used to
                        // find their payment rows.
                        if (dr["Guid"] != DBNull.Value && dr["Guid"] != null && !string.IsNullOrEmpty(dr["Guid"].ToString()))
                        {
                            // rowPayArray is reset for each order so that one order never takes
                            // the payment rows of the previous one.
                            rowPayArray = null;
                            if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                            {
                                // DataTable.Select filters the payment rows with a string
                                // expression that compares GuidOrder with the quoted text form of
                                // the order Guid.
                                rowPayArray = ds.Tables[1].Select("GuidOrder = '" + dr["Guid"].ToString() + "'");
                            }
                            // GetGoldSaleOrder returns null only for a null row, which a row from
                            // the Rows collection is not, but the test keeps nulls out of the
                            // list.
                            GoldSaleOrder saleorder = GetGoldSaleOrder(dr, rowPayArray);
                            if (saleorder != null)
                            {
                                orderList.Add(saleorder);
                            }
                        }
                    }
                }
            }
            return orderList;
        }
        /// <summary>
        /// Maps one order row and its payment rows to a GoldSaleOrder and returns null only for a
        /// null row. The required columns are read directly by name, so a result set lacking one of
        /// them throws. DBNull values fall back to zero, empty text, Guid.Empty, DateTime.MinValue
        /// or the No_Lock and No_Check states.
        /// </summary>
        private GoldSaleOrder GetGoldSaleOrder(DataRow dr, DataRow[] drsPay)
        {
            GoldSaleOrder goldSaleOrder = null;
            if (dr != null)
            {
                goldSaleOrder = new GoldSaleOrder();
                goldSaleOrder.BonusValue = dr["BonusValue"] != DBNull.Value ? Convert.ToDecimal(dr["BonusValue"].ToString()) : 0;
                goldSaleOrder.BrowserLanguage = dr["BrowserLanguage"] != DBNull.Value ? dr["BrowserLanguage"].ToString() : "";
                goldSaleOrder.CharacterName = dr["CharacterName"] != DBNull.Value ? dr["CharacterName"].ToString() : "";
                goldSaleOrder.Code = dr["Code"] != DBNull.Value ? dr["Code"].ToString() : "";
                goldSaleOrder.Comments = dr["Comments"] != DBNull.Value ? dr["Comments"].ToString() : "";
                goldSaleOrder.CreateIP = dr["CreateIP"] != DBNull.Value ? dr["CreateIP"].ToString() : "";
                goldSaleOrder.CreateTime = dr["CreateTime"] != DBNull.Value ? (DateTime)dr["CreateTime"] : DateTime.MinValue;
                goldSaleOrder.Email = dr["Email"] != DBNull.Value ? dr["Email"].ToString() : "";
                goldSaleOrder.FromUrl = dr["FromUrl"] != DBNull.Value ? dr["FromUrl"].ToString() : "";
                goldSaleOrder.Fullname = dr["Fullname"] != DBNull.Value ? dr["Fullname"].ToString() : "";
                goldSaleOrder.GameServerCode = dr["GameServerCode"] != DBNull.Value ? dr["GameServerCode"].ToString() : "";
                goldSaleOrder.GivenValue = dr["GivenValue"] != DBNull.Value ? Convert.ToDecimal(dr["GivenValue"].ToString()) : 0;
                goldSaleOrder.Guid = dr["Guid"] != DBNull.Value ? (Guid)dr["Guid"] : Guid.Empty;
                goldSaleOrder.LockStatus = dr["LockStatus"] != DBNull.Value ? (int)dr["LockStatus"] : (int)Arguments.Named.LockStatus.No_Lock;
                goldSaleOrder.LockUserName = dr["LockUserName"] != DBNull.Value ? dr["LockUserName"].ToString() : string.Empty;
                goldSaleOrder.LockUserCode = dr["LockUserCode"] != DBNull.Value ? dr["LockUserCode"].ToString() : string.Empty;
                goldSaleOrder.OrderCheckStatus = dr["OrderCheckStatus"] != DBNull.Value ? (int)dr["OrderCheckStatus"] : (int)Arguments.Named.OrderCheckStatus.No_Check;
                goldSaleOrder.OrderRate = dr["OrderRate"] != DBNull.Value ? Convert.ToDecimal(dr["OrderRate"].ToString()) : 0;
                goldSaleOrder.OrderRateName = dr["OrderRateName"] != DBNull.Value ? dr["OrderRateName"].ToString() : "";
                goldSaleOrder.OrderType = dr["OrderType"] != DBNull.Value ? (int)dr["OrderType"] : 0;
                goldSaleOrder.PayMethod = dr["PayMethod"] != DBNull.Value ? dr["PayMethod"].ToString() : "";
                goldSaleOrder.PhoneOne = dr["PhoneOne"] != DBNull.Value ? dr["PhoneOne"].ToString() : "";
                goldSaleOrder.PhoneTwo = dr["PhoneTwo"] != DBNull.Value ? dr["PhoneTwo"].ToString() : "";
                goldSaleOrder.ResendNumber = dr["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(dr["ResendNumber"].ToString()) : 0;
                goldSaleOrder.ResendGivenValue = dr["ResendGivenValue"] != DBNull.Value ? Convert.ToDecimal(dr["ResendGivenValue"].ToString()) : 0;
                goldSaleOrder.ResendStatus = dr["ResendStatus"] != DBNull.Value ? (int)dr["ResendStatus"] : 0;
                goldSaleOrder.SaleTotalPrice = dr["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dr["SaleTotalPrice"].ToString()) : 0;
                goldSaleOrder.SaleTotalValue = dr["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(dr["SaleTotalValue"].ToString()) : 0;
                goldSaleOrder.Status = dr["Status"] != DBNull.Value ? (int)dr["Status"] : 0;
                goldSaleOrder.WebSiteMark = dr["WebSiteMark"] != DBNull.Value ? dr["WebSiteMark"].ToString() : "";
                goldSaleOrder.TranStates = dr["TranStates"] != DBNull.Value ? (int)dr["TranStates"] : 0;
                // Prefixing "0" lets an empty or DBNull value parse. DBNull turns into an empty
                // string, so "0" parses to 0, while "5" becomes "05" and parses to 5.
                goldSaleOrder.ExtendFlags = int.Parse("0" + dr["ExtendFlags"]);
                // Concatenating with string.Empty turns DBNull into an empty string and any other
                // value into its text.
                goldSaleOrder.ExtendStatus = dr["ExtendStatus"] + string.Empty;
                goldSaleOrder.OnlineInfo = dr["OnlineInfo"] + string.Empty;
                goldSaleOrder.PromotionGuid = dr["PromotionGuid"] != DBNull.Value ? (Guid)dr["PromotionGuid"] : Guid.Empty;
                goldSaleOrder.PromotionType = dr["PromotionType"] != DBNull.Value ? (int)dr["PromotionType"] : 0;
                goldSaleOrder.IntroducerEmail = dr["IntroducerEmail"] != DBNull.Value ? dr["IntroducerEmail"].ToString() : string.Empty;
                goldSaleOrder.RelationShip = dr["RelationShip"] != DBNull.Value ? dr["RelationShip"].ToString() : string.Empty;
                goldSaleOrder.Evaluation = dr["Evaluation"] != DBNull.Value ? dr["Evaluation"].ToString() : string.Empty;
                goldSaleOrder.AdvertiseType = dr["AdvertiseType"] != DBNull.Value ? (int)dr["AdvertiseType"] : 0;
                decimal originTotalPrice = 0.00M;
                int gCOrderID = 0;
                // The columns from here to CountryCode are optional. Each is checked with
                // Columns.Contains first, so a result set without them still maps, and a value
                // that is missing, empty or unparseable gives 0 or an empty string.
                if (dr.Table.Columns.Contains("OriginTotalPrice") && dr["OriginTotalPrice"] != DBNull.Value && !string.IsNullOrEmpty(dr["OriginTotalPrice"].ToString()) && decimal.TryParse(dr["OriginTotalPrice"].ToString(), out originTotalPrice))
                {
                    goldSaleOrder.OriginTotalPrice = originTotalPrice;
                }
                else
                {
                    goldSaleOrder.OriginTotalPrice = 0.00M;
                }
                if (dr.Table.Columns.Contains("OriginMType") && dr["OriginMType"] != DBNull.Value)
                {
                    goldSaleOrder.OriginMType = dr["OriginMType"].ToString();
                }
                else
                {
                    goldSaleOrder.OriginMType = string.Empty;
                }
                if (dr.Table.Columns.Contains("GCOrderID") && dr["GCOrderID"] != DBNull.Value && !string.IsNullOrEmpty(dr["GCOrderID"].ToString()) && int.TryParse(dr["GCOrderID"].ToString(), out gCOrderID))
                {
                    goldSaleOrder.GCOrderID = gCOrderID;
                }
                else
                {
                    goldSaleOrder.GCOrderID = 0;
                }
                if (dr.Table.Columns.Contains("Address") && dr["Address"] != DBNull.Value)
                {
                    goldSaleOrder.Address = dr["Address"].ToString();
                }
                else
                {
                    goldSaleOrder.Address = string.Empty;
                }
                if (dr.Table.Columns.Contains("Country") && dr["Country"] != DBNull.Value)
                {
                    goldSaleOrder.Country = dr["Country"].ToString();
                }
                else
                {
                    goldSaleOrder.Country = string.Empty;
                }
                if (dr.Table.Columns.Contains("CountryCode") && dr["CountryCode"] != DBNull.Value)
                {
                    goldSaleOrder.CountryCode = dr["CountryCode"].ToString();
                }
                else
                {
                    goldSaleOrder.CountryCode = string.Empty;
                }
                #region paymentinfo

                // Only payment rows whose PriceStatus is exactly "525" are attached. Each match
                // builds a fresh PaymentPaypal, so when several rows match, the last one in the
                // array wins; with no match, PaymentInfo is not assigned here.
                if (drsPay != null && drsPay.Length > 0)
                {
                    foreach (DataRow row in drsPay)
                    {
                        if (row["PriceStatus"] != DBNull.Value && row["PriceStatus"] != null && !string.IsNullOrEmpty(row["PriceStatus"].ToString()) && row["PriceStatus"].ToString().Equals("525"))
                        {
                            goldSaleOrder.PaymentInfo = new PaymentPaypal();
                            goldSaleOrder.PaymentInfo.Guid = row["Guid"] != DBNull.Value ? (Guid)row["Guid"] : Guid.Empty;
                            goldSaleOrder.PaymentInfo.GuidOrder = row["GuidOrder"] != DBNull.Value ? (Guid)row["GuidOrder"] : Guid.Empty;
                            goldSaleOrder.PaymentInfo.Handing = row["Handing"] != DBNull.Value ? Convert.ToDecimal(row["Handing"].ToString()) : 0;
                            goldSaleOrder.PaymentInfo.Price = row["Price"] != DBNull.Value ? Convert.ToDecimal(row["Price"].ToString()) : 0;
                            goldSaleOrder.PaymentInfo.PriceAddress = row["PriceAddress"] != DBNull.Value ? row["PriceAddress"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceAddressChecked = row["PriceAddressChecked"] != DBNull.Value ? (int)row["PriceAddressChecked"] : 0;
                            goldSaleOrder.PaymentInfo.OperateTime = row["OperateTime"] != DBNull.Value ? (DateTime)row["OperateTime"] : DateTime.MinValue;
                            goldSaleOrder.PaymentInfo.OperateUserName = row["OperateUserName"] != DBNull.Value ? row["OperateUserName"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceCountry = row["PriceCountry"] != DBNull.Value ? row["PriceCountry"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceEmail = row["PriceEmail"] != DBNull.Value ? row["PriceEmail"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceEmailChecked = row["PriceEmailChecked"] != DBNull.Value ? (int)row["PriceEmailChecked"] : 0;
                            goldSaleOrder.PaymentInfo.PriceFax = row["PriceFax"] != DBNull.Value ? row["PriceFax"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceFullname = row["PriceFullname"] != DBNull.Value ? row["PriceFullname"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceId = row["PriceId"] != DBNull.Value ? row["PriceId"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceIP = row["PriceIP"] != DBNull.Value ? row["PriceIP"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PricePhone = row["PricePhone"] != DBNull.Value ? row["PricePhone"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceStatus = row["PriceStatus"] != DBNull.Value ? row["PriceStatus"].ToString() : "";
                            goldSaleOrder.PaymentInfo.PriceTime = row["PriceTime"] != DBNull.Value ? (DateTime)row["PriceTime"] : DateTime.MinValue;
                            goldSaleOrder.PaymentInfo.PriceZipCode = row["PriceZipCode"] != DBNull.Value ? row["PriceZipCode"].ToString() : "";
                            goldSaleOrder.PaymentInfo.CurrencyType = row["CurrencyType"] != DBNull.Value ? row["CurrencyType"].ToString() : string.Empty;
                            // RealAmount is cast straight to decimal, unlike Price and Handing,
                            // which are converted through their text, so this column must hold a
                            // decimal value.
                            goldSaleOrder.PaymentInfo.RealAmount = row["RealAmount"] != DBNull.Value ? (decimal)row["RealAmount"] : 0;
                            goldSaleOrder.PaymentInfo.CreditCardNumber = row["CreditCardNumber"] != DBNull.Value ? row["CreditCardNumber"].ToString() : string.Empty;
                        }
                    }
                }
                #endregion paymentinfo
            }
            return goldSaleOrder;
        }

        #endregion Gold

        #region IOSS

        /// <summary>
        /// 根据PaymentId查订单信息,返回一条订单数据
        /// </summary>
        /// <param name="paymentId"></param>
        /// <returns></returns>
        public Hashtable GetItemSaleOrderInfoByPaymentId(string paymentId)
        {
            // Three outcomes are possible: an empty Hashtable when the DataSet is null or has
            // fewer than two tables, null when either table has no rows, and otherwise a table
            // holding both the OrderInfo and PaymentInfo entries.
            Hashtable ht = new Hashtable();
            Itm_OrderInfo orderInfo = null;
            Itm_OrderPaymentInfo paymentInfo = null;
            IOSS3.Item.SQLServerDAL.OrderInfo itm_OrderDAL = new IOSS3.Item.SQLServerDAL.OrderInfo();
            DataSet ds = itm_OrderDAL.GetOrderInfoByPaymentId(paymentId);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 1)
            {
                // Only the first row of each table is used, and any further orders or payments for
                // the same ID are ignored.
                if (ds.Tables[0].Rows.Count == 0) return null;
                DataRow dr = ds.Tables[0].Rows[0];

                orderInfo = new Itm_OrderInfo();
                orderInfo.Guid = dr["Guid"] != DBNull.Value ? (Guid)dr["Guid"] : Guid.Empty;
                // The direct string, decimal and Guid casts need the columns to hold exactly those
                // types. The nullable fields keep DBNull as null rather than turning it into a
                // default.
                orderInfo.Code = dr["Code"] != DBNull.Value ? (string)dr["Code"] : null;
                orderInfo.ServerCode = dr["ServerCode"] != DBNull.Value ? (string)dr["ServerCode"] : null;
                orderInfo.CharName = dr["CharName"] != DBNull.Value ? (string)dr["CharName"] : null;
                orderInfo.CharLevel = dr["CharLevel"] == DBNull.Value ? (int?)null : (int?)dr["CharLevel"];
                orderInfo.AccountName = dr["AccountName"] != DBNull.Value ? (string)dr["AccountName"] : null;
                orderInfo.Password = dr["Password"] != DBNull.Value ? (string)dr["Password"] : null;
                orderInfo.FullName = dr["FullName"] != DBNull.Value ? (string)dr["FullName"] : null;
                orderInfo.Email = dr["Email"] != DBNull.Value ? (string)dr["Email"] : null;
                orderInfo.PhoneNum = dr["PhoneNum"] != DBNull.Value ? (string)dr["PhoneNum"] : null;
                orderInfo.Remark = dr["Remark"] != DBNull.Value ? (string)dr["Remark"] : null;
                orderInfo.PayMethod = dr["PayMethod"] != DBNull.Value ? (string)dr["PayMethod"] : null;
                orderInfo.TotalPrice = dr["TotalPrice"] == DBNull.Value ? (decimal?)null : (decimal?)dr["TotalPrice"];
                orderInfo.CreateTime = dr["CreateTime"] == DBNull.Value ? (DateTime?)null : (DateTime?)dr["CreateTime"];
                orderInfo.CreateIP = dr["CreateIP"] != DBNull.Value ? (string)dr["CreateIP"] : null;
                orderInfo.Status = dr["Status"] == DBNull.Value ? (int?)null : (int?)dr["Status"];
                orderInfo.StartTime = dr["StartTime"] == DBNull.Value ? (DateTime?)null : (DateTime?)dr["StartTime"];
                orderInfo.SupporterName = dr["SupporterName"] != DBNull.Value ? (string)dr["SupporterName"] : null;
                orderInfo.WebSiteMark = dr["WebSiteMark"] != DBNull.Value ? (string)dr["WebSiteMark"] : null;
                orderInfo.OperatorName = dr["OperatorName"] != DBNull.Value ? (string)dr["OperatorName"] : null;
                orderInfo.CharClass = dr["CharClass"] != DBNull.Value ? (string)dr["CharClass"] : null;
                orderInfo.Couponcode = dr["Couponcode"] != DBNull.Value ? (string)dr["Couponcode"] : null;
                orderInfo.Aftercouponprice = dr["Aftercouponprice"] != DBNull.Value ? (decimal)dr["Aftercouponprice"] : 0;
                orderInfo.Couponguid = dr["Couponguid"] != DBNull.Value ? (Guid)dr["Couponguid"] : Guid.Empty;
                orderInfo.FromUrl = dr["FromUrl"] != DBNull.Value ? (string)dr["FromUrl"] : null;
                // GCOrderID and OriginTotalPrice are assigned only when the value parses.
                // Otherwise the property keeps whatever the new Itm_OrderInfo started with.
                int gCOrderID = 0;
                if (dr["GCOrderID"] != DBNull.Value && int.TryParse(dr["GCOrderID"].ToString(), out gCOrderID))
                    orderInfo.GCOrderID = gCOrderID;
                orderInfo.Address = dr["Address"] != DBNull.Value ? (string)dr["Address"] : null;
                orderInfo.Country = dr["Country"] != DBNull.Value ? (string)dr["Country"] : null;
                orderInfo.CountryCode = dr["CountryCode"] != DBNull.Value ? (string)dr["CountryCode"] : null;
                decimal originTotalPrice = 0.0M;
                if (dr["OriginTotalPrice"] != DBNull.Value && decimal.TryParse(dr["OriginTotalPrice"].ToString(), out originTotalPrice))
                    orderInfo.OriginTotalPrice = originTotalPrice;
                orderInfo.OriginMType = dr["OriginMType"] != DBNull.Value ? (string)dr["OriginMType"] : null;
                // The order is added before the payment table is checked, but a missing payment
                // row below returns null and drops it.
                ht.Add("OrderInfo", orderInfo);

                if (ds.Tables[1].Rows.Count == 0) return null;
                dr = ds.Tables[1].Rows[0];
                paymentInfo = new Itm_OrderPaymentInfo();
                paymentInfo.Guid = dr["Guid"] != DBNull.Value ? (Guid)dr["Guid"] : Guid.Empty;
                paymentInfo.OrderGuid = dr["OrderGuid"] != DBNull.Value ? (Guid)dr["OrderGuid"] : Guid.Empty;
                paymentInfo.PaymentID = dr["PaymentID"] != DBNull.Value ? dr["PaymentID"].ToString() : null;
                paymentInfo.Price = dr["Price"] == DBNull.Value ? (decimal?)null : (decimal?)dr["Price"];
                paymentInfo.Handing = dr["Handing"] == DBNull.Value ? (decimal?)null : (decimal?)dr["Handing"];
                paymentInfo.PayTime = dr["PayTime"] == DBNull.Value ? (DateTime?)null : (DateTime?)dr["PayTime"];
                paymentInfo.Status = dr["Status"] != DBNull.Value ? dr["Status"].ToString() : null;
                paymentInfo.PaymentEmail = dr["PaymentEmail"] != DBNull.Value ? dr["PaymentEmail"].ToString() : null;
                paymentInfo.UserName = dr["UserName"] != DBNull.Value ? dr["UserName"].ToString() : null;
                paymentInfo.Country = dr["Country"] != DBNull.Value ? dr["Country"].ToString() : null;
                paymentInfo.PhoneNum = dr["PhoneNum"] != DBNull.Value ? dr["PhoneNum"].ToString() : null;
                paymentInfo.FaxNum = dr["FaxNum"] != DBNull.Value ? dr["FaxNum"].ToString() : null;
                paymentInfo.ZipCode = dr["ZipCode"] != DBNull.Value ? dr["ZipCode"].ToString() : null;
                paymentInfo.Address = dr["Address"] != DBNull.Value ? dr["Address"].ToString() : null;
                paymentInfo.EmailCheck = dr["EmailCheck"] == DBNull.Value ? (int?)null : (int?)dr["EmailCheck"];
                paymentInfo.AddressCheck = dr["AddressCheck"] == DBNull.Value ? (int?)null : (int?)dr["AddressCheck"];
                paymentInfo.CurrencyType = dr["CurrencyType"] != DBNull.Value ? dr["CurrencyType"].ToString() : null;
                paymentInfo.PaymentIP = dr["PaymentIP"] != DBNull.Value ? dr["PaymentIP"].ToString() : null;
                paymentInfo.OperatorName = dr["OperatorName"] != DBNull.Value ? dr["OperatorName"].ToString() : null;
                paymentInfo.OperatorTime = dr["OperatorTime"] == DBNull.Value ? (DateTime?)null : (DateTime?)dr["OperatorTime"];
                paymentInfo.ItemName = dr["ItemName"] != DBNull.Value ? dr["ItemName"].ToString() : null;
                paymentInfo.AccountValue = dr["AccountValue"] != DBNull.Value ? dr["AccountValue"].ToString() : null;
                paymentInfo.CreditCardType = dr["CreditCardType"] != DBNull.Value ? dr["CreditCardType"].ToString() : null;
                // ParentTxnId is loaded with the other fields because DocaptureGCSet sets it to
                // the incoming transaction ID and writes this whole object back through Update.
                paymentInfo.ParentTxnId = dr["ParentTxnId"] != DBNull.Value ? dr["ParentTxnId"].ToString() : null;
                ht.Add("PaymentInfo", paymentInfo);
            }
            return ht;
        }

        #endregion IOSS
    }
}
