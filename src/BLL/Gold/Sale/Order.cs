/*
 * Creates and changes game-gold sale orders, and reacts to automatic payment check results. Add,
 * Edit and SetExtendStatus first write the order through SaleOrderOperation. Only if that write
 * succeeds and Common.RunAtForm is set do they go on to move the order between the CacheManager
 * status lists (new, sending, problem, wait-check), raise Trigger events, send mail and add
 * SaleOrderLog rows. Add also prices promotions and coupons before it saves, and pushes the order
 * to CRM when Common.RunAtCrm is also set. Edit reloads the stored order so it can log field
 * changes and take the order off its old status list before placing it on the new one.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PickGold;
using PickGold.Database;
using BLL.CRM.Event;
using BLL.Event;
using static Arguments.Named;
using BLL.Sys;
using SynchroMessageQueue.Message;
using Model;
using Arguments;
using Entity;
using BLL.Gold.Stock;
using static BLL.DAL;
using SQLServerImp;
using System.Web;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 销售订单
    /// </summary>
    [Serializable]
    public partial class Order : IBusiness.RemotingObject, IBusiness.Gold.Sale.IOrder
    {
        /// <summary>
        /// 订单
        /// </summary>
        private static Order _Value;

        /// <summary>
        /// 订单
        /// </summary>
        public static Order Value
        {
            get
            {
                // The shared instance is made on first read, and Value then keeps returning it.
                // The AutoCheck callback logs through this instance too.
                if (_Value == null)
                    _Value = new Order();
                return _Value;
            }
        }

        /// <summary>
        /// Runs once, before Order is first used. The callback is attached only if
        /// AutoCheck.Running is true at that moment, so a check started later never reaches this
        /// class.
        /// </summary>
        static Order()
        {
            AutoCheck.CheckCallback callback =
                new AutoCheck.CheckCallback(AutoCheck_CheckComplete);
            if (AutoCheck.Running) AutoCheck.CheckComplete += callback;
        }

        /// <summary>
        /// Runs when the automatic payment check reports on an order. Only orders still pending
        /// after their payment are touched, so a result arriving after staff have already moved the order
        /// changes nothing.
        /// </summary>
        private static void AutoCheck_CheckComplete(Guid orderguid, bool isok)
        {
            // Reloads the order from the database, because the status test below must use the
            // stored status and not the caller's copy. An unknown guid ends the handler with
            // nothing written or logged.
            Model.SaleOrderInfo o = SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);
            if (o == null) return;
            if (o.Status != (int)Named.SaleOrderStatus.待处理) 
                return;

            Hashtable ht;
            if (isok)
            {
                ht = new Hashtable();
                ht.Add(ARule.SaleOrderInfo.Status, (int)Named.SaleOrderStatus.发货中);
                ht.Add(ARule.SaleOrderInfo.LockStatus, 0);
                ht.Add(ARule.SaleOrderInfo.LockUserCode, string.Empty);
                ht.Add(ARule.SaleOrderInfo.LockUserName, string.Empty);
                // Status and lock are cleared in one update. If it fails, nothing else happens: no
                // mail, no cache move and no log.
                if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(ht, orderguid))
                    return;
                // Mail is sent before o.Status is overwritten on the next line, so SentMail gets
                // 待处理 as the old status and 发货中 as the new one.
                if (Common.RunAtForm)
                    SentMail(o, o.Status, (int)Named.SaleOrderStatus.发货中);
                o.Status = (int)Named.SaleOrderStatus.发货中;
                o.LockStatus = 0;
                o.LockUserCode = string.Empty;
                o.LockUserName = string.Empty;
                CacheManager.GoldSaleOrderSendingInsert(o);
            }
            else
            {
                // A failed check writes nothing to the database. It only clears the lock on the
                // in-memory copy and puts that copy back on the new-order cache list.
                o.LockStatus = 0;
                o.LockUserCode = string.Empty;
                o.LockUserName = string.Empty;
                CacheManager.GoldSaleOrderNewInsert(o);
            }
            // The log's status is the one the order ends in: 发货中 on success, otherwise 待处理. No
            // operator is passed.
            Model.SaleOrderLog l = new Model.SaleOrderLog();
            l.CreateTime = DateTime.Now;
            l.Guid = PickGold.Database.Common.NewDateCombine().Value;
            l.GuidOrder = orderguid;
            l.OrderStatus = isok ?
                (int)Named.SaleOrderStatus.发货中 : (int)Named.SaleOrderStatus.待处理;
            l.LogConetent = "接口付款" + (isok ? " 自动验证通过" : " 自动验证未通过");
            Order.Value.LogAdd(l, null);
        }

        #region IBusiness.Gold.Sale.IOrder 成员

        /// <summary>
        /// 发布销售订单
        /// </summary>
        /// <param name="order">销售订单详细</param>
        /// <param name="operateuser">操作人,没有传空</param>
        /// <returns>返回是否发布成功</returns>
        public bool Add(Entity.GoldSaleOrder order , Entity.SysUser operateuser )
        {
            // A missing order or product list returns false before anything is priced or saved.
            if (order == null) return false;
            if (order.Product == null) return false;
            object info = null;
            // Promotion pricing changes fields on order and order.Promotion before the save below.
            // The special-price or bonus object kept in info is used again after the save.
            if (order.Promotion != null)
            {
                order.PromotionType = (int)PromotionType.促销规则;
                // Special pricing is tried first. The bonus list is fetched only when the server
                // has no special price, so one order never gets both.
                info = Product.GetSpecialInfo(order.WebSiteMark, order.GameServerCode);
                if (info == null)
                    info = Product.GetBonusList(order.WebSiteMark, order.GameServerCode);
                Model.SaleCouponInfo coupon = null;

                // A coupon is looked up only for a non-null, non-empty code. Otherwise coupon
                // stays null and the coupon branches below are skipped.
                if (order.Promotion.CouponCode != null)
                {
                    if (order.Promotion.CouponCode != string.Empty)
                    {
                        coupon = Coupon.GetInfo(order.Promotion.CouponCode, String.Empty, order.WebSiteMark, order.GameServerCode);
                    }

                }


                decimal productnumber = 0;
                decimal totalnumber = 0;
                // Sums quantity and price over all product lines. For lines of 4 and 6 units
                // priced 20 and 30, productnumber is 10 and totalnumber is 50.
                for (int i = 0; i < order.Product.Count; i++)
                {
                    productnumber += order.Product[i].ProductNumber;
                    totalnumber += order.Product[i].ProductPrice;
                }

                decimal productcountnumber = productnumber;
                decimal productcounttotal = totalnumber;

                // The first SpecialValue units cost SpecialPrice each, and any extra units keep
                // the order's average unit price. With 10 units, total 50, SpecialValue 4 and
                // SpecialPrice 2, the total is (10−4)×(50/10)+2×4 = 38. With SpecialValue 12 it is
                // 10×2 = 20.
                if (info is Model.SalePriceSpecial)
                {
                    Model.SalePriceSpecial special = (Model.SalePriceSpecial)info;
                    if (special.SpecialValue >= productnumber)
                        productcounttotal = productnumber * special.SpecialPrice;
                    else
                        productcounttotal = (productnumber - special.SpecialValue) * 
                            (totalnumber / productnumber)
                            + (special.SpecialPrice * special.SpecialValue);

                    // PromotionType is built by adding flags: 促销规则 first, then 一口价 or 赠送, then 优惠券
                    // if a coupon applies.
                    order.PromotionType += (int)PromotionType.一口价;
                    order.PromotionGuid = special.Guid;
                }
                else if (info is IList<Model.SaleProductBonus>)
                {
                    // Each product line's BonusGuid is checked against every bonus entry, and
                    // every match adds its BonusValues. The sum goes into BonusValue and is added
                    // to the counted quantity.
                    decimal productcountbonus = 0;
                    IList<Model.SaleProductBonus> bonuslist =
                        (IList<Model.SaleProductBonus>)info;
                    for (int i = 0; i < order.Product.Count; i++)
                    {
                        for (int j = 0; j < bonuslist.Count; j++)
                        {
                            if (order.Product[i].BonusGuid == bonuslist[j].Guid)
                                productcountbonus += bonuslist[j].BonusValues;
                        }
                    }
                    productcountnumber += productcountbonus;
                    order.PromotionType += (int)PromotionType.赠送;
                    order.BonusValue = productcountbonus;
                }
                // Whichever branch ran, PromotionGuid ends as the promotion's own Guid.
                order.PromotionGuid = order.Promotion.Guid;
                // For a price coupon, a percentage wins over a fixed value. 10% on a total of 50
                // gives 5 off, so productcounttotal drops by 5. That is 33 after the special price
                // in the example above.
                if (coupon != null && coupon.DiscountType == (int)LPDiscountType.Price)
                {
                    if (coupon.CouponPercent > 0)
                    {
                        order.Promotion.CouponEnjoy = totalnumber * (coupon.CouponPercent) / 100;
                        order.Promotion.CouponValue = totalnumber * (coupon.CouponPercent) / 100;
                        productcounttotal -= order.Promotion.CouponEnjoy;
                    }
                    else if (coupon.CouponValue > 0)
                    {
                        order.Promotion.CouponValue = coupon.CouponValue;
                        order.Promotion.CouponEnjoy = coupon.CouponValue;
                        productcounttotal -= coupon.CouponValue;
                    }
                    order.PromotionType += (int)PromotionType.优惠券;
                    // SaleTotalPrice is replaced only in this price-coupon branch. In every other
                    // case the caller's value stays.
                    order.SaleTotalPrice = productcounttotal;
                }
                else if (coupon != null && coupon.DiscountType == (int)LPDiscountType.Number)
                {
                    if (coupon.CouponPercent > 0)
                    {
                        order.Promotion.CouponEnjoy = productnumber * (coupon.CouponPercent) / 100;
                        order.Promotion.CouponValue = productnumber * (coupon.CouponPercent) / 100;
                        productcountnumber += order.Promotion.CouponEnjoy;
                    }
                    else if (coupon.CouponValue > 0)
                    {
                        order.Promotion.CouponEnjoy = coupon.CouponValue;
                        order.Promotion.CouponValue = coupon.CouponValue;
                        productcountnumber += order.Promotion.CouponEnjoy;
                    }
                    order.PromotionType += (int)PromotionType.优惠券;
                }
                else
                {
                    // With no usable coupon, PromotionType is set to 活动 alone, and the flags added
                    // above are replaced.
                    order.PromotionType = (int)PromotionType.活动;
                }
            }
            // A missing creation time is filled with UTC plus a fixed eight hours.
            if (order.CreateTime == DateTime.MinValue) order.CreateTime = DateTime.UtcNow.AddHours(8);
            // A new order keeps 风险订单 if the caller set it. Any other status is forced to 待付款.
            order.Status = order.Status == (int)Named.SaleOrderStatus.风险订单 ?
                order.Status : (int)Named.SaleOrderStatus.待付款;

            // The server item id comes from the game-server cache, which is only consulted when
            // running as the form host. An unknown server code leaves GameServerID as given.
            if (Common.RunAtForm)
            {
                Model.GameServerInfo server =
                    CacheManager.GameServerInfo.GetServer(order.GameServerCode);
                if (server != null) order.GameServerID = server.ItemID;
            }

            // Saves the order and its product lines together. If this fails, false is returned
            // before the promotion, the special or coupon stock, mail and caches are touched.
            if (!SaleOrderOperation.Value.SaleOrderAdd(order, order.Product))

                return false;

            if (order.Promotion != null)
            {
                // The special-price and coupon updates below run only if the promotion row was
                // inserted.
                bool rel = SaleOrderOperation.Value.InsertSaleOrderPromotion(order.Promotion);
                if (rel)
                {
                    if (info is Model.SalePriceSpecial)
                    {
                        Hashtable ht = new Hashtable();
                        Model.SalePriceSpecial special = (Model.SalePriceSpecial)info;
                        // Lowers the remaining special quantity by the quantity this order used.
                        // With 50 left and a promotion SpecialValue of 3, 47 is stored.
                        ht.Add(ARule.SalePriceSpecial.SpecialValue, special.SpecialValue - order.Promotion.SpecialValue);
                        ht.Add(ARule.SalePriceSpecial.Guid, special.Guid);
                        SaleProductPrice.UpdateSalePriceSpecial(ht, special.Guid);
                    }
                    if (order.Promotion.CouponCode != null)
                    {
                        if (order.Promotion.CouponCode != string.Empty)
                        {
                            Model.SaleCouponInfo coupon =
                            SaleProductPrice.SelectSaleCouponInfo(order.Promotion.CouponCode);

                            // The coupon is read again by code. It is marked 禁用 in IsUse only
                            // while its CouponStatus is 1.
                            if (coupon != null && coupon.CouponStatus == 1)
                            {
                                Hashtable ht = new Hashtable();
                                ht.Add(ARule.SaleCouponInfo.IsUse, (int)State.禁用);
                                SaleProductPrice.UpdateSaleCouponInfo(ht, coupon.Guid);
                            }
                        }
                    }
                }
            }

            #region 发送预付款付款邮件

            // Outside the form host, a saved order returns true here, so no mail, cache list, CRM
            // push or log entry follows.
            if (!Common.RunAtForm) return true;
            SentMail(order, (int)Named.SaleOrderStatus.待付款, (int)order.Status, "最新订单");

            #endregion

            // Places the new order on the cache list, or raises the trigger event, that matches
            // its status.
            switch ((Named.SaleOrderStatus)order.Status)
            {
                case Named.SaleOrderStatus.待付款:
                    CDelegate<object, Model.SaleOrderInfo> d = 
                        new CDelegate<object, Model.SaleOrderInfo>(new HNoReturnDelegate<Model.SaleOrderInfo>(Order_Add), order);
                    Trigger.RaiseSend(d);
                    break;
                case Named.SaleOrderStatus.待处理:
                    CacheManager.GoldSaleOrderNewInsert(order);
                    break;
                case Named.SaleOrderStatus.发货中:
                    Stock.Product.ValueChange("15995", order.GameServerCode);
                    CacheManager.GoldSaleOrderSendingInsert(order);
                    // Reports the order's sale quantity as a positive change for its game server.
                    // Edit reports the same amount as a negative change when an order leaves 发货中.
                    var ht = new Dictionary<string, object>();
                    ht.Add("GameServerCode", order.GameServerCode);
                    ht.Add("SaleValue", order.SaleTotalValue);
                    Trigger.SysSaleOrderValueCall(Event.EventType.Add, ht);
                    break;
                case Named.SaleOrderStatus.问题:
                    CacheManager.GoldSaleOrderProblemInsert(order);
                    break;
                case Named.SaleOrderStatus.风险订单:
                    CacheManager.GoldSaleOrderWaitCheckInsert(order);
                    break;
            }

            #region 发布订单日志

            // The log entry is started here and filled in and written at the end of the method,
            // after the CRM steps.
            Model.SaleOrderLog info_log = new Model.SaleOrderLog();
            info_log.CreateTime = DateTime.UtcNow.AddHours(8);
            info_log.Guid = PickGold.Database.Common.NewDateCombine().Value;
            info_log.GuidOrder = order.Guid;
            info_log.OrderTime = order.CreateTime;
            info_log.OrderStatus = order.Status;

            // UserGuidGetByEmail fills guid through ref. guid is used below both for the player
            // update and for the CRM conversion.
            Guid guid = Guid.Empty;
            if (order.Email != null)
            {
                if (order.Email != string.Empty)
                {
                    // The CRM lookup is done only for a non-empty email. The returned dictionary
                    // must hold a Guid key before Name and WebSiteMark are read.
                    Dictionary<string, object> hbuser = CRM.Player.UserGuidGetByEmail(order.Email, String.Empty, ref guid);
                    if (hbuser != null)
                    {
                        if (hbuser.ContainsKey("Guid"))
                        {
                            Guid userguid = (Guid)hbuser["Guid"];
                            string username = hbuser["Name"].ToString();
                            string webSite = hbuser["WebSiteMark"].ToString();
                            // A reminder is built only when the owning CRM user has both a guid
                            // and a name.
                            if (userguid != Guid.Empty && username != string.Empty)
                            {
                                CRMGoldOrder crmorder = new CRMGoldOrder();
                                crmorder.CreateTime = order.CreateTime;
                                crmorder.GameServerCode = order.GameServerCode;
                                crmorder.ManageName = username;
                                crmorder.OperateUser = string.Empty;
                                crmorder.OrderCode = order.Code;
                                crmorder.OrderValue = order.SaleTotalValue;
                                crmorder.Status = order.Status;
                                crmorder.StorageValue = 0;
                                crmorder.WebSiteMark = order.WebSiteMark;

                                Model.SysRemindInfo remind = new SysRemindInfo();
                                remind.Guid = Guid.NewGuid();
                                DateTime _now = DateTime.Now;
                                remind.RemindCreateTime = _now;
                                // Websites are compared ignoring case and surrounding spaces. A
                                // different site makes the reminder text also name the site where
                                // the customer registered.
                                if (order.WebSiteMark.ToLower().Trim() == webSite.ToLower().Trim())
                                {
                                    remind.RemindDescription = "你的CRM客户 " + order.Email + " 已在"
                                        + order.WebSiteMark + "站点下单,订单目前状态为未付款";
                                }
                                else
                                {
                                    remind.RemindDescription = "你的CRM客户 " + order.Email + " 已在"
                                        + order.WebSiteMark + "站点下单,订单目前状态为未付款。更换网站下单！注册网站为" + webSite;
                                }
                                // The reminder is due five seconds after it is created, and it is
                                // aimed at the CRM user and this order.
                                remind.RemindTime = _now.AddSeconds(5);
                                remind.RemindType = (int)RemindType.客户付款;
                                remind.RemindUserGuid = userguid;
                                remind.Status = 1;
                                remind.TargetCode = order.Code;
                                remind.TargetDeptGuid = userguid;
                                remind.TargetGuid = order.Guid;

                                Dictionary<string, object> evet = new Dictionary<string, object>();
                                evet.Add("remind", remind);
                                evet.Add("crmorder", crmorder);

                                // The reminder event carries both the reminder and the CRM order
                                // summary, and it is raised only if the reminder row was added.
                                if (Remind.RemindAdd(remind))
                                {
                                    Trigger.SysRemindAddEventCall(Event.EventType.Add, evet);
                                }

                                // The player record is updated only when the ref lookup found a
                                // player. It records the order time and, when the order used one,
                                // the coupon code.
                                if (guid != Guid.Empty)
                                {
                                    Model.PlayerInfo playeri = new PlayerInfo();
                                    playeri.Guid = guid;
                                    playeri.LastBuyTime = order.CreateTime;
                                    if (order.Promotion != null)
                                        if (order.Promotion.CouponCode != null)
                                            if (order.Promotion.CouponCode != string.Empty)
                                                playeri.LastCoupon = order.Promotion.CouponCode;
                                    CRM.Player.PlayerUpdate(playeri);
                                }
                            }
                        }
                    }
                }
            }

            if (Common.RunAtCrm)
            {
                bool b = true;
                // Orders whose email begins with "test" in any case are not pushed to CRM. The
                // email must be longer than four characters for this check, so "Test@x" is skipped
                // but "test" itself is still sent.
                if (order.Email != null && order.Email != String.Empty && order.Email.Length > 4)
                {
                    if (order.Email.Substring(0, 4).ToLower() == "test") b = false;
                }

                if (b)
                {
                    CRM.CRMOrderCall.OrderAdd(
                        CRM.CRMOrderCall.SaleOrderConvert(order, guid));
                }
            }
            
            #endregion

            #region 记录订单操作 COM

            // Orders made by an operator are logged as manual orders with State 1, and the method
            // returns before the site price lookup.
            if (operateuser != null)
            {
                info_log.LogConetent = "手工订单";
                info_log.CreateUserCode = operateuser.UserCode;
                info_log.CreateUsername = operateuser.Username;
                info_log.State = 1;
                LogAdd(info_log, operateuser);
                return true;
            }
            // The first three characters of GameServerCode are passed as the game key, so the code
            // must be at least three characters long.
            IList<ViewSalePriceAndProduct> pricelist =
                Price.Value.GetViewList(order.WebSiteMark, order.GameServerCode.Substring(0, 3), order.GameServerCode);
            decimal price = 0;
            // Adds the current site price of each product line. A line counts only if both its
            // quantity and its name match a price-list entry. The first match is used, and lines
            // with no match add nothing.
            for (int i = 0; i < order.Product.Count; i++)
            {
                for (int j = 0; j < pricelist.Count; j++)
                {
                    if (order.Product[i].ProductNumber == pricelist[j].ProductValue && order.Product[i].ProductName == pricelist[j].ProductName)
                    {
                        price += pricelist[j].SaleProductPrice;
                        break;
                    }
                }
            }


            // The site price is written with four decimals, so 12.5 appears as 12.5000. System
            // orders are logged with State 0 under the user "[系统]".
            info_log.LogConetent = "站点订单 [站点实际价格：" + price.ToString("0.0000") + "]";
            info_log.CreateUserCode = "";
            info_log.CreateUsername = "[系统]";
            info_log.State = 0;
            LogAdd(info_log, operateuser);

            #endregion

            return true;

        }

        /// <summary>
        /// The body is empty. Add wraps it with the order in a CDelegate and passes it to
        /// Trigger.RaiseSend for orders in 待付款.
        /// </summary>
        [Delegate(true)]
        private void Order_Add(Model.SaleOrderInfo order)
        {
        }

        /// <summary>
        /// 修改销售订单基本信息
        /// </summary>
        /// <param name="order">销售订单详细</param>
        /// <param name="operateuser">操作人没有传空</param>
        /// <returns>返回是否修改成功</returns>
        public bool Edit(Entity.GoldSaleOrder order, Entity.SysUser operateuser)
        {
            if (order == null) return false;
            if (order.Product == null) return false;
            // The stored order is needed for the change log and to know which status list to take
            // the order off. If it is missing, false is returned and nothing is saved.
            Model.SaleOrderInfo oldorder =
                SaleOrderOperation.Value.SelectSaleOrderInfo(order.Guid);
            if (oldorder == null) return false;

            if (Common.RunAtForm)
            {
                Model.GameServerInfo server =
                    CacheManager.GameServerInfo.GetServer(order.GameServerCode);
                if (server != null) order.GameServerID = server.ItemID;
            }

            // Saves the order and its product lines. Outside the form host, a successful save
            // returns true right after it, so no CRM call, cache move or log follows.
            if (!SaleOrderOperation.Value.SaleOrderEdit(order, order.Product))
                return false;
            if (!Common.RunAtForm) return true;

            #region COM

            if (Common.RunAtCrm)
            {
                // CRM gets the edited order converted with an empty player guid.
                CRM.CRMOrderCall.OrderOperate(
                    CRM.CRMOrderCall.SaleOrderConvert(order, System.Guid.Empty));
            }

            #endregion

            #region 修改订单日志

            Model.SaleOrderLog info = new Model.SaleOrderLog();

            // Builds a note listing the old value of each basic field that changed. Each field is
            // compared with string Equals, so the new order's fields must not be null.
            string logconetent = string.Empty;
            if (!order.GameServerCode.Equals(oldorder.GameServerCode))
                logconetent = logconetent + "原服务器编码:" + oldorder.GameServerCode + ";";
            if (!order.Email.Equals(oldorder.Email))
                logconetent = logconetent + "原邮件为:" + oldorder.Email + ";";
            if (!order.PayMethod.Equals(oldorder.PayMethod))
                logconetent = logconetent + "原付款方式为:" + oldorder.PayMethod + ";";
            if (!order.Fullname.Equals(oldorder.Fullname))
                logconetent = logconetent + "原姓名为:" + oldorder.Fullname + ";";
            if (!order.PhoneOne.Equals(oldorder.PhoneOne))
                logconetent = logconetent + "原电话一为:" + oldorder.PhoneOne + ";";
            if (!order.PhoneTwo.Equals(oldorder.PhoneTwo))
                logconetent = logconetent + "原电话二为:" + oldorder.PhoneTwo + ";";
            if (!order.CharacterName.Equals(oldorder.CharacterName))
                logconetent = logconetent + "原角色名称为:" + oldorder.CharacterName + ";";

            // Prices are compared after rounding to two decimals. 10.004 and 10.001 both round to
            // 10.00, so no note is added.
            if ((Math.Round(order.SaleTotalPrice, 2) != Math.Round(oldorder.SaleTotalPrice, 2)))
                logconetent += "原总价为:" + oldorder.SaleTotalPrice;
            if (order.SaleTotalValue != oldorder.SaleTotalValue)
                logconetent = logconetent + "订单总量由:" + oldorder.SaleTotalValue + "修改为:" + order.SaleTotalValue;

            // On a status change, the lock is cleared. The order is then taken off the list or
            // trigger set for its old status and added to the one for its new status.
            if (order.Status != oldorder.Status)
            {
                order.LockStatus = 0;
                order.LockUserCode = string.Empty;
                order.LockUserName = string.Empty;
                switch ((Named.SaleOrderStatus)oldorder.Status)
                {
                    case Named.SaleOrderStatus.待处理:
                        CacheManager.GoldSaleOrderNewRemove(order.Guid);
                        break;
                    case Named.SaleOrderStatus.发货中:
                        // Leaving 发货中 reports the order's quantity as a negative change. An order
                        // of 100 that enters and later leaves 发货中 reports +100 and then −100, so
                        // the total is unchanged.
                        Stock.Product.ValueChange("15995", order.GameServerCode);
                        CacheManager.GoldSaleOrderSendingRemove(order.Guid);
                        var ht = new Dictionary<string, object>();
                        ht.Add("GameServerCode", order.GameServerCode);
                        ht.Add("SaleValue", -(order.SaleTotalValue));
                        Trigger.SysSaleOrderValueCall(Event.EventType.Add, ht);
                        break;
                    case Named.SaleOrderStatus.问题:
                        CacheManager.GoldSaleOrderProblemRemove(order.Guid);
                        break;
                    case Named.SaleOrderStatus.风险订单:
                        CacheManager.GoldSaleOrderWaitCheckRemove(order.Guid);
                        break;
                    case Named.SaleOrderStatus.滞留:
                        Trigger.SaleOrderCall(Event.EventType.Remove, "stranded", order.Guid);
                        break;
                    case Named.SaleOrderStatus.欺诈:
                    case Named.SaleOrderStatus.欺诈2:
                    case Named.SaleOrderStatus.欺诈3:
                    case Named.SaleOrderStatus.欺诈4:
                    case Named.SaleOrderStatus.欺诈5:
                    case Named.SaleOrderStatus.欺诈6:
                    case Named.SaleOrderStatus.欺诈7:
                        Trigger.SaleOrderCall(Event.EventType.Remove, "Fraud", order.Guid);
                        break;
                }
                // For several target statuses the log text becomes just a label, and the field
                // changes collected above are replaced.
                switch ((Named.SaleOrderStatus)order.Status)
                {
                    case Named.SaleOrderStatus.待付款:
                        CDelegate<object, Model.SaleOrderInfo> d =
                        new CDelegate<object, Model.SaleOrderInfo>(new HNoReturnDelegate<Model.SaleOrderInfo>(Order_Edit), order);
                        Trigger.RaiseSend(d);
                        break;
                    case Named.SaleOrderStatus.待处理:
                        CacheManager.GoldSaleOrderNewInsert(order);
                        logconetent = "[设置成待处理]";
                        break;
                    case Named.SaleOrderStatus.发货中:
                        Stock.Product.ValueChange("15995", order.GameServerCode);
                        CacheManager.GoldSaleOrderSendingInsert(order);
                        var ht = new Dictionary<string, object>();
                        ht.Add("GameServerCode", order.GameServerCode);
                        ht.Add("SaleValue", order.SaleTotalValue);
                        Trigger.SysSaleOrderValueCall(Event.EventType.Add, ht);
                        logconetent = "[设置成发货中]";
                        break;
                    case Named.SaleOrderStatus.完成:
                        break;
                    case Named.SaleOrderStatus.问题:
                        CacheManager.GoldSaleOrderProblemInsert(order);
                        logconetent = "[设置成问题单]";
                        break;
                    case Named.SaleOrderStatus.风险订单:
                        CacheManager.GoldSaleOrderWaitCheckInsert(order);
                        break;
                    case Named.SaleOrderStatus.滞留:
                        Trigger.SaleOrderCall(Event.EventType.Add, "stranded", order);
                        logconetent = "[设置成滞留单]";
                        break;
                    case Named.SaleOrderStatus.欺诈:
                    case Named.SaleOrderStatus.欺诈2:
                    case Named.SaleOrderStatus.欺诈3:
                    case Named.SaleOrderStatus.欺诈4:
                    case Named.SaleOrderStatus.欺诈5:
                    case Named.SaleOrderStatus.欺诈6:
                    case Named.SaleOrderStatus.欺诈7:
                        Trigger.SaleOrderCall(Event.EventType.Add, "Fraud", order);
                        logconetent = "[设置成欺诈单]";
                        break;
                }
                // Mail is sent only when the status changed, and it gets the old and new status.
                SentMail(order, oldorder.Status, order.Status);
            }
            else
            {
                // With the same status, the cached copy in that status's list is refreshed in
                // place. Cancelled, refunded, waiting-cancel and 待付款 orders have nothing to
                // refresh.
                switch ((Named.SaleOrderStatus)order.Status)
                {
                    case Named.SaleOrderStatus.待处理:
                        CacheManager.GoldSaleOrderNewUpdate(order);
                        break;
                    case Named.SaleOrderStatus.发货中:
                        CacheManager.GoldSaleOrderSendingUpdate(order);
                        break;
                    case Named.SaleOrderStatus.问题:
                        CacheManager.GoldSaleOrderProblemUpdate(order);
                        break;
                    case Named.SaleOrderStatus.滞留:
                        Trigger.SaleOrderCall(Event.EventType.Edit, "stranded", order);
                        break;
                    case Named.SaleOrderStatus.风险订单:
                        CacheManager.GoldSaleOrderWaitCheckUpdate(order);
                        break;
                    case Named.SaleOrderStatus.欺诈:
                    case Named.SaleOrderStatus.欺诈2:
                    case Named.SaleOrderStatus.欺诈3:
                    case Named.SaleOrderStatus.欺诈4:
                    case Named.SaleOrderStatus.欺诈5:
                    case Named.SaleOrderStatus.欺诈6:
                    case Named.SaleOrderStatus.欺诈7:
                        Trigger.SaleOrderCall(Event.EventType.Edit, "Fraud", order);
                        break;
                    case Named.SaleOrderStatus.已经取消:
                        break;
                    case Named.SaleOrderStatus.已经退款:
                        break;
                    case Named.SaleOrderStatus.等待取消:
                        break;
                    case Named.SaleOrderStatus.待付款:
                        break;
                }
            }

            // An edit is logged only when an operator is given.
            if (operateuser == null) return true;
            info.CreateTime = DateTime.UtcNow.AddHours(8);
            info.Guid = PickGold.Database.Common.NewDateCombine().Value;
            info.GuidOrder = order.Guid;
            info.OrderTime = order.CreateTime;
            info.OrderStatus = order.Status;
            info.CreateUserCode = operateuser.UserCode;
            info.CreateUsername = operateuser.Username;
            info.LogConetent = "修改订单基本信息:" + logconetent;
            info.State = 0;
            LogAdd(info, operateuser);
            return true;

            #endregion
        }

        [Delegate(true)]
        private void Order_Edit(Model.SaleOrderInfo order)
        {
        }

        /// <summary>
        /// 修改网站和URL
        /// </summary>
        /// <param name="dic">对象</param>
        /// <param name="operateuser">操作人</param>
        /// <returns>返回是否修改成功</returns>
        public bool UpdateOrderStatusAndURL(Dictionary<string, object> dic, Entity.SysUser operateuser)
        {
            // dic must hold the keys "website", "url" and "orderinfo". The website value is stored
            // through ToString, and the url is cast straight to string.
            Hashtable oht = new Hashtable();

            oht.Add(Model.ARule.SaleOrderInfo.WebSiteMark, dic["website"].ToString());
            oht.Add(Model.ARule.SaleOrderInfo.FromUrl, (string)dic["url"]);

            Model.SaleOrderInfo osinfo = (Model.SaleOrderInfo)dic["orderinfo"];
            Guid oguid = osinfo.Guid;
            bool ordflag = false;
            string logconetent = string.Empty;
            // Without an operator, nothing is written and false is returned.
            if (operateuser != null)
            {
                ordflag = SaleOrderOperation.Value.UpdateSaleOrderInfo(oht, oguid);
                // The log is written only when the website or url really differs, ignoring case
                // and surrounding spaces. The old values come from the orderinfo passed in, and
                // the log is written whether or not the update succeeded.
                if (!osinfo.WebSiteMark.Trim().ToLower().Equals(dic["website"].ToString().Trim().ToLower()) || !osinfo.FromUrl.Trim().ToLower().Equals(dic["url"].ToString().Trim().ToLower()))
                {
                    Model.SaleOrderLog info = new Model.SaleOrderLog();
                    info.CreateTime = DateTime.UtcNow.AddHours(8);
                    info.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    info.GuidOrder = osinfo.Guid;
                    info.OrderTime = osinfo.CreateTime;
                    info.OrderStatus = osinfo.Status;
                    info.CreateUserCode = operateuser.UserCode;
                    info.CreateUsername = operateuser.Username;
                    info.LogConetent = "修改订单网站和来源URL。修改前 网站：" + osinfo.WebSiteMark + ";来源URL：" + osinfo.FromUrl + "";
                    info.State = 0;
                    LogAdd(info, operateuser);
                }
            }
            // Returns whether the database update succeeded.
            return ordflag;
        }

        /// <summary>
        /// 修改扩展状态
        /// </summary>
        /// <param name="orderInfo">订单详细</param>
        /// <param name="extendStatus">扩展状态</param>
        /// <param name="user">操作员</param>
        /// <returns>返回是否修改成功</returns>
        public bool SetExtendStatus(Model.SaleOrderInfo orderInfo, string extendStatus, Entity.SysUser user)
        {
            // A null order returns false. Otherwise ExtendStatus and the restamped Comments are
            // saved in one update.
            if (orderInfo == null)
                return false;
            Hashtable ht = new Hashtable();

            ht.Add(Model.ARule.SaleOrderInfo.ExtendStatus, extendStatus);
            // Comments are kept as "&time&text". An existing stamp is removed by taking the third
            // '&' part, then a fresh one is added in front. Example: "&t1&note" becomes
            // "&t2&note". Comments not starting with '&' keep their full text.
            if (!string.IsNullOrEmpty(orderInfo.Comments)
                && orderInfo.Comments.IndexOf('&') == 0)
            {
                orderInfo.Comments =
                    (orderInfo.Comments.Split('&').Length < 3) ?
                    orderInfo.Comments : orderInfo.Comments.Split('&')[2];
            }
            // The new stamp is the local time in the current culture's format. The caller's
            // orderInfo keeps the new Comments value. Text after a third '&' is not kept.
            orderInfo.Comments = "&" + System.DateTime.Now + "&" + orderInfo.Comments;
            ht.Add(Model.ARule.SaleOrderInfo.Comments, orderInfo.Comments);
            // If the update fails, false is returned and the caches are left as they were.
            if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(ht, orderInfo.Guid))
                return false;
            if (!Common.RunAtForm) return true;
            // The order's copy is refreshed in the new, problem and sending lists, wherever one is
            // found. The wait-check list is not touched here.
            Model.SaleOrderInfo norder = CacheManager.GoldSaleOrderNewGet(orderInfo.Guid);
            if (norder != null)
            {
                norder.Comments = orderInfo.Comments;
                norder.ExtendStatus = extendStatus;
                CacheManager.GoldSaleOrderNewUpdate(norder);
            }
            norder = CacheManager.GoldSaleOrderProblemGet(orderInfo.Guid);
            if (norder != null)
            {
                norder.Comments = orderInfo.Comments;
                norder.ExtendStatus = extendStatus;
                CacheManager.GoldSaleOrderProblemUpdate(norder);
            }
            norder = CacheManager.GoldSaleOrderSendingGet(orderInfo.Guid);
            if (norder != null)
            {
                norder.Comments = orderInfo.Comments;
                norder.ExtendStatus = extendStatus;
                CacheManager.GoldSaleOrderSendingUpdate(norder);
            }
            // The change is logged only when an operator is given. Without one, the method still
            // returns true.
            if (user == null) return true;
            #region 发布订单状态日志 COM

            Model.SaleOrderLog info = new Model.SaleOrderLog();
            info.CreateTime = DateTime.UtcNow.AddHours(8);
            info.Guid = PickGold.Database.Common.NewDateCombine().Value;
            info.GuidOrder = orderInfo.Guid;
            info.OrderTime = orderInfo.CreateTime;
            info.OrderStatus = orderInfo.Status;
            info.CreateUserCode = user.UserCode;
            info.CreateUsername = user.Username;
            info.LogConetent = "修改订单扩展状态：" + extendStatus + "";
            info.State = 0;
            LogAdd(info, user);
            return true;

            #endregion
        }

        #endregion

    }
}
