/*
 * Turns the data layer's sale-order query results into model objects and moves orders between two
 * status values. GetOrderDetails reads a multi-table DataSet whose table positions depend on the
 * selectpayment and selectlog flags, and packs the header, products, promotion, payment and log
 * into one Entity.GoldSaleOrder. setSendGiveCHX and recSendGiveCHX share one sequence: check the
 * lock owner, write the new status, and then, only when Common.RunAtForm is set, send mail, notify
 * CRM and refresh the cache. The remaining static methods check their arguments, call
 * SQLServerImp.SaleOrderOperation or Saleanalyse, and return null rather than an empty result when
 * nothing comes back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Arguments;
using BLL.CRM;
using static BLL.DAL;
using IBusiness;
using IBusiness.Gold.Sale;
using Model;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 订单
    /// </summary>
    public partial class Order : RemotingObject, IOrder
    {
        #region Public

        /// <summary>
        /// 明细
        /// </summary>
        /// <param name="orderGuid">订单Guid</param>
        /// <param name="ordertime">时间</param>
        /// <param name="selectlog">查询订单日志</param>
        /// <param name="selectpayment">查询订单详细</param>
        /// <param name="isCanSeeAll">是否能看到保密的字段信息(电话、支付方式、客户邮箱、姓名、账号、角色名、账号)</param>
        /// <param name="isCanSeePayEmail">是否能看到支付邮箱、银行卡信息</param>
        /// <param name="isBF2009">该订单是否关联赛季</param>
        /// <returns></returns>
        public Entity.GoldSaleOrder GetOrderDetails(Guid orderGuid, DateTime ordertime, bool selectlog, bool selectpayment, bool isCanSeeAll, bool isCanSeePayEmail, bool isBF2009)
        {
            // The returned DataSet is read by position. Table 0 is the order header, 1 the
            // products and 2 the promotion. When selectpayment is true, table 3 is the payment and
            // the log follows at 4. Otherwise the log sits at 3. The stored query must keep this
            // layout, or the code below reads the wrong table.
            System.Data.DataSet ds = SQLServerImp.SaleOrderOperation.Value.GetOrderDetails(orderGuid,ordertime, selectlog, selectpayment, isCanSeeAll, isCanSeePayEmail,isBF2009);
            // A missing DataSet or an empty header table makes the whole method return null, so
            // callers get no partial entity for an unknown order. The guid and time together pick
            // the order.
            if (ds == null || ds.Tables == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count <= 0)
                return null;
            System.Data.DataTable dt = ds.Tables[0];
            if (dt == null || dt.Rows.Count <= 0)
                return null;
            // Left unassigned here because both branches below set it: a filled list, or null when
            // the product table has no rows.
            IList<SaleOrderProduct> productlist;

            SaleOrderInfo sInfo = new SaleOrderInfo();
            // Only row 0 of the header table is used. Every column below must exist by that exact
            // name, or the DataRow indexer throws ArgumentException. Numeric columns read through
            // ToString and Convert.ToDecimal accept any numeric column type. A NULL column becomes
            // 0, "" or a minimum value instead of staying null.
            sInfo.BonusValue = dt.Rows[0]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["BonusValue"].ToString()) : 0;
            sInfo.BrowserLanguage = dt.Rows[0]["BrowserLanguage"] != DBNull.Value ? dt.Rows[0]["BrowserLanguage"].ToString() : "";
            sInfo.CharacterName = dt.Rows[0]["CharacterName"] != DBNull.Value ? dt.Rows[0]["CharacterName"].ToString() : "";
            sInfo.Code = dt.Rows[0]["Code"] != DBNull.Value ? dt.Rows[0]["Code"].ToString() : "";
            sInfo.Comments = dt.Rows[0]["Comments"] != DBNull.Value ? dt.Rows[0]["Comments"].ToString() : "";
            sInfo.CreateIP = dt.Rows[0]["CreateIP"] != DBNull.Value ? dt.Rows[0]["CreateIP"].ToString() : "";
            // Columns read with a direct cast such as (DateTime), (int) or (Guid) are unboxed. The
            // database column must already have exactly that CLR type, or the cast throws
            // InvalidCastException. The Convert.ToDecimal fields are more tolerant.
            sInfo.CreateTime = dt.Rows[0]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[0]["CreateTime"] : DateTime.MinValue;
            sInfo.Email = dt.Rows[0]["Email"] != DBNull.Value ? dt.Rows[0]["Email"].ToString() : "";
            sInfo.FromUrl = dt.Rows[0]["FromUrl"] != DBNull.Value ? dt.Rows[0]["FromUrl"].ToString() : "";
            sInfo.Fullname = dt.Rows[0]["Fullname"] != DBNull.Value ? dt.Rows[0]["Fullname"].ToString() : "";
            sInfo.GameServerCode = dt.Rows[0]["GameServerCode"] != DBNull.Value ? dt.Rows[0]["GameServerCode"].ToString() : "";
            sInfo.GivenValue = dt.Rows[0]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["GivenValue"].ToString()) : 0;
            sInfo.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
            sInfo.LockStatus = dt.Rows[0]["LockStatus"] != DBNull.Value ? (int)dt.Rows[0]["LockStatus"] : 0;
            sInfo.LockUserName = dt.Rows[0]["LockUserName"] != DBNull.Value ? dt.Rows[0]["LockUserName"].ToString() : string.Empty;
            sInfo.LockUserCode = dt.Rows[0]["LockUserCode"] != DBNull.Value ? dt.Rows[0]["LockUserCode"].ToString() : string.Empty;
            sInfo.OrderCheckStatus = dt.Rows[0]["OrderCheckStatus"] != DBNull.Value ? (int)dt.Rows[0]["OrderCheckStatus"] : 0;
            sInfo.OrderRate = dt.Rows[0]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["OrderRate"].ToString()) : 0;
            sInfo.OrderRateName = dt.Rows[0]["OrderRateName"] != DBNull.Value ? dt.Rows[0]["OrderRateName"].ToString() : "";
            sInfo.OrderType = dt.Rows[0]["OrderType"] != DBNull.Value ? (int)dt.Rows[0]["OrderType"] : 0;
            sInfo.PayMethod = dt.Rows[0]["PayMethod"] != DBNull.Value ? dt.Rows[0]["PayMethod"].ToString() : "";
            sInfo.PhoneOne = dt.Rows[0]["PhoneOne"] != DBNull.Value ? dt.Rows[0]["PhoneOne"].ToString() : "";
            sInfo.PhoneTwo = dt.Rows[0]["PhoneTwo"] != DBNull.Value ? dt.Rows[0]["PhoneTwo"].ToString() : "";
            sInfo.ResendNumber = dt.Rows[0]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["ResendNumber"].ToString()) : 0;
            sInfo.ResendGivenValue = dt.Rows[0]["ResendGivenValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["ResendGivenValue"].ToString()) : 0;
            sInfo.ResendStatus = dt.Rows[0]["ResendStatus"] != DBNull.Value ? (int)dt.Rows[0]["ResendStatus"] : 0;
            sInfo.SaleTotalPrice = dt.Rows[0]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["SaleTotalPrice"].ToString()) : 0;
            sInfo.SaleTotalValue = dt.Rows[0]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["SaleTotalValue"].ToString()) : 0;
            sInfo.Status = dt.Rows[0]["Status"] != DBNull.Value ? (int)dt.Rows[0]["Status"] : 0;
            sInfo.WebSiteMark = dt.Rows[0]["WebSiteMark"] != DBNull.Value ? dt.Rows[0]["WebSiteMark"].ToString() : "";
            sInfo.TranStates = dt.Rows[0]["TranStates"] != DBNull.Value ? (int)dt.Rows[0]["TranStates"] : 0;
            // Prefixing "0" turns a DBNull, which prints as an empty string, into "0" and so into
            // 0. A stored 5 becomes "05" and parses as 5. A negative value would produce text like
            // "0-3", which int.Parse rejects with FormatException.
            sInfo.ExtendFlags = int.Parse("0" + dt.Rows[0]["ExtendFlags"]);
            // Concatenating with string.Empty maps DBNull to "" and any other value to its
            // ToString text, so these two fields are never null.
            sInfo.ExtendStatus = dt.Rows[0]["ExtendStatus"] + string.Empty;
            sInfo.OnlineInfo = dt.Rows[0]["OnlineInfo"] + string.Empty;
            sInfo.PromotionGuid = dt.Rows[0]["PromotionGuid"] != DBNull.Value ? (Guid)dt.Rows[0]["PromotionGuid"] : Guid.Empty;
            sInfo.PromotionType = dt.Rows[0]["PromotionType"] != DBNull.Value ? (int)dt.Rows[0]["PromotionType"] : 0;
            sInfo.IntroducerEmail = dt.Rows[0]["IntroducerEmail"] != DBNull.Value ? dt.Rows[0]["IntroducerEmail"].ToString() : string.Empty;
            sInfo.RelationShip = dt.Rows[0]["RelationShip"] != DBNull.Value ? dt.Rows[0]["RelationShip"].ToString() : string.Empty;
            sInfo.Evaluation = dt.Rows[0]["Evaluation"] != DBNull.Value ? dt.Rows[0]["Evaluation"].ToString() : string.Empty;
            // Unlike the other money fields, this one is unboxed straight to decimal, so the
            // column must be a decimal SQL type.
            sInfo.OriginalPrice = dt.Rows[0]["OriginalPrice"] != DBNull.Value ? (decimal)dt.Rows[0]["OriginalPrice"] : new decimal(0);
            sInfo.AdvertiseType = dt.Rows[0]["AdvertiseType"] != DBNull.Value ? (int)dt.Rows[0]["AdvertiseType"] : 0;
            //产品
            productlist = new List<SaleOrderProduct>();
            // Table 1 holds the order's product lines. When it has no rows, the list handed to the
            // entity is null, not an empty list, so consumers must check for null before
            // iterating.
            System.Data.DataTable dtProduct = ds.Tables[1];
            if (dtProduct == null || dtProduct.Rows.Count <= 0)
                productlist = null;
            else
            {
                // One SaleOrderProduct is built per row, in the row order the query returns. Rows
                // are not filtered or de-duplicated here.
                for (int i = 0; i < dtProduct.Rows.Count; i++)
                {
                    SaleOrderProduct product = new SaleOrderProduct();
                    product.CreateTime = dtProduct.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dtProduct.Rows[i]["CreateTime"] : DateTime.MinValue;
                    product.Guid = dtProduct.Rows[i]["Guid"] != DBNull.Value ? (Guid)dtProduct.Rows[i]["Guid"] : Guid.Empty;
                    product.GuidOrder = dtProduct.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dtProduct.Rows[i]["GuidOrder"] : Guid.Empty;
                    product.ProductName = dtProduct.Rows[i]["ProductName"] != DBNull.Value ? dtProduct.Rows[i]["ProductName"].ToString() : "";
                    product.ProductNumber = dtProduct.Rows[i]["ProductNumber"] != DBNull.Value ? Convert.ToDecimal(dtProduct.Rows[i]["ProductNumber"].ToString()) : 0;
                    product.ProductPrice = dtProduct.Rows[i]["ProductPrice"] != DBNull.Value ? Convert.ToDecimal(dtProduct.Rows[i]["ProductPrice"].ToString()) : 0;
                    productlist.Add(product);
                }
            }
            //活动订单记录
            System.Data.DataTable dtPromotion = ds.Tables[2];
            // Only the first row of the promotion table is read, even if the query returns more.
            // With no rows the promotion passed on is null.
            SaleOrderPromotion promotion = new SaleOrderPromotion();
            if (dtPromotion == null || dtPromotion.Rows.Count <= 0)
                promotion = null;
            else
            {
                // Every promotion field uses a direct cast: Guid, decimal, string and int. The
                // column types must match exactly, and NULLs fall back to Guid.Empty, 0 or
                // string.Empty.
                promotion.Guid = dtPromotion.Rows[0]["Guid"] != DBNull.Value ? (Guid)dtPromotion.Rows[0]["Guid"] : Guid.Empty;
                promotion.BonusEnjoy = dtPromotion.Rows[0]["BonusEnjoy"] != DBNull.Value ? (decimal)dtPromotion.Rows[0]["BonusEnjoy"] : 0;
                promotion.BonusValues = dtPromotion.Rows[0]["BonusValues"] != DBNull.Value ? (decimal)dtPromotion.Rows[0]["BonusValues"] : 0;
                promotion.CouponCode = dtPromotion.Rows[0]["CouponCode"] != DBNull.Value ? (string)dtPromotion.Rows[0]["CouponCode"] : string.Empty;
                promotion.CouponEnjoy = dtPromotion.Rows[0]["CouponEnjoy"] != DBNull.Value ? (decimal)dtPromotion.Rows[0]["CouponEnjoy"] : 0;
                promotion.CouponStatus = dtPromotion.Rows[0]["CouponStatus"] != DBNull.Value ? (int)dtPromotion.Rows[0]["CouponStatus"] : 0;
                promotion.CouponValue = dtPromotion.Rows[0]["CouponValue"] != DBNull.Value ? (decimal)dtPromotion.Rows[0]["CouponValue"] : 0;
                promotion.SpecialEnjoy = dtPromotion.Rows[0]["SpecialEnjoy"] != DBNull.Value ? (decimal)dtPromotion.Rows[0]["SpecialEnjoy"] : 0;
                promotion.SpecialPrice = dtPromotion.Rows[0]["SpecialPrice"] != DBNull.Value ? (decimal)dtPromotion.Rows[0]["SpecialPrice"] : 0;
                promotion.SpecialValue = dtPromotion.Rows[0]["SpecialValue"] != DBNull.Value ? (decimal)dtPromotion.Rows[0]["SpecialValue"] : 0;
            }
            //支付信息
            PaymentPaypal payment = new PaymentPaypal();
            // The payment table exists in the DataSet only when selectpayment was passed to the
            // query. Without the flag, payment is set to null and no table is read, so asking for
            // Tables[3] for payment would pick up the log instead.
            if (selectpayment)
            {
                // An empty payment table also yields a null payment, so a null payment can mean
                // either "not requested" or "no payment row".
                System.Data.DataTable dtPayment = ds.Tables[3];
                if (dtPayment == null || dtPayment.Rows.Count <= 0)
                    payment = null;
                else
                {
                    // Only the first payment row is mapped. Which fields hold real values, rather
                    // than masked or empty ones, depends on the isCanSeeAll and isCanSeePayEmail
                    // flags passed to the query.
                    payment.Guid = dtPayment.Rows[0]["Guid"] != DBNull.Value ? (Guid)dtPayment.Rows[0]["Guid"] : Guid.Empty;
                    payment.GuidOrder = dtPayment.Rows[0]["GuidOrder"] != DBNull.Value ? (Guid)dtPayment.Rows[0]["GuidOrder"] : Guid.Empty;
                    payment.Handing = dtPayment.Rows[0]["Handing"] != DBNull.Value ? Convert.ToDecimal(dtPayment.Rows[0]["Handing"].ToString()) : 0;
                    payment.Price = dtPayment.Rows[0]["Price"] != DBNull.Value ? Convert.ToDecimal(dtPayment.Rows[0]["Price"].ToString()) : 0;
                    payment.PriceAddress = dtPayment.Rows[0]["PriceAddress"] != DBNull.Value ? dtPayment.Rows[0]["PriceAddress"].ToString() : "";
                    payment.PriceAddressChecked = dtPayment.Rows[0]["PriceAddressChecked"] != DBNull.Value ? (int)dtPayment.Rows[0]["PriceAddressChecked"] : 0;
                    payment.OperateTime = dtPayment.Rows[0]["OperateTime"] != DBNull.Value ? (DateTime)dtPayment.Rows[0]["OperateTime"] : DateTime.MinValue;
                    payment.OperateUserName = dtPayment.Rows[0]["OperateUserName"] != DBNull.Value ? dtPayment.Rows[0]["OperateUserName"].ToString() : "";
                    payment.PriceCountry = dtPayment.Rows[0]["PriceCountry"] != DBNull.Value ? dtPayment.Rows[0]["PriceCountry"].ToString() : "";
                    payment.PriceEmail = dtPayment.Rows[0]["PriceEmail"] != DBNull.Value ? dtPayment.Rows[0]["PriceEmail"].ToString() : "";
                    payment.PriceEmailChecked = dtPayment.Rows[0]["PriceEmailChecked"] != DBNull.Value ? (int)dtPayment.Rows[0]["PriceEmailChecked"] : 0;
                    payment.PriceFax = dtPayment.Rows[0]["PriceFax"] != DBNull.Value ? dtPayment.Rows[0]["PriceFax"].ToString() : "";
                    payment.PriceFullname = dtPayment.Rows[0]["PriceFullname"] != DBNull.Value ? dtPayment.Rows[0]["PriceFullname"].ToString() : "";
                    payment.PriceId = dtPayment.Rows[0]["PriceId"] != DBNull.Value ? dtPayment.Rows[0]["PriceId"].ToString() : "";
                    payment.PriceIP = dtPayment.Rows[0]["PriceIP"] != DBNull.Value ? dtPayment.Rows[0]["PriceIP"].ToString() : "";
                    payment.PricePhone = dtPayment.Rows[0]["PricePhone"] != DBNull.Value ? dtPayment.Rows[0]["PricePhone"].ToString() : "";
                    payment.PriceStatus = dtPayment.Rows[0]["PriceStatus"] != DBNull.Value ? dtPayment.Rows[0]["PriceStatus"].ToString() : "";
                    payment.PriceTime = dtPayment.Rows[0]["PriceTime"] != DBNull.Value ? (DateTime)dtPayment.Rows[0]["PriceTime"] : DateTime.MinValue;
                    payment.PriceZipCode = dtPayment.Rows[0]["PriceZipCode"] != DBNull.Value ? dtPayment.Rows[0]["PriceZipCode"].ToString() : "";
                    payment.CurrencyType = dtPayment.Rows[0]["CurrencyType"] != DBNull.Value ? dtPayment.Rows[0]["CurrencyType"].ToString() : string.Empty;
                    // RealAmount is unboxed straight to decimal, while Handing and Price go
                    // through Convert.ToDecimal. Only this column needs an exact decimal type.
                    payment.RealAmount = dtPayment.Rows[0]["RealAmount"] != DBNull.Value ? (decimal)dtPayment.Rows[0]["RealAmount"] : 0;
                    payment.CreditCardNumber = dtPayment.Rows[0]["CreditCardNumber"] != DBNull.Value ? dtPayment.Rows[0]["CreditCardNumber"].ToString() : string.Empty;
                }
            }
            else payment = null;

            //订单日志
            IList<SaleOrderLog> logList = new List<SaleOrderLog>();
            // The log is mapped only when selectlog is set. Otherwise, and when the log table is
            // empty, logList is null.
            if (selectlog)
            {
                // The new DataTable is replaced on the next line in both branches.
                System.Data.DataTable dtlog = new System.Data.DataTable();
                // The log table index moves with the payment flag. With payment requested, the log
                // follows it at 4; without it, the log takes position 3.
                if (selectpayment) dtlog = ds.Tables[4];
                else dtlog = ds.Tables[3];
                if (dtlog == null || dtlog.Rows.Count <= 0)
                    logList = null;
                else
                {
                    // Each log row becomes a SaleOrderLog, in query order. Note that the column
                    // name LogConetent is used as spelled, so it must match the database column
                    // exactly.
                    for (int i = 0; i < dtlog.Rows.Count; i++)
                    {
                        SaleOrderLog log = new SaleOrderLog();
                        log.CreateTime = dtlog.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dtlog.Rows[i]["CreateTime"] : DateTime.MinValue;
                        log.CreateUserCode = dtlog.Rows[i]["CreateUserCode"] != DBNull.Value ? dtlog.Rows[i]["CreateUserCode"].ToString() : "";
                        log.CreateUsername = dtlog.Rows[i]["CreateUsername"] != DBNull.Value ? dtlog.Rows[i]["CreateUsername"].ToString() : "";
                        log.Guid = dtlog.Rows[i]["Guid"] != DBNull.Value ? (Guid)dtlog.Rows[i]["Guid"] : Guid.Empty;
                        log.GuidOrder = dtlog.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dtlog.Rows[i]["GuidOrder"] : Guid.Empty;
                        log.OrderTime = dtlog.Rows[i]["OrderTime"] != DBNull.Value ? (DateTime)dtlog.Rows[i]["OrderTime"] : DateTime.MinValue;
                        log.LogConetent = dtlog.Rows[i]["LogConetent"] != DBNull.Value ? dtlog.Rows[i]["LogConetent"].ToString() : "";
                        log.OrderStatus = dtlog.Rows[i]["OrderStatus"] != DBNull.Value ? (int)dtlog.Rows[i]["OrderStatus"] : 0;
                        log.State = dtlog.Rows[i]["State"] != DBNull.Value ? (int)dtlog.Rows[i]["State"] : 0;
                        logList.Add(log);
                    }
                }
            }
            else
                logList = null;
            // Any of payment, productlist, logList and promotion may be null here, so code that
            // reads these parts of the entity must check each one.
            Entity.GoldSaleOrder result = new Entity.GoldSaleOrder(sInfo, payment, productlist, logList, promotion);
            return result;
        }

        /// <summary>
        /// 标记为“已发送给俄方”的订单
        /// </summary>
        /// <param name="orderguid">订单Guid</param>
        /// <param name="operater">操作人</param>
        /// <returns></returns>
        public static bool setSendGiveCHX(Guid orderguid, Entity.SysUser operater)
        {
            // A missing operator is refused before any database read.
            if (operater == null) return false;
            // The current row is loaded first. Its LockUserCode decides who may change the order,
            // and its Status is kept as the old value for the mail step.
            SaleOrderInfo orderInfo = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);
            if (orderInfo == null) return false;
            // Only the user who holds the order's lock may change its status. A different or empty
            // lock code returns false with nothing written.
            if (orderInfo.LockUserCode != operater.UserCode) return false;

            // The Hashtable maps column keys from ARule.SaleOrderInfo to new values, so only the
            // Status column is sent to UpdateSaleOrderInfo.
            Hashtable htValue = new Hashtable();
            htValue.Add(ARule.SaleOrderInfo.Status, (int)Named.SaleOrderStatus.HaveSendedGiveCHX);
            // A failed update stops here, so no mail, CRM call or cache change happens for a
            // status that was not stored.
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(htValue, orderguid))
                return false;
            // Outside the form context the database change alone counts as success. Mail, CRM and
            // the cache are skipped, yet true is still returned.
            if (!Common.RunAtForm)
                return true;
            // orderInfo.Status still holds the pre-update status at this point, because the
            // in-memory object is changed only afterwards. The mail therefore gets both the old
            // and the new status. Moving the assignment above this call would pass the new status
            // twice.
            SentMail(orderInfo, orderInfo.Status, Named.SaleOrderStatus.HaveSendedGiveCHX, null, 0);
            //CRM
            if (Common.RunAtCrm)
            {
                // The CRM side receives only the guid and new status. Its outcome does not change
                // the return value.
                CRMOrderInfo crmorderinfo = new CRMOrderInfo();
                crmorderinfo.Guid = orderInfo.Guid;
                crmorderinfo.Status = (int)Named.SaleOrderStatus.HaveSendedGiveCHX;
                CRMOrderCall.OrderOperate(crmorderinfo);
            }
            // The loaded object is updated in memory after the mail and CRM steps, so the cache
            // receives the row with its new status.
            orderInfo.Status = (int)Arguments.Named.SaleOrderStatus.HaveSendedGiveCHX;
            // Runs after the database update succeeded, so the cache is never given a status the
            // database did not accept.
            CacheManager.GoldSaleOrderSendingUpdate(orderInfo);
            return true;
        }

        /// <summary>
        /// 标记为“已收到CHX货清点提交”的订单
        /// </summary>
        /// <param name="orderguid">订单Guid</param>
        /// <param name="operater">操作人</param>
        /// <returns></returns>
        public static bool recSendGiveCHX(Guid orderguid, Entity.SysUser operater)
        {
            // Same sequence as setSendGiveCHX, but with HaveOrderReceipt as the target status. The
            // operator must be present and must be the current lock holder.
            if (operater == null) return false;
            SaleOrderInfo orderInfo = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);
            if (orderInfo == null) return false;
            if (orderInfo.LockUserCode != operater.UserCode) return false;

            Hashtable htValue = new Hashtable();
            // Only Status is written. No check is made on which status the order had before.
            htValue.Add(ARule.SaleOrderInfo.Status, (int)Named.SaleOrderStatus.HaveOrderReceipt);
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(htValue, orderguid))
                return false;
            if (!Common.RunAtForm)
                return true;
            // orderInfo.Status is still the old status here, and the new one is passed separately.
            // This relies on the in-memory update coming later.
            SentMail(orderInfo, orderInfo.Status, Named.SaleOrderStatus.HaveOrderReceipt, null, 0);
            //CRM
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorderinfo = new CRMOrderInfo();
                crmorderinfo.Guid = orderInfo.Guid;
                crmorderinfo.Status = (int)Named.SaleOrderStatus.HaveOrderReceipt;
                CRMOrderCall.OrderOperate(crmorderinfo);
            }
            // The status is set only after mail and CRM have read the old value, and before the
            // cache refresh that needs the new one.
            orderInfo.Status = (int)Arguments.Named.SaleOrderStatus.HaveOrderReceipt;
            CacheManager.GoldSaleOrderSendingUpdate(orderInfo);
            return true;
        }

        /// <summary>
        /// Returns the raw DataSet from StatOrderInfo as object, or null when either key is
        /// missing, the table is null, or the query returns nothing.
        /// </summary>
        public static object OrderMonthlyStat(Hashtable ht)
        {
            string sitemark = string.Empty;
            DateTime datetime = default(DateTime);

            // Both "sitemark" and "datetime" must be present. The "datetime" value must be a boxed
            // DateTime, or the cast throws.
            if (ht != null && ht.Contains("sitemark") && ht.Contains("datetime"))
            {
                sitemark = ht["sitemark"].ToString();
                datetime = (DateTime)ht["datetime"];

                // AddMonths keeps the day where it can and clamps it otherwise, so day 31 plus one
                // month lands on the last day of a shorter month. The query receives the reference
                // date, one month later and two months earlier, as three separate bounds.
                DateTime nextmonth = datetime.AddMonths(1);  //下个月
                DateTime mbefore = datetime.AddMonths(-2);  //隔2个月

                System.Data.DataSet ds = SQLServerImp.SaleOrderOperation.Value.StatOrderInfo(sitemark, datetime, nextmonth, mbefore);
                if (ds != null)
                    return ds;
            }
            return null;
        }

        /// <summary>
        /// 金币销售收益分析
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public static IList<SaleOrderInfo> SaleGoldYieldAnalysis(Hashtable ht)
        {
            // All four keys must be present, or null is returned. ht itself must not be null,
            // because Contains is called on it directly.
            if (!ht.Contains("StartTime") || !ht.Contains("EndTime") || !ht.Contains("CouponCode") || !ht.Contains("ManagerGuid"))
                return null;
            // The values are cast to DateTime and Guid by unboxing, so callers must store those
            // exact types. CouponCode is taken through ToString.
            DateTime StartTime = (DateTime)ht["StartTime"];
            DateTime EndTime = (DateTime)ht["EndTime"];
            string CouponCode = ht["CouponCode"].ToString();
            Guid ManagerGuid = (Guid)ht["ManagerGuid"];
            System.Data.DataTable dt = SQLServerImp.SaleOrderOperation.Value.SaleGoldYield(StartTime, EndTime, ManagerGuid, CouponCode);
            // No rows, or a null table, gives null instead of an empty list.
            if (dt == null || dt.Rows.Count == 0) return null;
            IList<SaleOrderInfo> models = new List<SaleOrderInfo>();
            // One SaleOrderInfo is built per row. Unlike GetOrderDetails, a NULL column here
            // leaves the property at the value the new object already has, rather than setting ""
            // or 0.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SaleOrderInfo model = new SaleOrderInfo();
                if (dt.Rows[i]["Guid"] != DBNull.Value) model.Guid = (Guid)dt.Rows[i]["Guid"];
                if (dt.Rows[i]["WebSiteMark"] != DBNull.Value) model.WebSiteMark = (string)dt.Rows[i]["WebSiteMark"];
                if (dt.Rows[i]["Code"] != DBNull.Value) model.Code = (string)dt.Rows[i]["Code"];
                if (dt.Rows[i]["PhoneOne"] != DBNull.Value) model.PhoneOne = dt.Rows[i]["PhoneOne"].ToString();
                if (dt.Rows[i]["Fullname"] != DBNull.Value) model.Fullname = dt.Rows[i]["Fullname"].ToString();
                if (dt.Rows[i]["PayMethod"] != DBNull.Value) model.PayMethod = dt.Rows[i]["PayMethod"].ToString();
                // The payer email column priceEmail is stored in Comments, not Email. The real
                // Email column is mapped on the next line, so readers of this list find the payer
                // email under Comments.
                if (dt.Rows[i]["priceEmail"] != DBNull.Value) model.Comments = dt.Rows[i]["priceEmail"].ToString();
                if (dt.Rows[i]["Email"] != DBNull.Value) model.Email = dt.Rows[i]["Email"].ToString();
                if (dt.Rows[i]["GameServerCode"] != DBNull.Value) if (dt.Rows[i]["GameServerCode"] != DBNull.Value) model.GameServerCode = (string)dt.Rows[i]["GameServerCode"];
                if (dt.Rows[i]["CharacterName"] != DBNull.Value) model.CharacterName = dt.Rows[i]["CharacterName"].ToString();
                if (dt.Rows[i]["CreateIP"] != DBNull.Value) model.CreateIP = dt.Rows[i]["CreateIP"].ToString();
                if (dt.Rows[i]["BrowserLanguage"] != DBNull.Value) model.BrowserLanguage = dt.Rows[i]["BrowserLanguage"].ToString();
                if (dt.Rows[i]["FromUrl"] != DBNull.Value) model.FromUrl = dt.Rows[i]["FromUrl"].ToString();
                if (dt.Rows[i]["SaleTotalValue"] != DBNull.Value) model.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : 0;
                if (dt.Rows[i]["SaleTotalPrice"] != DBNull.Value) model.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalPrice"] : 0;
                if (dt.Rows[i]["BonusValue"] != DBNull.Value) model.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value ? (decimal)dt.Rows[i]["BonusValue"] : 0;
                if (dt.Rows[i]["GivenValue"] != DBNull.Value) model.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["GivenValue"] : 0;
                if (dt.Rows[i]["ResendNumber"] != DBNull.Value) model.ResendNumber = dt.Rows[i]["ResendNumber"] != DBNull.Value ? (decimal)dt.Rows[i]["ResendNumber"] : 0;
                if (dt.Rows[i]["PhoneTwo"] != DBNull.Value) model.PhoneTwo = dt.Rows[i]["PhoneTwo"].ToString();
                if (dt.Rows[i]["ResendStatus"] != DBNull.Value) model.ResendStatus = (int)dt.Rows[i]["ResendStatus"];
                if (dt.Rows[i]["LockStatus"] != DBNull.Value) model.LockStatus = (int)dt.Rows[i]["LockStatus"];
                if (dt.Rows[i]["LockUserCode"] != DBNull.Value) model.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                if (dt.Rows[i]["LockUserName"] != DBNull.Value) model.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                if (dt.Rows[i]["OrderType"] != DBNull.Value) model.OrderType = (int)dt.Rows[i]["OrderType"];
                if (dt.Rows[i]["OrderCheckStatus"] != DBNull.Value) model.OrderCheckStatus = (int)dt.Rows[i]["OrderCheckStatus"];
                if (dt.Rows[i]["CreateTime"] != DBNull.Value) model.CreateTime = (DateTime)dt.Rows[i]["CreateTime"];
                if (dt.Rows[i]["Status"] != DBNull.Value) model.Status = (int)dt.Rows[i]["Status"];
                if (dt.Rows[i]["ResendGivenValue"] != DBNull.Value) model.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["ResendGivenValue"] : 0;
                if (dt.Rows[i]["PromotionGuid"] != DBNull.Value) model.PromotionGuid = dt.Rows[i]["PromotionGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["PromotionGuid"] : Guid.Empty;
                if (dt.Rows[i]["PromotionType"] != DBNull.Value) model.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? (int)dt.Rows[i]["PromotionType"] : 0;
                // LocalPriceTime is filled only by this query. GetOrderDetails does not set it.
                if (dt.Rows[i]["LocalPriceTime"] != DBNull.Value) model.LocalPriceTime = (DateTime)dt.Rows[i]["LocalPriceTime"];
                if (dt.Rows[i]["TranStates"] != DBNull.Value) model.TranStates = (int)dt.Rows[i]["TranStates"];
                // These four fields are assigned unconditionally. The "0" prefix and the
                // string.Empty concatenation turn DBNull into 0 and "", but the columns must still
                // exist in the result set.
                model.ExtendFlags = int.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                model.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;
                model.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                // CouponCode is set to string.Empty on NULL, unlike most fields in this loop, so
                // it is never left unset.
                model.CouponCode = dt.Rows[i]["CouponCode"] != DBNull.Value ? dt.Rows[i]["CouponCode"].ToString() : string.Empty;
                models.Add(model);
            }
            // The list keeps the query's row order and holds one entry per returned row.
            return models;
        }

        /// <summary>
        /// 商城会员订单信息
        /// </summary>
        /// <param name="goldorderguid"></param>
        /// <returns></returns>
        public static Dictionary<string, object> PlayerOrderGet(Guid goldorderguid)
        {
            // Guid.Empty is refused without a lookup.
            if (goldorderguid == Guid.Empty) return null;
            // The empty-dictionary check below turns both a null and an empty result into null, so
            // callers only ever see null or a dictionary with at least one entry.
            Dictionary<string, object> Dictionary = Saleanalyse.PlayerOrderGet(goldorderguid);
            if (Dictionary != null && Dictionary.Count > 0)
                return Dictionary;
            else return null;
        }

        /// <summary>
        /// 获取上次订单截止日期
        /// </summary>
        /// <param name="playerguid"></param>
        /// <returns></returns>
        public static Dictionary<string, object> PlayerOldOrderGet(Guid playerguid)
        {
            // Same contract as PlayerOrderGet, keyed by the player guid and calling
            // PlayerOlderOrderGet in Saleanalyse.
            if (playerguid == Guid.Empty) return null;
            Dictionary<string, object> Dictionary = Saleanalyse.PlayerOlderOrderGet(playerguid);
            if (Dictionary != null && Dictionary.Count > 0)
                return Dictionary;
            else return null;
        }

        /// <summary>
        /// 搜素相似订单
        /// <para>返回是否有相似订单，0：无；1：有；2：有未审批</para>
        /// </summary>
        /// <param name="guidlist">订单Guid</param>
        /// <returns>0：无；1：有；2：有未审</returns>
        public static int SearchUnusualOrder(IList<Guid> guidlist)
        {
            // Passes the list straight through. The 0, 1 or 2 result is whatever
            // SearchUnusualOrder in the data layer returns, without any mapping here.
            return SQLServerImp.SaleOrderOperation.Value.SearchUnusualOrder(guidlist);
        }

        /// <summary>
        /// 添加角色操作日志
        /// </summary>
        /// <returns></returns>
        public static bool GoldCharacterLogAdd(CharacterLog log)
        {
            // A log needs its own Guid and an OrderGuid. Otherwise false is returned without
            // calling the data layer.
            if (log == null || log.Guid == Guid.Empty || log.OrderGuid == Guid.Empty) return false;
            // Returns the data layer's result unchanged.
            bool bResult = SQLServerImp.SaleOrderOperation.Value.GoldCharacterLogAdd(log);
            return bResult;
        }


        #endregion
    }
}
