/*
 * Turns the multi-table DataSet from the SQL Server data layer into one gold sale order entity.
 * The header comes from row 0 of table 0, the products from every row of table 1, and the
 * promotion from row 0 of table 2. When payment is requested, the payment comes from row 0 of
 * table 3, and the log rows then sit in table 4; otherwise the log rows sit in table 3. The two
 * visibility flags are only passed through to the data layer. Null cells become defaults, and the
 * method returns null when the header table has no rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using IDAL;
using DALFactory;
using System.Collections;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 金币销售订单数据操作
    /// </summary>
    public partial class Order : IBusiness.RemotingObject, IBusiness.Gold.Sale.IOrder
    {
        /// <summary>
        /// 获取订单详情
        /// </summary>
        /// <param name="orderGuid">订单主键guid</param>
        /// <returns>订单实体</returns>
        public Entity.GoldSaleOrder GetOrderDetails(Guid orderGuid, DateTime ordertime, bool selectlog, bool selectpayment, bool isCanSeeAll, bool isCanSeePayEmail)
        {
            //获取订单基本信息
            DataSet set = SQLServerImp.SaleOrderOperation.Value.GetOrderDetails(orderGuid, ordertime, selectlog, selectpayment, isCanSeeAll,isCanSeePayEmail);


            // With no header row there is no order to build, so the whole result is null rather
            // than an entity with empty parts.
            if (set == null || set.Tables == null || set.Tables[0] == null || set.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            else
            {

                //填充订单基本信息
                DataTable table = set.Tables[0];

                if (table == null || table.Rows.Count <= 0)
                {
                    return null;
                }
                else
                {
                    // Only the first header row is mapped, and any further rows are ignored. Each
                    // column follows the same pattern: DBNull gives a default of 0, empty text,
                    // DateTime.MinValue or Guid.Empty. Otherwise the value is cast directly or
                    // converted. A direct cast such as (int) or (Guid) needs the cell to hold
                    // exactly that CLR type, or it throws InvalidCastException.
                    Model.SaleOrderInfo info = new Model.SaleOrderInfo();

                    // The decimal fields go through the cell's string form and
                    // Convert.ToDecimal(string), so parsing follows the current thread culture
                    // rather than using the stored decimal directly.
                    info.BonusValue = table.Rows[0]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[0]["BonusValue"].ToString()) : 0;
                    info.BrowserLanguage = table.Rows[0]["BrowserLanguage"] != DBNull.Value ? table.Rows[0]["BrowserLanguage"].ToString() : "";
                    info.CharacterName = table.Rows[0]["CharacterName"] != DBNull.Value ? table.Rows[0]["CharacterName"].ToString() : "";
                    info.Code = table.Rows[0]["Code"] != DBNull.Value ? table.Rows[0]["Code"].ToString() : "";
                    info.Comments = table.Rows[0]["Comments"] != DBNull.Value ? table.Rows[0]["Comments"].ToString() : "";
                    info.CreateIP = table.Rows[0]["CreateIP"] != DBNull.Value ? table.Rows[0]["CreateIP"].ToString() : "";
                    info.CreateTime = table.Rows[0]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[0]["CreateTime"] : DateTime.MinValue;
                    info.Email = table.Rows[0]["Email"] != DBNull.Value ? table.Rows[0]["Email"].ToString() : "";
                    info.FromUrl = table.Rows[0]["FromUrl"] != DBNull.Value ? table.Rows[0]["FromUrl"].ToString() : "";
                    info.Fullname = table.Rows[0]["Fullname"] != DBNull.Value ? table.Rows[0]["Fullname"].ToString() : "";
                    info.GameServerCode = table.Rows[0]["GameServerCode"] != DBNull.Value ? table.Rows[0]["GameServerCode"].ToString() : "";
                    info.GivenValue = table.Rows[0]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[0]["GivenValue"].ToString()) : 0;
                    info.Guid = table.Rows[0]["Guid"] != DBNull.Value ? (Guid)table.Rows[0]["Guid"] : Guid.Empty;
                    info.LockStatus = table.Rows[0]["LockStatus"] != DBNull.Value ? (int)table.Rows[0]["LockStatus"] : 0;
                    info.LockUserName = table.Rows[0]["LockUserName"] != DBNull.Value ? table.Rows[0]["LockUserName"].ToString() : string.Empty;//LockUserName
                    info.LockUserCode = table.Rows[0]["LockUserCode"] != DBNull.Value ? table.Rows[0]["LockUserCode"].ToString() : string.Empty;//LockUserCode
                    info.OrderCheckStatus = table.Rows[0]["OrderCheckStatus"] != DBNull.Value ? (int)table.Rows[0]["OrderCheckStatus"] : 0;
                    info.OrderRate = table.Rows[0]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(table.Rows[0]["OrderRate"].ToString()) : 0;
                    info.OrderRateName = table.Rows[0]["OrderRateName"] != DBNull.Value ? table.Rows[0]["OrderRateName"].ToString() : "";
                    info.OrderType = table.Rows[0]["OrderType"] != DBNull.Value ? (int)table.Rows[0]["OrderType"] : 0;
                    info.PayMethod = table.Rows[0]["PayMethod"] != DBNull.Value ? table.Rows[0]["PayMethod"].ToString() : "";
                    info.PhoneOne = table.Rows[0]["PhoneOne"] != DBNull.Value ? table.Rows[0]["PhoneOne"].ToString() : "";
                    info.PhoneTwo = table.Rows[0]["PhoneTwo"] != DBNull.Value ? table.Rows[0]["PhoneTwo"].ToString() : "";
                    info.ResendNumber = table.Rows[0]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(table.Rows[0]["ResendNumber"].ToString()) : 0;
                    info.ResendGivenValue = table.Rows[0]["ResendGivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[0]["ResendGivenValue"].ToString()) : 0;
                    info.ResendStatus = table.Rows[0]["ResendStatus"] != DBNull.Value ? (int)table.Rows[0]["ResendStatus"] : 0;
                    info.SaleTotalPrice = table.Rows[0]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(table.Rows[0]["SaleTotalPrice"].ToString()) : 0;
                    info.SaleTotalValue = table.Rows[0]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[0]["SaleTotalValue"].ToString()) : 0;
                    info.Status = table.Rows[0]["Status"] != DBNull.Value ? (int)table.Rows[0]["Status"] : 0;
                    info.WebSiteMark = table.Rows[0]["WebSiteMark"] != DBNull.Value ? table.Rows[0]["WebSiteMark"].ToString() : "";
                    info.TranStates = table.Rows[0]["TranStates"] != DBNull.Value ? (int)table.Rows[0]["TranStates"] : 0;
                    // Prefixing "0" handles DBNull without a separate check. DBNull concatenates
                    // as empty text, so the string is "0" and the result is 0; a stored 5 becomes
                    // "05" and parses as 5.
                    info.ExtendFlags = int.Parse("0" + table.Rows[0]["ExtendFlags"]);

                    // Concatenating with string.Empty turns DBNull into "" (DBNull converts to
                    // empty text) and any other value into its ToString form, so the result is
                    // never null.
                    info.ExtendStatus = table.Rows[0]["ExtendStatus"] + string.Empty;


                    // Same null-to-empty conversion as ExtendStatus, so OnlineInfo is never null.
                    info.OnlineInfo = table.Rows[0]["OnlineInfo"] + string.Empty;

                    // The promotion guid and type on the header are mapped independently of table
                    // 2, so they can be set even when the promotion part ends up null.
                    info.PromotionGuid = table.Rows[0]["PromotionGuid"] != DBNull.Value ? (Guid)table.Rows[0]["PromotionGuid"] : Guid.Empty;
                    info.PromotionType = table.Rows[0]["PromotionType"] != DBNull.Value ? (int)table.Rows[0]["PromotionType"] : 0;

                    info.IntroducerEmail = table.Rows[0]["IntroducerEmail"] != DBNull.Value ? table.Rows[0]["IntroducerEmail"].ToString() : string.Empty;

                    info.RelationShip = table.Rows[0]["RelationShip"] != DBNull.Value ? table.Rows[0]["RelationShip"].ToString() : string.Empty;
                    info.Evaluation = table.Rows[0]["Evaluation"] != DBNull.Value ? table.Rows[0]["Evaluation"].ToString() : string.Empty;
                    info.AdvertiseType = table.Rows[0]["AdvertiseType"] != DBNull.Value ? (int)table.Rows[0]["AdvertiseType"] : 0;
                    //原币种交易量
                    decimal OT = 0.00M; int Gid = 0;
                    // This column is read only if the result set actually contains it. A missing
                    // column, DBNull, empty text or text that does not parse all give 0.00. For
                    // example "12.50" gives 12.50 and "abc" gives 0.00. OT starts at 0 and
                    // TryParse resets it to 0 on failure, so the else branch matches the failed
                    // parse.
                    if (table.Columns.Contains("OriginTotalPrice") && table.Rows[0]["OriginTotalPrice"] != DBNull.Value && !string.IsNullOrEmpty(table.Rows[0]["OriginTotalPrice"].ToString()) && decimal.TryParse(table.Rows[0]["OriginTotalPrice"].ToString(), out OT))
                    {
                        // OT holds the parsed value only when every test in the condition passed.
                        info.OriginTotalPrice = OT;
                    }
                    else
                    {
                        info.OriginTotalPrice = 0.00M;
                    }
                    // The column is optional, so a missing column and a DBNull cell both give an
                    // empty string instead of throwing.
                    if (table.Columns.Contains("OriginMType") && table.Rows[0]["OriginMType"] != DBNull.Value)
                    {
                        info.OriginMType = table.Rows[0]["OriginMType"].ToString();
                    }
                    else
                    {
                        info.OriginMType = string.Empty;
                    }
                    // GCOrderID is parsed with int.TryParse, so only whole-number text maps. "42"
                    // gives 42, while "42.0", empty text, DBNull or a missing column all give 0.
                    if (table.Columns.Contains("GCOrderID") && table.Rows[0]["GCOrderID"] != DBNull.Value && !string.IsNullOrEmpty(table.Rows[0]["GCOrderID"].ToString()) && int.TryParse(table.Rows[0]["GCOrderID"].ToString(), out Gid))
                    {
                        info.GCOrderID = Gid;
                    }
                    else
                    {
                        info.GCOrderID = 0;
                    }
                    // Same optional-column rule as OriginMType: a missing column or DBNull gives
                    // an empty address.
                    if (table.Columns.Contains("Address") && table.Rows[0]["Address"] != DBNull.Value)
                    {
                        info.Address = table.Rows[0]["Address"].ToString();
                    }
                    else
                    {
                        info.Address = string.Empty;
                    }
                    // Country follows the optional-column rule, so older or narrower result sets
                    // without it still map.
                    if (table.Columns.Contains("Country") && table.Rows[0]["Country"] != DBNull.Value)
                    {
                        info.Country = table.Rows[0]["Country"].ToString();
                    }
                    else
                    {
                        info.Country = string.Empty;
                    }
                    // CountryCode is read only when present and non-null, otherwise empty; it is
                    // filled separately from Country.
                    if (table.Columns.Contains("CountryCode") && table.Rows[0]["CountryCode"] != DBNull.Value)
                    {
                        info.CountryCode = table.Rows[0]["CountryCode"].ToString();
                    }
                    else
                    {
                        info.CountryCode = string.Empty;
                    }
                    
                    // The list starts empty but is replaced by null when table 1 has no rows.
                    // Callers therefore get null, not an empty list, for an order without
                    // products.
                    IList<Model.SaleOrderProduct> productlist = new List<Model.SaleOrderProduct>();

                    //填充订单商品
                    DataTable productTable = set.Tables[1];

                    if (productTable == null || productTable.Rows.Count <= 0)
                    {
                        productlist = null;
                    }
                    else
                    {
                        // One product is created per row, keeping the row order the query
                        // returned. Each row carries its own GuidOrder and nothing here checks it
                        // against the header guid.
                        for (int i = 0; i < productTable.Rows.Count; i++)
                        {
                            Model.SaleOrderProduct product = new Model.SaleOrderProduct();

                            // Products use the same DBNull-to-default rule as the header, with
                            // quantity and price going through Convert.ToDecimal on their string
                            // form.
                            product.CreateTime = productTable.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)productTable.Rows[i]["CreateTime"] : DateTime.MinValue;
                            product.Guid = productTable.Rows[i]["Guid"] != DBNull.Value ? (Guid)productTable.Rows[i]["Guid"] : Guid.Empty;
                            product.GuidOrder = productTable.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)productTable.Rows[i]["GuidOrder"] : Guid.Empty;
                            product.ProductName = productTable.Rows[i]["ProductName"] != DBNull.Value ? productTable.Rows[i]["ProductName"].ToString() : "";
                            product.ProductNumber = productTable.Rows[i]["ProductNumber"] != DBNull.Value ? Convert.ToDecimal(productTable.Rows[i]["ProductNumber"].ToString()) : 0;
                            product.ProductPrice = productTable.Rows[i]["ProductPrice"] != DBNull.Value ? Convert.ToDecimal(productTable.Rows[i]["ProductPrice"].ToString()) : 0;

                            // The list is only ever added to in this branch, where it is still the
                            // non-null list created above.
                            productlist.Add(product);
                        }
                    }
                    //填充订单活动信息
                    DataTable dt = set.Tables[2];
                    // An instance is created up front and set to null when table 2 has no rows, so
                    // a missing promotion shows up as null on the entity.
                    Model.SaleOrderPromotion promotion = new Model.SaleOrderPromotion();
                    if (dt == null || dt.Rows.Count <= 0)
                    {
                        promotion = null;
                    }
                    else
                    {
                        // Only row 0 of the promotion table is used.
                        promotion.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;//Guid
                        // Unlike the header, the promotion amounts are cast straight to decimal.
                        // The cells must hold CLR decimal values, since a double or int would
                        // throw InvalidCastException here.
                        promotion.BonusEnjoy = dt.Rows[0]["BonusEnjoy"] != DBNull.Value ? (decimal)dt.Rows[0]["BonusEnjoy"] : 0;
                        promotion.BonusValues = dt.Rows[0]["BonusValues"] != DBNull.Value ? (decimal)dt.Rows[0]["BonusValues"] : 0;
                        // CouponCode is cast straight to string, which works for string cells;
                        // DBNull is caught first by the check.
                        promotion.CouponCode = dt.Rows[0]["CouponCode"] != DBNull.Value ? (string)dt.Rows[0]["CouponCode"] : string.Empty;
                        promotion.CouponEnjoy = dt.Rows[0]["CouponEnjoy"] != DBNull.Value ? (decimal)dt.Rows[0]["CouponEnjoy"] : 0;
                        promotion.CouponStatus = dt.Rows[0]["CouponStatus"] != DBNull.Value ? (int)dt.Rows[0]["CouponStatus"] : 0;
                        promotion.CouponValue = dt.Rows[0]["CouponValue"] != DBNull.Value ? (decimal)dt.Rows[0]["CouponValue"] : 0;
                        promotion.SpecialEnjoy = dt.Rows[0]["SpecialEnjoy"] != DBNull.Value ? (decimal)dt.Rows[0]["SpecialEnjoy"] : 0;
                        promotion.SpecialPrice = dt.Rows[0]["SpecialPrice"] != DBNull.Value ? (decimal)dt.Rows[0]["SpecialPrice"] : 0;
                        promotion.SpecialValue = dt.Rows[0]["SpecialValue"] != DBNull.Value ? (decimal)dt.Rows[0]["SpecialValue"] : 0;
                    }
                    //填充订单支付信息


                    Model.PaymentPaypal paypal = new Model.PaymentPaypal();

                    // Table 3 is read as the payment table only when payment was requested.
                    // Without that flag the payment part is null and table 3 holds the log
                    // instead, as the index choice below relies on.
                    if (selectpayment)
                    {
                        // A payment table that is present but empty gives a null payment, the same
                        // result as not asking for payment at all.
                        DataTable addtable = set.Tables[3];

                        if (addtable == null || addtable.Rows.Count <= 0)
                        {
                            paypal = null;
                        }
                        else
                        {
                            // Only row 0 is mapped, with the same DBNull-to-default rule. Handing
                            // and Price go through Convert.ToDecimal on their string form, while
                            // RealAmount further down is a direct decimal cast.
                            paypal.Guid = addtable.Rows[0]["Guid"] != DBNull.Value ? (Guid)addtable.Rows[0]["Guid"] : Guid.Empty;
                            paypal.GuidOrder = addtable.Rows[0]["GuidOrder"] != DBNull.Value ? (Guid)addtable.Rows[0]["GuidOrder"] : Guid.Empty;
                            paypal.Handing = addtable.Rows[0]["Handing"] != DBNull.Value ? Convert.ToDecimal(addtable.Rows[0]["Handing"].ToString()) : 0;
                            paypal.Price = addtable.Rows[0]["Price"] != DBNull.Value ? Convert.ToDecimal(addtable.Rows[0]["Price"].ToString()) : 0;
                            paypal.PriceAddress = addtable.Rows[0]["PriceAddress"] != DBNull.Value ? addtable.Rows[0]["PriceAddress"].ToString() : "";
                            // The two checked flags are cast straight to int, so their cells must
                            // hold 32-bit integers.
                            paypal.PriceAddressChecked = addtable.Rows[0]["PriceAddressChecked"] != DBNull.Value ? (int)addtable.Rows[0]["PriceAddressChecked"] : 0;
                            paypal.OperateTime = addtable.Rows[0]["OperateTime"] != DBNull.Value ? (DateTime)addtable.Rows[0]["OperateTime"] : DateTime.MinValue;
                            paypal.OperateUserName = addtable.Rows[0]["OperateUserName"] != DBNull.Value ? addtable.Rows[0]["OperateUserName"].ToString() : "";
                            paypal.PriceCountry = addtable.Rows[0]["PriceCountry"] != DBNull.Value ? addtable.Rows[0]["PriceCountry"].ToString() : "";
                            paypal.PriceEmail = addtable.Rows[0]["PriceEmail"] != DBNull.Value ? addtable.Rows[0]["PriceEmail"].ToString() : "";
                            paypal.PriceEmailChecked = addtable.Rows[0]["PriceEmailChecked"] != DBNull.Value ? (int)addtable.Rows[0]["PriceEmailChecked"] : 0;
                            paypal.PriceFax = addtable.Rows[0]["PriceFax"] != DBNull.Value ? addtable.Rows[0]["PriceFax"].ToString() : "";
                            paypal.PriceFullname = addtable.Rows[0]["PriceFullname"] != DBNull.Value ? addtable.Rows[0]["PriceFullname"].ToString() : "";
                            paypal.PriceId = addtable.Rows[0]["PriceId"] != DBNull.Value ? addtable.Rows[0]["PriceId"].ToString() : "";
                            paypal.PriceIP = addtable.Rows[0]["PriceIP"] != DBNull.Value ? addtable.Rows[0]["PriceIP"].ToString() : "";
                            paypal.PricePhone = addtable.Rows[0]["PricePhone"] != DBNull.Value ? addtable.Rows[0]["PricePhone"].ToString() : "";
                            paypal.PriceStatus = addtable.Rows[0]["PriceStatus"] != DBNull.Value ? addtable.Rows[0]["PriceStatus"].ToString() : "";
                            // DBNull times fall back to DateTime.MinValue, which callers can test
                            // to tell that no payment time was recorded.
                            paypal.PriceTime = addtable.Rows[0]["PriceTime"] != DBNull.Value ? (DateTime)addtable.Rows[0]["PriceTime"] : DateTime.MinValue;
                            paypal.PriceZipCode = addtable.Rows[0]["PriceZipCode"] != DBNull.Value ? addtable.Rows[0]["PriceZipCode"].ToString() : "";
                            paypal.CurrencyType = addtable.Rows[0]["CurrencyType"] != DBNull.Value ? addtable.Rows[0]["CurrencyType"].ToString() : string.Empty;
                            // RealAmount is a direct decimal cast, so a non-decimal cell type
                            // throws instead of converting.
                            paypal.RealAmount = addtable.Rows[0]["RealAmount"] != DBNull.Value ? (decimal)addtable.Rows[0]["RealAmount"] : 0;
                            // The card number is copied as stored. The data layer received the
                            // visibility flags, so what reaches this column depends on that query.
                            paypal.CreditCardNumber = addtable.Rows[0]["CreditCardNumber"] != DBNull.Value ? addtable.Rows[0]["CreditCardNumber"].ToString() : string.Empty;
                        }
                    }
                    else
                    {
                        paypal = null;
                    }
                    // The list becomes null when logs were not requested or when the log table is
                    // empty, so callers must handle null rather than an empty list.
                    IList<Model.SaleOrderLog> logList = new List<Model.SaleOrderLog>();
                    //获取订单日志列表
                    if (selectlog)
                    {
                        // The empty table is replaced at once; the real log table is picked by
                        // whether the payment table took index 3.
                        DataTable logTable = new DataTable();
                        // With payment requested the layout is header, products, promotion,
                        // payment, log, so the log is at index 4; without it the log moves up to
                        // index 3.
                        if (selectpayment) logTable = set.Tables[4];
                        else logTable = set.Tables[3];
                        if (logTable == null || logTable.Rows.Count <= 0)
                        {
                            logList = null;
                        }
                        else
                        {
                            // Every log row becomes one entry, in query order, with DBNull mapped
                            // to defaults as elsewhere.
                            for (int i = 0; i < logTable.Rows.Count; i++)
                            {
                                Model.SaleOrderLog log = new Model.SaleOrderLog();

                                log.CreateTime = logTable.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)logTable.Rows[i]["CreateTime"] : DateTime.MinValue;
                                log.CreateUserCode = logTable.Rows[i]["CreateUserCode"] != DBNull.Value ? logTable.Rows[i]["CreateUserCode"].ToString() : "";
                                log.CreateUsername = logTable.Rows[i]["CreateUsername"] != DBNull.Value ? logTable.Rows[i]["CreateUsername"].ToString() : "";
                                log.Guid = logTable.Rows[i]["Guid"] != DBNull.Value ? (Guid)logTable.Rows[i]["Guid"] : Guid.Empty;
                                log.GuidOrder = logTable.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)logTable.Rows[i]["GuidOrder"] : Guid.Empty;
                                log.OrderTime = logTable.Rows[i]["OrderTime"] != DBNull.Value ? (DateTime)logTable.Rows[i]["OrderTime"] : DateTime.MinValue;
                                // LogConetent is the column and property name used by the row and
                                // the model, so both sides must keep this spelling.
                                log.LogConetent = logTable.Rows[i]["LogConetent"] != DBNull.Value ? logTable.Rows[i]["LogConetent"].ToString() : "";
                                // OrderStatus and State are direct int casts, so their cells must
                                // hold 32-bit integers.
                                log.OrderStatus = logTable.Rows[i]["OrderStatus"] != DBNull.Value ? (int)logTable.Rows[i]["OrderStatus"] : 0;
                                log.State = logTable.Rows[i]["State"] != DBNull.Value ? (int)logTable.Rows[i]["State"] : 0;

                                logList.Add(log);
                            }
                        }
                    }
                    else
                    {
                        // With logs not requested, the log list is null, the same as when the log
                        // table is empty.
                        logList = null;
                    }

                    // The entity is built from the header plus four parts, and any of payment,
                    // products, logs or promotion may be null depending on the flags and the rows
                    // returned.
                    return new Entity.GoldSaleOrder(info, paypal, productlist, logList, promotion);
                }

            }

        }
    }
}
