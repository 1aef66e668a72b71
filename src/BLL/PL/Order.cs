/*
 * Runs the business rules for PL orders and for the client orders split off from them. Static
 * methods read rows through the DAL and map DataTable rows into model objects. Changes go back as
 * Hashtables of column key to value, passed to UpdatePLOrderInfo, UpdatePLOrderClient or
 * UpdatePLOrderProduct. Account credentials are blanked for any viewer whose ModuleList holds
 * neither lowercased permission code. A parent order moves through statuses such as PayNeedCheck,
 * PayChecked, ProblemCreated, Assigned, Cancelled and Completed, while its client orders keep
 * their own status plus a comma-separated product GUID list whose Assigned flags are set on
 * assignment and cleared on recovery. After a successful write most operations notify listeners
 * through Trigger.PLOrderCall under a list key, and many also write a PLOrderLog through LogAdd
 * when Common.RunAtForm is set and an operator is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using Arguments;

namespace BLL.PL
{
    /// <summary>
    /// 代练订单
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Module code compared in lowercase against SysUser.ModuleList. Holding this code or the
        /// edit code lets a viewer keep AccountUserCode and AccountPassword when orders are read;
        /// without either, readers such as CheckPower blank both fields.
        /// </summary>
        const string PLOrderCanSee = "999001";
        /// <summary>
        /// Module code required before Edit or UpdataOrderAccountPassword will put account fields
        /// into their update set. Holding it also unmasks credentials on read, exactly like the
        /// view code.
        /// </summary>
        const string PLOrderCanEdit = "999002";

        #region 订单

        /// <summary>
        /// 创建代练订单
        /// </summary>
        public static bool Add(ref Entity.PLOrder plorder, Entity.SysUser operateuser)
        {
            // Uses the conversion from Entity.PLOrder to the row model. The insert below works on
            // info, while the log entry and the product list come from plorder.
            Model.PLOrderInfo info = plorder;
            // Creation time is UTC shifted by a fixed eight hours, not the server's local zone. It
            // is set on both objects, so the caller's ref entity carries the same time as the
            // inserted row however the conversion built info.
            plorder.CreateTime = info.CreateTime = DateTime.UtcNow.AddHours(8);
            // Every order created here starts as Created, whatever status the caller put on the
            // entity.
            info.Status = (int)Arguments.Named.PLOrderStatus.Created;
            // Inserts the order header together with its products. Nothing below runs unless this
            // reports success, so a failed insert sends no notification and writes no log.
            bool isadd = DAL.PLGameUserSale.InsertPLOrderInfo(info, plorder.Product);
            if (isadd)
            {
                // Publishes the new order object under the "new" list key.
                Trigger.PLOrderCall(BLL.Event.EventType.Add, "new", info);

                // The CreateTime and CreateUsername set on this log are later overwritten inside
                // LogAdd, which stamps DateTime.Now and the operator's name or System.
                Model.PLOrderLog orderlog = new Model.PLOrderLog();
                orderlog.CreateTime = System.DateTime.Now;
                // A non-null operator marks a manually entered order and a null one marks an order
                // from the site. Only LogContent differs; the status logged is Created either way.
                if (operateuser != null)
                {
                    orderlog.Status = info.Status;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.LogContent = "手工订单";
                }
                else
                {
                    orderlog.Status = info.Status;
                    orderlog.CreateUsername = "System";
                    orderlog.LogContent = "站点订单";
                }
                // The log id comes from the PickGold date-combined GUID generator. GuidOrder ties
                // the entry to the order, which is the key GetLogList filters on.
                orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                orderlog.GuidOrder = plorder.Guid;
                // The result of LogAdd is ignored; Add reports only whether the insert succeeded.
                LogAdd(orderlog, operateuser);
            }
            return isadd;
        }

        /// <summary>
        /// 创建云游戏代练订单
        /// </summary>
        /// <param name="plorder">代练订单</param>
        /// <param name="operateuser">操作者</param>
        /// <returns>订单操作是否成功</returns>
        public static bool AddOrder(ref Entity.PLOrder plorder, Entity.SysUser operateuser)
        {
            Model.PLOrderInfo info = plorder;
            plorder.CreateTime = info.CreateTime = DateTime.UtcNow.AddHours(8);
            info.Status = (int)Arguments.Named.PLOrderStatus.Created;
            // This insert overload also receives the promotion, so coupon data is stored with the
            // order in the same DAL call.
            bool isadd = DAL.PLGameUserSale.InsertPLOrderInfo(info, plorder.Product, plorder.Promotion);

            if (isadd)
            {
                // Only CouponType 1 consumes a coupon. This runs after the insert succeeded, so a
                // failed insert leaves the coupon unused.
                if (plorder.Promotion.CouponType == 1)
                {
                    // The coupon is looked up by the promotion's CouponGuid. A coupon that is not
                    // found is skipped, and the order still counts as created.
                    Model.PLCouponInfo couponinfo = PL.PLCoupon.GetCoupon(plorder.Promotion.CouponGuid);
                    if (couponinfo != null)
                    {
                        // IsUsed = 1 is written back through UpdateCoupon; its result is not
                        // checked and does not affect the return value.
                        couponinfo.IsUsed = 1;
                        PL.PLCoupon.UpdateCoupon(couponinfo);
                    }
                }

                // The notification comes after the coupon update, so listeners hear of the order
                // once its coupon has been consumed.
                Trigger.PLOrderCall(BLL.Event.EventType.Add, "new", info);

                Model.PLOrderLog orderlog = new Model.PLOrderLog();
                orderlog.CreateTime = System.DateTime.Now;
                if (operateuser != null)
                {
                    orderlog.Status = info.Status;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.LogContent = "手工订单";
                }
                else
                {
                    orderlog.Status = info.Status;
                    orderlog.CreateUsername = "System";
                    orderlog.LogContent = "站点订单";
                }
                orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                orderlog.GuidOrder = plorder.Guid;
                // Logging follows the same rule as Add: LogAdd replaces the name and time set
                // above.
                LogAdd(orderlog, operateuser);
            }
            return isadd;
        }

        /// <summary>
        /// 得到订单基本信息
        /// </summary>
        public static Model.PLOrderInfo GetOrderInfo(Guid orderguid, Entity.SysUser user)
        {
            // A missing order returns null. Otherwise CheckPower blanks the credentials in place
            // when a non-null user holds neither permission code.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(orderguid);
            if (info != null)
            {
                CheckPower(ref info, user);
            }
            return info;
        }

        /// <summary>
        /// 获取订单优惠信息
        /// </summary>
        public static Model.PLOrderPromotion GetPLOrderCoupon(Guid _orderguid)
        {
            // An empty GUID returns null without any database call.
            if (_orderguid == Guid.Empty)
                return null;

            return DAL.PLGameUserSale.GetOrderCouponInfo(_orderguid);
        }

        /// <summary>
        /// 得到订单信息
        /// </summary>
        public static Entity.PLOrder GetOrder(Guid orderguid,Entity.SysUser user)
        {
            // The header is loaded first; a missing order returns null before products or payment
            // data are queried.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(orderguid);
            if (info == null)
                return null;
            // Credentials are masked before the entity is built, so the returned PLOrder carries
            // blank account fields for a non-null user lacking both codes. A null user leaves them
            // as stored.
            CheckPower(ref info,user);

            // Products come from GetProductList and payment data from the gold sale order service,
            // both looked up by the same order GUID.
            IList<Model.PLOrderProduct> products = GetProductList(orderguid);
            Model.PaymentPaypal payment = BLL.Gold.Sale.Order.Value.GetPaymentInfo(orderguid);
            return new Entity.PLOrder(info, products, payment);
        }

        /// <summary>
        /// 查询订单产品信息
        /// </summary>
        private static IList<Model.PLOrderProduct> GetProductList(Guid orderguid)
        {
            // Returns an empty list, not null, when the DAL yields no DataSet or no tables.
            IList<Model.PLOrderProduct> list = new List<Model.PLOrderProduct>();
            Hashtable ht = new Hashtable();
            // The parent order GUID is the only filter, so every product row of that order is
            // returned.
            ht.Add(Model.ARule.PLOrderProduct.GuidOrder, orderguid);
            DataSet ds = DAL.PLGameUserSale.SelectPLOrderProductList(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PLOrderProduct info = new Model.PLOrderProduct();
                // Convert.ToBoolean accepts a bit or a 0/1 numeric column. A null Assigned becomes
                // false, which SetAssign's all-assigned check counts as unassigned.
                info.Assigned = dt.Rows[i]["Assigned"] != DBNull.Value ? Convert.ToBoolean(dt.Rows[i]["Assigned"]) : false;
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidOrder = dt.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidOrder"] : Guid.Empty;
                // Concatenating with string.Empty turns DBNull into an empty string, because
                // DBNull's string form is empty.
                info.ItemContent = dt.Rows[i]["ItemContent"] + string.Empty;
                info.ItemName = dt.Rows[i]["ItemName"] + string.Empty;
                // Prefixing "0" lets a null price parse: DBNull gives "0" and parses to 0, while
                // "12.5" becomes "012.5" and parses to 12.5. A negative value would become "0-3",
                // which decimal.Parse rejects with a FormatException. Parsing follows the current
                // culture's decimal separator.
                info.ItemPrice = decimal.Parse("0" + dt.Rows[i]["ItemPrice"]);
                // The same zero prefix applies to the item type: null gives "0" and parses to 0,
                // while 2 becomes "02" and parses to 2.
                info.ItemType = int.Parse("0" + dt.Rows[i]["ItemType"]);
                list.Add(info);
            }
            // The table and set are disposed only after every row has been copied into model
            // objects.
            dt.Dispose();
            ds.Dispose();
            return list;
        }

        /// <summary>
        /// 设置代练订单代练帐号密码
        /// </summary>
        public static bool UpdataOrderAccountPassword(Model.PLOrderInfo info, Entity.SysUser user)
        {
            // Only AccountPassword can enter the update set. Of the other fields of info, only
            // Guid and Status are used, and those feed the update key and the log.
            Hashtable ht = new Hashtable();
            // A null user returns false without touching the database.
            if (user != null)
            {
                // Without the edit module the Hashtable stays empty. UpdatePLOrderInfo is still
                // called with it, and the log entry below is still written.
                if (user.ModuleList.Contains(PLOrderCanEdit.ToLower()))
                {
                    ht.Add(Model.ARule.PLOrderInfo.AccountPassword, info.AccountPassword);
                }
            }
            else
                return false;
            // The update result is returned as it is. The log entry is written whether or not the
            // update succeeded.
            bool result = DAL.PLGameUserSale.UpdatePLOrderInfo(ht, info.Guid);
            if (user != null)
            {
                Model.PLOrderLog orderlog = new Model.PLOrderLog();
                orderlog.CreateTime = System.DateTime.Now;
                orderlog.CreateUsername = user.Username;
                orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                orderlog.GuidOrder = info.Guid;
                orderlog.Status = info.Status;
                orderlog.LogContent = "执行修改帐号密码操作";
                LogAdd(orderlog, user);
            }
            return result;
        }


        /// <summary>
        /// Lists orders in PayNeedCheck within the user's scope. The user must be non-null because
        /// its game/server and site lists are read directly. Each list is sent as a filter only
        /// when it is non-empty, so an empty list adds no filter for that column.
        /// </summary>
        public static IList<Model.PLOrderInfo> GetNewList(Entity.SysUser user)
        {
            IList<Model.PLOrderInfo> list = new List<Model.PLOrderInfo>();
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderInfo.Status, (int)Arguments.Named.PLOrderStatus.PayNeedCheck);
            if (user.GameAndServerList != null && user.GameAndServerList.Count > 0)
                ht.Add(Model.ARule.PLOrderInfo.GameServerCode, user.GameAndServerList);
            if (user.WebSiteMarkList != null && user.WebSiteMarkList.Count > 0)
                ht.Add(Model.ARule.PLOrderInfo.WebSiteMark, user.WebSiteMarkList);
            // A null DataSet or one with no tables gives an empty list.
            DataSet ds = DAL.PLGameUserSale.SelectPLOrderInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PLOrderInfo info = new Model.PLOrderInfo();
                // Credentials are read as stored; they are blanked per row only afterwards, by
                // CheckPower.
                info.AccountPassword = dt.Rows[i]["AccountPassword"] != DBNull.Value ? dt.Rows[i]["AccountPassword"].ToString() : "";
                info.AccountUserCode = dt.Rows[i]["AccountUserCode"] != DBNull.Value ? dt.Rows[i]["AccountUserCode"].ToString() : "";
                // Integer columns are unboxed with (int), so the column must hold a 32-bit int; a
                // bigint or smallint value would throw InvalidCastException. DBNull maps to 0.
                info.CharacterLevel = dt.Rows[i]["CharacterLevel"] != DBNull.Value ? (int)dt.Rows[i]["CharacterLevel"] : 0;
                info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                info.CharacterProfession = dt.Rows[i]["CharacterProfession"] != DBNull.Value ? dt.Rows[i]["CharacterProfession"].ToString() : "";
                info.ClientIP = dt.Rows[i]["ClientIP"] != DBNull.Value ? dt.Rows[i]["ClientIP"].ToString() : "";
                info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                info.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                info.Flag = dt.Rows[i]["Flag"] != DBNull.Value ? (int)dt.Rows[i]["Flag"] : 0;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                info.OrderContent = dt.Rows[i]["OrderContent"] != DBNull.Value ? dt.Rows[i]["OrderContent"].ToString() : "";
                info.OrderFlag = dt.Rows[i]["OrderFlag"] != DBNull.Value ? (int)dt.Rows[i]["OrderFlag"] : 0;
                info.OrderGrade = dt.Rows[i]["OrderGrade"] != DBNull.Value ? (int)dt.Rows[i]["OrderGrade"] : 0;
                info.OrderZone = dt.Rows[i]["OrderZone"] != DBNull.Value ? dt.Rows[i]["OrderZone"].ToString() : "";
                info.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                info.PlayerBeginTime = dt.Rows[i]["PlayerBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerBeginTime"] : DateTime.MinValue;
                info.PlayerEndTime = dt.Rows[i]["PlayerEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerEndTime"] : DateTime.MinValue;
                info.PlayerFullname = dt.Rows[i]["PlayerFullname"] != DBNull.Value ? dt.Rows[i]["PlayerFullname"].ToString() : "";
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                // TotalPrice is converted from its string form with Convert.ToDecimal, which
                // follows the current culture; null maps to 0.
                info.TotalPrice = dt.Rows[i]["TotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TotalPrice"].ToString()) : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                info.SysUserCode = dt.Rows[i]["SysUserCode"] != DBNull.Value ? dt.Rows[i]["SysUserCode"].ToString() : "";
                info.SysUserName = dt.Rows[i]["SysUserName"] != DBNull.Value ? dt.Rows[i]["SysUserName"].ToString() : "";
                info.PhoneNumber = dt.Rows[i]["PhoneNumber"] != DBNull.Value ? dt.Rows[i]["PhoneNumber"].ToString() : string.Empty;
                // Each row is masked on its own before it is added. For a user lacking both codes,
                // the two credential fields become empty.
                CheckPower(ref info, user);
                list.Add(info);
            }
            dt.Dispose();
            ds.Dispose();

            return list;
        }

        /// <summary>
        /// 得到等待列列表
        /// </summary>
        public static IList<Model.PLOrderInfo> GetWaitList(Entity.SysUser user)
        {
            // Uses the same mapping and scope filters as GetNewList but selects PayChecked orders,
            // the status SetCheck writes after payment review. The user must be non-null.
            IList<Model.PLOrderInfo> list = new List<Model.PLOrderInfo>();
            Hashtable ht = new Hashtable();
            // The status filter is the only part that differs from the other status lists; the
            // scope filters below are identical.
            ht.Add(Model.ARule.PLOrderInfo.Status, (int)Arguments.Named.PLOrderStatus.PayChecked);
            if (user.GameAndServerList != null && user.GameAndServerList.Count > 0)
                ht.Add(Model.ARule.PLOrderInfo.GameServerCode, user.GameAndServerList);
            if (user.WebSiteMarkList != null && user.WebSiteMarkList.Count > 0)
                ht.Add(Model.ARule.PLOrderInfo.WebSiteMark, user.WebSiteMarkList);
            // An empty DataSet result yields an empty list rather than null, like the other status
            // lists.
            DataSet ds = DAL.PLGameUserSale.SelectPLOrderInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PLOrderInfo info = new Model.PLOrderInfo();
                info.AccountPassword = dt.Rows[i]["AccountPassword"] != DBNull.Value ? dt.Rows[i]["AccountPassword"].ToString() : "";
                info.AccountUserCode = dt.Rows[i]["AccountUserCode"] != DBNull.Value ? dt.Rows[i]["AccountUserCode"].ToString() : "";
                info.CharacterLevel = dt.Rows[i]["CharacterLevel"] != DBNull.Value ? (int)dt.Rows[i]["CharacterLevel"] : 0;
                info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                info.CharacterProfession = dt.Rows[i]["CharacterProfession"] != DBNull.Value ? dt.Rows[i]["CharacterProfession"].ToString() : "";
                info.ClientIP = dt.Rows[i]["ClientIP"] != DBNull.Value ? dt.Rows[i]["ClientIP"].ToString() : "";
                info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                info.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                info.Flag = dt.Rows[i]["Flag"] != DBNull.Value ? (int)dt.Rows[i]["Flag"] : 0;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                info.OrderContent = dt.Rows[i]["OrderContent"] != DBNull.Value ? dt.Rows[i]["OrderContent"].ToString() : "";
                info.OrderFlag = dt.Rows[i]["OrderFlag"] != DBNull.Value ? (int)dt.Rows[i]["OrderFlag"] : 0;
                info.OrderGrade = dt.Rows[i]["OrderGrade"] != DBNull.Value ? (int)dt.Rows[i]["OrderGrade"] : 0;
                info.OrderZone = dt.Rows[i]["OrderZone"] != DBNull.Value ? dt.Rows[i]["OrderZone"].ToString() : "";
                info.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                info.PlayerBeginTime = dt.Rows[i]["PlayerBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerBeginTime"] : DateTime.MinValue;
                info.PlayerEndTime = dt.Rows[i]["PlayerEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerEndTime"] : DateTime.MinValue;
                info.PlayerFullname = dt.Rows[i]["PlayerFullname"] != DBNull.Value ? dt.Rows[i]["PlayerFullname"].ToString() : "";
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.TotalPrice = dt.Rows[i]["TotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TotalPrice"].ToString()) : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                info.SysUserCode = dt.Rows[i]["SysUserCode"] != DBNull.Value ? dt.Rows[i]["SysUserCode"].ToString() : "";
                info.SysUserName = dt.Rows[i]["SysUserName"] != DBNull.Value ? dt.Rows[i]["SysUserName"].ToString() : "";
                info.PhoneNumber = dt.Rows[i]["PhoneNumber"] != DBNull.Value ? dt.Rows[i]["PhoneNumber"].ToString() : string.Empty;
                // Rows are masked per user exactly as in GetNewList.
                CheckPower(ref info, user);
                list.Add(info);
            }
            dt.Dispose();
            ds.Dispose();

            return list;
        }

        /// <summary>
        /// 得到取消列列表
        /// </summary>
        public static IList<Model.PLOrderInfo> GetCancelledList(Entity.SysUser user)
        {
            // Lists Cancelled orders, the status SetInvaid writes, with the same scope filters and
            // per-row masking as GetNewList. The user must be non-null.
            IList<Model.PLOrderInfo> list = new List<Model.PLOrderInfo>();
            Hashtable ht = new Hashtable();
            // Selecting by Cancelled alone means orders reset to PayNeedCheck by a recovery do not
            // appear here.
            ht.Add(Model.ARule.PLOrderInfo.Status, (int)Arguments.Named.PLOrderStatus.Cancelled);
            if (user.GameAndServerList != null && user.GameAndServerList.Count > 0)
                ht.Add(Model.ARule.PLOrderInfo.GameServerCode, user.GameAndServerList);
            if (user.WebSiteMarkList != null && user.WebSiteMarkList.Count > 0)
                ht.Add(Model.ARule.PLOrderInfo.WebSiteMark, user.WebSiteMarkList);
            DataSet ds = DAL.PLGameUserSale.SelectPLOrderInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PLOrderInfo info = new Model.PLOrderInfo();
                info.AccountPassword = dt.Rows[i]["AccountPassword"] != DBNull.Value ? dt.Rows[i]["AccountPassword"].ToString() : "";
                info.AccountUserCode = dt.Rows[i]["AccountUserCode"] != DBNull.Value ? dt.Rows[i]["AccountUserCode"].ToString() : "";
                info.CharacterLevel = dt.Rows[i]["CharacterLevel"] != DBNull.Value ? (int)dt.Rows[i]["CharacterLevel"] : 0;
                info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                info.CharacterProfession = dt.Rows[i]["CharacterProfession"] != DBNull.Value ? dt.Rows[i]["CharacterProfession"].ToString() : "";
                info.ClientIP = dt.Rows[i]["ClientIP"] != DBNull.Value ? dt.Rows[i]["ClientIP"].ToString() : "";
                info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                info.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                info.Flag = dt.Rows[i]["Flag"] != DBNull.Value ? (int)dt.Rows[i]["Flag"] : 0;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                info.OrderContent = dt.Rows[i]["OrderContent"] != DBNull.Value ? dt.Rows[i]["OrderContent"].ToString() : "";
                info.OrderFlag = dt.Rows[i]["OrderFlag"] != DBNull.Value ? (int)dt.Rows[i]["OrderFlag"] : 0;
                info.OrderGrade = dt.Rows[i]["OrderGrade"] != DBNull.Value ? (int)dt.Rows[i]["OrderGrade"] : 0;
                info.OrderZone = dt.Rows[i]["OrderZone"] != DBNull.Value ? dt.Rows[i]["OrderZone"].ToString() : "";
                info.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                info.PlayerBeginTime = dt.Rows[i]["PlayerBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerBeginTime"] : DateTime.MinValue;
                info.PlayerEndTime = dt.Rows[i]["PlayerEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerEndTime"] : DateTime.MinValue;
                info.PlayerFullname = dt.Rows[i]["PlayerFullname"] != DBNull.Value ? dt.Rows[i]["PlayerFullname"].ToString() : "";
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.TotalPrice = dt.Rows[i]["TotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TotalPrice"].ToString()) : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                info.SysUserCode = dt.Rows[i]["SysUserCode"] != DBNull.Value ? dt.Rows[i]["SysUserCode"].ToString() : "";
                info.SysUserName = dt.Rows[i]["SysUserName"] != DBNull.Value ? dt.Rows[i]["SysUserName"].ToString() : "";
                info.PhoneNumber = dt.Rows[i]["PhoneNumber"] != DBNull.Value ? dt.Rows[i]["PhoneNumber"].ToString() : string.Empty;
                // Each cancelled order's credentials are blanked for users without either
                // permission code.
                CheckPower(ref info, user);
                list.Add(info);
            }
            dt.Dispose();
            ds.Dispose();

            return list;
        }

        /// <summary>
        /// 得到问题单列表
        /// </summary>
        public static IList<Model.PLOrderInfo> GetProblemList(Entity.SysUser user)
        {
            // Lists ProblemCreated orders, the status written by SetProblem and ClientProblem,
            // with the same scope filters and masking as GetNewList.
            IList<Model.PLOrderInfo> list = new List<Model.PLOrderInfo>();
            Hashtable ht = new Hashtable();
            // Orders that SetProblemOK moved back to Assigned drop out of this list because the
            // filter matches ProblemCreated only.
            ht.Add(Model.ARule.PLOrderInfo.Status, (int)Arguments.Named.PLOrderStatus.ProblemCreated);
            if (user.GameAndServerList != null && user.GameAndServerList.Count > 0)
                ht.Add(Model.ARule.PLOrderInfo.GameServerCode, user.GameAndServerList);
            if (user.WebSiteMarkList != null && user.WebSiteMarkList.Count > 0)
                ht.Add(Model.ARule.PLOrderInfo.WebSiteMark, user.WebSiteMarkList);
            DataSet ds = DAL.PLGameUserSale.SelectPLOrderInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PLOrderInfo info = new Model.PLOrderInfo();
                info.AccountPassword = dt.Rows[i]["AccountPassword"] != DBNull.Value ? dt.Rows[i]["AccountPassword"].ToString() : "";
                info.AccountUserCode = dt.Rows[i]["AccountUserCode"] != DBNull.Value ? dt.Rows[i]["AccountUserCode"].ToString() : "";
                info.CharacterLevel = dt.Rows[i]["CharacterLevel"] != DBNull.Value ? (int)dt.Rows[i]["CharacterLevel"] : 0;
                info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                info.CharacterProfession = dt.Rows[i]["CharacterProfession"] != DBNull.Value ? dt.Rows[i]["CharacterProfession"].ToString() : "";
                info.ClientIP = dt.Rows[i]["ClientIP"] != DBNull.Value ? dt.Rows[i]["ClientIP"].ToString() : "";
                info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                info.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                info.Flag = dt.Rows[i]["Flag"] != DBNull.Value ? (int)dt.Rows[i]["Flag"] : 0;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                info.OrderContent = dt.Rows[i]["OrderContent"] != DBNull.Value ? dt.Rows[i]["OrderContent"].ToString() : "";
                info.OrderFlag = dt.Rows[i]["OrderFlag"] != DBNull.Value ? (int)dt.Rows[i]["OrderFlag"] : 0;
                info.OrderGrade = dt.Rows[i]["OrderGrade"] != DBNull.Value ? (int)dt.Rows[i]["OrderGrade"] : 0;
                info.OrderZone = dt.Rows[i]["OrderZone"] != DBNull.Value ? dt.Rows[i]["OrderZone"].ToString() : "";
                info.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                info.PlayerBeginTime = dt.Rows[i]["PlayerBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerBeginTime"] : DateTime.MinValue;
                info.PlayerEndTime = dt.Rows[i]["PlayerEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerEndTime"] : DateTime.MinValue;
                info.PlayerFullname = dt.Rows[i]["PlayerFullname"] != DBNull.Value ? dt.Rows[i]["PlayerFullname"].ToString() : "";
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.TotalPrice = dt.Rows[i]["TotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TotalPrice"].ToString()) : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                info.SysUserCode = dt.Rows[i]["SysUserCode"] != DBNull.Value ? dt.Rows[i]["SysUserCode"].ToString() : "";
                info.SysUserName = dt.Rows[i]["SysUserName"] != DBNull.Value ? dt.Rows[i]["SysUserName"].ToString() : "";
                info.PhoneNumber = dt.Rows[i]["PhoneNumber"] != DBNull.Value ? dt.Rows[i]["PhoneNumber"].ToString() : string.Empty;
                // Masking per row follows CheckPower's rules.
                CheckPower(ref info, user);
                list.Add(info);
            }
            dt.Dispose();
            ds.Dispose();

            return list;
        }

        /// <summary>
        /// Reads the client-order view filtered by the status values in ss, with no user scope
        /// filter. Credentials are blanked when the user is null or lacks both codes. Unlike the
        /// status lists, this returns null, not an empty list, when no table comes back.
        /// </summary>
        public static IList<Model.ViewPLClientOrderInfo> GetClientOrderSendingList(Entity.SysUser user)
        {
            Hashtable ht = new Hashtable();
            // The two status codes go in as an array, so the view filter receives both values
            // under a single key.
            int[] ss = new int[] { -1, 2 };
            ht.Add(Model.ARule.ViewPLClientOrderInfo.Status, ss);
            DataSet ds = DAL.PLGameUserSale.GetViewPLClientOrderInfo(ht);
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return null;
            IList<Model.ViewPLClientOrderInfo> list = new List<Model.ViewPLClientOrderInfo>();
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.ViewPLClientOrderInfo info = new Model.ViewPLClientOrderInfo();
                // Every column named here must exist in the view, because DataRow's indexer throws
                // ArgumentException for an unknown column name.
                info.CharacterLevel = dt.Rows[i]["CharacterLevel"] != DBNull.Value ? (int)dt.Rows[i]["CharacterLevel"] : 0;
                info.CharacterProfession = dt.Rows[i]["CharacterProfession"] != DBNull.Value ? dt.Rows[i]["CharacterProfession"].ToString() : string.Empty;
                info.ClientBeginTime = dt.Rows[i]["ClientBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientBeginTime"] : DateTime.MinValue;
                info.ClientComments = dt.Rows[i]["ClientComments"] != DBNull.Value ? dt.Rows[i]["ClientComments"].ToString() : string.Empty;
                info.ClientEndTime = dt.Rows[i]["ClientEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientEndTime"] : DateTime.MinValue;
                info.ClientIP = dt.Rows[i]["ClientIP"] != DBNull.Value ? dt.Rows[i]["ClientIP"].ToString() : string.Empty;
                info.ClientLimitTime = dt.Rows[i]["ClientLimitTime"] != DBNull.Value ? (int)dt.Rows[i]["ClientLimitTime"] : 0;
                info.ClientOrderGuid = dt.Rows[i]["ClientOrderGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ClientOrderGuid"] : Guid.Empty;
                info.ClientOrderStatus = dt.Rows[i]["ClientOrderStatus"] != DBNull.Value ? (int)dt.Rows[i]["ClientOrderStatus"] : 0;
                // Decimal columns are unboxed with (decimal) directly, so the view must return
                // decimal-typed values. The status lists instead convert TotalPrice from its
                // string form.
                info.ClientPrice = dt.Rows[i]["ClientPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["ClientPrice"] : 0;
                info.ClientReport = dt.Rows[i]["ClientReport"] != DBNull.Value ? dt.Rows[i]["ClientReport"].ToString() : string.Empty;
                info.ClientTime = dt.Rows[i]["ClientTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientTime"] : DateTime.MinValue;
                info.ClientUserName = dt.Rows[i]["ClientUserName"] != DBNull.Value ? dt.Rows[i]["ClientUserName"].ToString() : string.Empty;
                info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : string.Empty;
                info.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : string.Empty;
                info.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : string.Empty;
                info.Flag = dt.Rows[i]["Flag"] != DBNull.Value ? (int)dt.Rows[i]["Flag"] : 0;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.Grade = dt.Rows[i]["Grade"] != DBNull.Value ? dt.Rows[i]["Grade"].ToString() : string.Empty;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                info.GuidProducts = dt.Rows[i]["GuidProducts"] != DBNull.Value ? dt.Rows[i]["GuidProducts"].ToString() : string.Empty;
                info.ItemContent = dt.Rows[i]["ItemContent"] != DBNull.Value ? dt.Rows[i]["ItemContent"].ToString() : string.Empty;
                info.OrderContent = dt.Rows[i]["OrderContent"] != DBNull.Value ? dt.Rows[i]["OrderContent"].ToString() : string.Empty;
                info.OrderFlag = dt.Rows[i]["OrderFlag"] != DBNull.Value ? (int)dt.Rows[i]["OrderFlag"] : 0;
                info.OrderGrade = dt.Rows[i]["OrderGrade"] != DBNull.Value ? (int)dt.Rows[i]["OrderGrade"] : 0;
                info.OrderZone = dt.Rows[i]["OrderZone"] != DBNull.Value ? dt.Rows[i]["OrderZone"].ToString() : string.Empty;
                info.PaymentPrice = dt.Rows[i]["PaymentPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["PaymentPrice"] : 0;
                info.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : string.Empty;
                info.PlayerBeginTime = dt.Rows[i]["PlayerBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerBeginTime"] : DateTime.MinValue;
                info.PlayerEndTime = dt.Rows[i]["PlayerEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerEndTime"] : DateTime.MinValue;
                info.PlayerFullname = dt.Rows[i]["PlayerFullname"] != DBNull.Value ? dt.Rows[i]["PlayerFullname"].ToString() : string.Empty;
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.TotalPrice = dt.Rows[i]["TotalPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["TotalPrice"] : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.AccountUserCode = dt.Rows[i]["AccountUserCode"] != DBNull.Value ? dt.Rows[i]["AccountUserCode"].ToString() : string.Empty;
                info.AccountPassword = dt.Rows[i]["AccountPassword"] != DBNull.Value ? dt.Rows[i]["AccountPassword"].ToString() : string.Empty;
                info.OrderCode = dt.Rows[i]["OrderCode"] != DBNull.Value ? dt.Rows[i]["OrderCode"].ToString() : string.Empty;
                info.OtherPrice = dt.Rows[i]["OtherPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["OtherPrice"] : 0;
                info.LocalPriceTime = dt.Rows[i]["LocalPriceTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LocalPriceTime"] : DateTime.MinValue;

                // This masking matches CheckPower but also covers a null user, which CheckPower
                // leaves untouched.
                if (user != null)
                {
                    if (!user.ModuleList.Contains(PLOrderCanEdit.ToLower()) &&
                        !user.ModuleList.Contains(PLOrderCanSee.ToLower()))
                    {
                        info.AccountPassword = string.Empty;
                        info.AccountUserCode = string.Empty;
                    }
                }
                else
                {
                    info.AccountPassword = string.Empty;
                    info.AccountUserCode = string.Empty;
                }

                list.Add(info);
            }
            dt.Dispose();
            ds.Dispose();

            return list;
        }

        public static DataTable GetList(Arguments.PLOrderQuery args, Entity.SysUser operateuser)
        {
            // The DAL receives the operator as well as the query. Tables[0] is read directly, so
            // the result must hold at least one table.
            DataSet ds = DAL.PLGameUserSale.GetPlOrderAndClientList(args, operateuser);
            DataTable dt = ds.Tables[0];
            // Credentials are blanked in place for a null operator or for one holding neither
            // permission code.
            if (operateuser != null)
            {
                if (!operateuser.ModuleList.Contains(PLOrderCanEdit.ToLower()) &&
                        !operateuser.ModuleList.Contains(PLOrderCanSee.ToLower()))
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Rows are edited inside the DataTable itself, so the two credential
                        // columns must accept a string value.
                        dt.Rows[i]["AccountUserCode"] =  string.Empty;
                        dt.Rows[i]["AccountPassword"] = string.Empty;
                    }
                }
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["AccountUserCode"] = string.Empty;
                    dt.Rows[i]["AccountPassword"] = string.Empty;
                }
            }
            return dt;
        }

        /// <summary>
        /// 屏蔽无权限用户的代练帐号密码
        /// </summary>
        private static void CheckPower(ref Model.PLOrderInfo order, Entity.SysUser user)
        {
            // Masking mutates the passed order object. With a null user or a null order nothing
            // changes, so callers that must hide credentials from a missing user do it themselves,
            // as GetList and GetClientOrderSendingList do.
            if (user != null && order != null)
            {
                if (!user.ModuleList.Contains(PLOrderCanSee.ToLower()) &&
                        !user.ModuleList.Contains(PLOrderCanEdit.ToLower()))
                {
                    order.AccountUserCode = string.Empty;
                    order.AccountPassword = string.Empty;
                }
            }
        }

        /// <summary>
        /// 得到已下发的客服订单列表
        /// </summary>
        public static IList<Model.ViewPLClientOrderInfo> GetSendOrderList(Entity.SysUser operater)
        {
            // Reads the sent-order view as a DataTable, and null from the DAL returns null. Each
            // row then goes through the shared row reader, the masking and the scope filter below.
            DataTable dt = DAL.PLGameUserSale.ViewPLSendOrderInfoGet();
            if (dt == null)
                return null;
            IList<Model.ViewPLClientOrderInfo> list = new List<Model.ViewPLClientOrderInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.ViewPLClientOrderInfo info = ReadSendOrderRow(dt.Rows[i]);
                // A null ModuleList counts as lacking both codes, so the credentials are blanked
                // instead of an exception being thrown.
                if (operater.ModuleList == null || (!operater.ModuleList.Contains(PLOrderCanSee.ToLower()) &&
                        !operater.ModuleList.Contains(PLOrderCanEdit.ToLower())))
                {
                    info.AccountUserCode = string.Empty;
                    info.AccountPassword = string.Empty;
                }
                // Both the site and the game/server of a row must be in the operator's lists. The
                // row values are lowercased, so the lists must hold lowercase entries.
                if (operater.WebSiteMarkList.Contains(info.WebSiteMark.ToLower())
                    && operater.GameAndServerList.Contains(info.GameServerCode.ToLower()))
                    list.Add(info);
            }
            // operater must be non-null and have non-null site and game lists. Rows outside either
            // list are dropped, not masked.
            return list;
        }

        /// <summary>
        /// 查询客服订单视图列表
        /// </summary>
        public static IList<Model.ViewPLClientOrderInfo> GetViewOrderClientList(Hashtable ht)
        {
            // The caller supplies the filter Hashtable directly. A null DataSet, no tables or a
            // null first table each yield null. No credential masking is applied here.
            DataSet ds = DAL.PLGameUserSale.GetViewPLClientOrderInfo(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return null;
            DataTable dt = ds.Tables[0];
            if (dt == null)
                return null;
            IList<Model.ViewPLClientOrderInfo> list = new List<Model.ViewPLClientOrderInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.ViewPLClientOrderInfo info = ReadSendOrderRow(dt.Rows[i]);
                // ReadSendOrderRow does not read LocalPriceTime, so it is filled here. The source
                // must therefore contain this column as well as every column the reader needs.
                info.LocalPriceTime = dt.Rows[i]["LocalPriceTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LocalPriceTime"] : DateTime.MinValue;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 读取一行客服订单视图数据
        /// </summary>
        private static Model.ViewPLClientOrderInfo ReadSendOrderRow(DataRow row)
        {
            // Shared reader for one client-order view row. It also reads AssignTime, SysUserCode,
            // SysUserName and CharacterName, so any table passed in must include those columns.
            // DBNull maps to an empty string, 0, Guid.Empty or DateTime.MinValue.
            Model.ViewPLClientOrderInfo info = new Model.ViewPLClientOrderInfo();
            info.CharacterLevel = row["CharacterLevel"] != DBNull.Value ? (int)row["CharacterLevel"] : 0;
            info.CharacterProfession = row["CharacterProfession"] != DBNull.Value ? row["CharacterProfession"].ToString() : string.Empty;
            info.ClientBeginTime = row["ClientBeginTime"] != DBNull.Value ? (DateTime)row["ClientBeginTime"] : DateTime.MinValue;
            info.ClientComments = row["ClientComments"] != DBNull.Value ? row["ClientComments"].ToString() : string.Empty;
            info.ClientEndTime = row["ClientEndTime"] != DBNull.Value ? (DateTime)row["ClientEndTime"] : DateTime.MinValue;
            info.ClientIP = row["ClientIP"] != DBNull.Value ? row["ClientIP"].ToString() : string.Empty;
            info.ClientLimitTime = row["ClientLimitTime"] != DBNull.Value ? (int)row["ClientLimitTime"] : 0;
            info.ClientOrderGuid = row["ClientOrderGuid"] != DBNull.Value ? (Guid)row["ClientOrderGuid"] : Guid.Empty;
            info.ClientOrderStatus = row["ClientOrderStatus"] != DBNull.Value ? (int)row["ClientOrderStatus"] : 0;
            info.ClientPrice = row["ClientPrice"] != DBNull.Value ? (decimal)row["ClientPrice"] : 0;
            info.ClientReport = row["ClientReport"] != DBNull.Value ? row["ClientReport"].ToString() : string.Empty;
            info.ClientTime = row["ClientTime"] != DBNull.Value ? (DateTime)row["ClientTime"] : DateTime.MinValue;
            info.ClientUserName = row["ClientUserName"] != DBNull.Value ? row["ClientUserName"].ToString() : string.Empty;
            info.Code = row["Code"] != DBNull.Value ? row["Code"].ToString() : string.Empty;
            info.Comments = row["Comments"] != DBNull.Value ? row["Comments"].ToString() : string.Empty;
            info.Email = row["Email"] != DBNull.Value ? row["Email"].ToString() : string.Empty;
            info.Flag = row["Flag"] != DBNull.Value ? (int)row["Flag"] : 0;
            info.GameServerCode = row["GameServerCode"] != DBNull.Value ? row["GameServerCode"].ToString() : string.Empty;
            info.Grade = row["Grade"] != DBNull.Value ? row["Grade"].ToString() : string.Empty;
            info.Guid = row["Guid"] != DBNull.Value ? (Guid)row["Guid"] : Guid.Empty;
            info.GuidClient = row["GuidClient"] != DBNull.Value ? (Guid)row["GuidClient"] : Guid.Empty;
            info.GuidProducts = row["GuidProducts"] != DBNull.Value ? row["GuidProducts"].ToString() : string.Empty;
            info.ItemContent = row["ItemContent"] != DBNull.Value ? row["ItemContent"].ToString() : string.Empty;
            info.OrderContent = row["OrderContent"] != DBNull.Value ? row["OrderContent"].ToString() : string.Empty;
            info.OrderFlag = row["OrderFlag"] != DBNull.Value ? (int)row["OrderFlag"] : 0;
            info.OrderGrade = row["OrderGrade"] != DBNull.Value ? (int)row["OrderGrade"] : 0;
            info.OrderZone = row["OrderZone"] != DBNull.Value ? row["OrderZone"].ToString() : string.Empty;
            info.PaymentPrice = row["PaymentPrice"] != DBNull.Value ? (decimal)row["PaymentPrice"] : 0;
            info.PayMethod = row["PayMethod"] != DBNull.Value ? row["PayMethod"].ToString() : string.Empty;
            info.PlayerBeginTime = row["PlayerBeginTime"] != DBNull.Value ? (DateTime)row["PlayerBeginTime"] : DateTime.MinValue;
            info.PlayerEndTime = row["PlayerEndTime"] != DBNull.Value ? (DateTime)row["PlayerEndTime"] : DateTime.MinValue;
            info.PlayerFullname = row["PlayerFullname"] != DBNull.Value ? row["PlayerFullname"].ToString() : string.Empty;
            info.Status = row["Status"] != DBNull.Value ? (int)row["Status"] : 0;
            info.TotalPrice = row["TotalPrice"] != DBNull.Value ? (decimal)row["TotalPrice"] : 0;
            info.WebSiteMark = row["WebSiteMark"] != DBNull.Value ? row["WebSiteMark"].ToString() : string.Empty;
            info.CreateTime = row["CreateTime"] != DBNull.Value ? (DateTime)row["CreateTime"] : DateTime.MinValue;
            info.AccountUserCode = row["AccountUserCode"] != DBNull.Value ? row["AccountUserCode"].ToString() : string.Empty;
            info.AccountPassword = row["AccountPassword"] != DBNull.Value ? row["AccountPassword"].ToString() : string.Empty;
            info.SysUserCode = row["SysUserCode"] != DBNull.Value ? row["SysUserCode"].ToString() : string.Empty;
            info.SysUserName = row["SysUserName"] != DBNull.Value ? row["SysUserName"].ToString() : string.Empty;
            info.OrderCode = row["OrderCode"] != DBNull.Value ? row["OrderCode"].ToString() : string.Empty;
            info.CharacterName = row["CharacterName"] != DBNull.Value ? row["CharacterName"].ToString() : string.Empty;
            info.OtherPrice = row["OtherPrice"] != DBNull.Value ? (decimal)row["OtherPrice"] : 0;
            // AssignTime is read only by this helper; GetClientOrderSendingList maps its rows
            // itself and does not set it.
            info.AssignTime = row["AssignTime"] != DBNull.Value ? (DateTime)row["AssignTime"] : DateTime.MinValue;
            return info;
        }

        #endregion

        #region 订单搜索查询
        /// <summary>
        /// 查询订单列表
        /// </summary>
        public static Dictionary<string, object> SearchPLOrderInfoList(Arguments.PLOrderQuery query, Entity.SysUser user)
        {
            // PageSum is filled through the search implementation's out parameter and returned
            // alongside the rows.
            int PageSum = 0;
            // The search goes through the SQL Server implementation rather than the DAL facade,
            // and the user is passed along too.
            DataSet ds = SQLServerImp.PLGameUserSaleManage.Value.SearchPLOrderInfoList(query,user, out PageSum);
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
            {
                // Returns null, not an empty dictionary, when no table comes back.
                return null;
            }
            DataTable dt = ds.Tables[0];
            // Masking is done on the DataTable rows, with the same rules as GetList.
            if (user != null)
            {
                if (!user.ModuleList.Contains(PLOrderCanSee.ToLower()) &&
                        !user.ModuleList.Contains(PLOrderCanEdit.ToLower()))
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt.Rows[i]["AccountUserCode"] = string.Empty;
                        dt.Rows[i]["AccountPassword"] = string.Empty;
                    }
                }
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["AccountUserCode"] = string.Empty;
                    dt.Rows[i]["AccountPassword"] = string.Empty;
                }
            }
            // Callers read two keys: "PageSum", holding the int from the out parameter, and
            // "ResultData", holding the masked DataTable.
            Dictionary<string, object> dictonary = new Dictionary<string, object>();
            dictonary.Add("PageSum", PageSum);
            dictonary.Add("ResultData", dt);

            return dictonary;
        }
        #endregion
        #region 订单搜索查询
        /// <summary>
        /// 查询订单列表
        /// </summary>
        public static IList<Entity.PLOrder> SearchPLOrder(Arguments.PLOrderQuery query)
        {
            // A search needs at least an Email or an OrderCode. A null query, or both values null
            // or empty (for example Email "" and OrderCode null), returns null without querying.
            if (query == null || (string.IsNullOrEmpty(query.Email) && string.IsNullOrEmpty(query.OrderCode)))
                return null;
            // The result list is returned as the implementation builds it; no user is involved, so
            // no masking is applied here.
            IList<Entity.PLOrder> list = SQLServerImp.PLGameUserSaleManage.Value.PLOrderSearch(query);

            return list;
        }
        #endregion
        #region 订单日志相关操作

        /// <summary>
        /// 获取订单相关日志
        /// </summary>
        /// <param name="orderguid">订单</param>
        /// <param name="operateuser">请求相关日志的用户</param>
        public static IList<Model.PLOrderLog> GetLogList(Guid orderguid, Entity.SysUser operateuser)
        {
            // Returns an empty list rather than null when nothing is found. The only filter is the
            // order GUID.
            IList<Model.PLOrderLog> list = new List<Model.PLOrderLog>();
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderLog.GuidOrder, orderguid);
            DataSet ds = DAL.PLOperateLog.SelectPLOrderLogList(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PLOrderLog info = new Model.PLOrderLog();
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.CreateUsername = dt.Rows[i]["CreateUsername"] != DBNull.Value ? dt.Rows[i]["CreateUsername"].ToString() : "";
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidOrder = dt.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidOrder"] : Guid.Empty;
                info.LogContent = dt.Rows[i]["LogContent"] != DBNull.Value ? dt.Rows[i]["LogContent"].ToString() : "";
                // Status is parsed from text with int.Parse, so any column type whose string form
                // is a whole number works, unlike the direct (int) unboxing used elsewhere.
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? int.Parse(dt.Rows[i]["Status"].ToString()) : 0;
                list.Add(info);
            }
            dt.Dispose();
            ds.Dispose();
            return list;
        }

        /// <summary>
        /// Overwrites CreateUsername with the operator's name, or System for a null operator, and
        /// CreateTime with local DateTime.Now. Whatever callers set for those two fields is
        /// replaced, while Guid, GuidOrder, Status and LogContent pass through unchanged. Returns
        /// the DAL insert result.
        /// </summary>
        public static bool LogAdd(Model.PLOrderLog orderlog, Entity.SysUser operateuser)
        {
            if (operateuser != null)
                orderlog.CreateUsername = operateuser.Username;
            else
                orderlog.CreateUsername = "System";
            orderlog.CreateTime = System.DateTime.Now;
            return DAL.PLOperateLog.InsertPLOrderLog(orderlog);
        }


        #endregion

        #region 销货单统计
        /// <summary>
        /// When the query has no game/server codes, it is filled with a copy of the operator's
        /// GameAndServerList; codes already set are passed through unchanged. The query object is
        /// modified in place, and operater must be non-null with a non-null list.
        /// </summary>
        public static DataTable SelectPLSaleList(Arguments.PLOrderQuery m_PLQuery, Entity.SysUser operater)
        {
            if (m_PLQuery.GameSeverCode == null)
            {
                IList<string> list = operater.GameAndServerList;
                // Copies into an array because GameSeverCode takes a string[]. An empty operator
                // list gives an empty array, not null.
                string[] arrst = new string[list.Count];
                for (int i = 0; i < list.Count; i++)
                    arrst[i] = list[i];
                m_PLQuery.GameSeverCode = arrst;
            }
            return DAL.PLProduct.SelectPLSaleList(m_PLQuery);
        }

        /// <summary>
        /// 代练销货单汇总统计
        /// </summary>
        public static System.Data.DataTable PLSaleSumAndPriceStat(Hashtable ht, Entity.SysUser operater)
        {
            // A missing key yields null, which the filter helper receives as the requested game
            // code.
            string gameservercode = (string)ht["GameServerCode"];
            // The filter helper returns an empty list when the requested game is outside the
            // operator's list, and then the report is skipped.
            IList<string> gameservers = Common.UserGameServerFilter(gameservercode, operater.GameAndServerList);
            // A null or empty result returns null before any report query.
            if (gameservers == null || gameservers.Count == 0)
            {
                return null;
            }
            // Only the first filtered code is kept, and it overwrites the caller's Hashtable
            // entry, so the caller sees the changed value afterwards.
            ht["GameServerCode"] = gameservers[0];



            string website = (string)ht["WebSiteMark"];
            // The site mark follows the same pattern against the operator's WebSiteMarkList.
            IList<string> websites = Common.UserWebSiteFilter(website, operater.WebSiteMarkList);

            if (websites == null || websites.Count == 0)
            {
                return null;
            }
            // As with the game code, only the first site is used, and the caller's Hashtable is
            // changed.
            ht["WebSiteMark"] = websites[0];

            // The report query receives the Hashtable with both entries narrowed to single values.
            return DAL.Report.PLSaleSumAndPriceStat(ht);
        }
        #endregion

        #region 新工作室订单管理

        #region 代练订单处理
        /// <summary>
        /// 锁定单据
        /// </summary>
        public static bool Lock(Guid orderguid, Entity.SysUser user, bool enforce)
        {
            // Takes the order for this user by writing the user's code and name as holder. It does
            // not check whether another user already holds the order. enforce only switches the
            // log text between the forced and the normal sign-off wording.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(orderguid);
            if (info == null)
                return false;
            Hashtable ht = new Hashtable();
            // user is dereferenced here, so it must be non-null for this method to reach the
            // update.
            ht.Add(Model.ARule.PLOrderInfo.SysUserCode, user.UserCode);
            ht.Add(Model.ARule.PLOrderInfo.SysUserName, user.Username);
            if (DAL.PLGameUserSale.UpdatePLOrderInfo(ht, orderguid))
            {
                // The local copy is updated to match the row, so the Edit notification carries the
                // new holder.
                info.SysUserCode = user.UserCode;
                info.SysUserName = user.Username;
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, null, info);
                if (user != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = user.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = info.Guid;
                    orderlog.Status = info.Status;
                    // The log text includes the order's status name through the enum's ToString,
                    // for example PayNeedCheck.
                    if (enforce)
                        orderlog.LogContent = "强制签收订单。[订单状态：" + ((Arguments.Named.PLOrderStatus)info.Status).ToString()
                            + "]";
                    else
                        orderlog.LogContent = "签收订单。[订单状态：" + ((Arguments.Named.PLOrderStatus)info.Status).ToString()
                            + "]";

                    LogAdd(orderlog, user);
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 锁定单据
        /// </summary>
        public static bool Lock(Arguments.PLOrderHandleArgs args, Entity.SysUser user)
        {
            // Writes the holder the same way as the GUID overload, but writes no log entry; only
            // the Edit notification is sent.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(args.OrderGuid);
            if (info == null)
                return false;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderInfo.SysUserCode, user.UserCode);
            ht.Add(Model.ARule.PLOrderInfo.SysUserName, user.Username);
            if (DAL.PLGameUserSale.UpdatePLOrderInfo(ht, args.OrderGuid))
            {
                info.SysUserCode = user.UserCode;
                info.SysUserName = user.Username;
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, null, info);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 释放单据
        /// </summary>
        public static bool UnLock(Guid orderguid, Entity.SysUser user)
        {
            // A missing order returns false.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(orderguid);
            if (info == null)
                return false;
            // Only the current holder may release the order. A different SysUserCode returns
            // false, and so does an unheld order whose code is "" when the user's code is not.
            if (info.SysUserCode != user.UserCode)
                return false;

            Hashtable ht = new Hashtable();
            // Releasing writes empty strings, the same unheld value that StatusChange writes when
            // unlock is true.
            ht.Add(Model.ARule.PLOrderInfo.SysUserCode, "");
            ht.Add(Model.ARule.PLOrderInfo.SysUserName, "");
            if (DAL.PLGameUserSale.UpdatePLOrderInfo(ht, orderguid))
            {
                info.SysUserCode = "";
                info.SysUserName = "";
                // Listeners get the order with an empty holder.
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, null, info);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 释放单据
        /// </summary>
        public static bool UnLock(Arguments.PLOrderHandleArgs args, Entity.SysUser user)
        {
            // Uses the same release rule as the GUID overload, with the order GUID taken from
            // args.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(args.OrderGuid);
            if (info == null)
                return false;
            // Only the user recorded as holder can release the order.
            if (info.SysUserCode != user.UserCode)
                return false;

            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderInfo.SysUserCode, "");
            ht.Add(Model.ARule.PLOrderInfo.SysUserName, "");
            if (DAL.PLGameUserSale.UpdatePLOrderInfo(ht, args.OrderGuid))
            {
                info.SysUserCode = "";
                info.SysUserName = "";
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, null, info);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 订单状态转换
        /// </summary>
        internal static bool StatusChange(Guid orderguid, Arguments.Named.PLOrderStatus status, bool unlock)
        {
            // Internal helper behind SetCheck, SetProblem, SetInvaid, ClientProblem and SetAssign.
            // It sends no notifications and writes no logs; the callers do that. An empty GUID
            // returns false.
            if (orderguid == Guid.Empty)
                return false;
            Hashtable ht = new Hashtable();
            // Moving to Completed also blanks the stored account name and password in the same
            // update.
            if (status == Arguments.Named.PLOrderStatus.Completed)
            {
                ht.Add(Model.ARule.PLOrderInfo.AccountUserCode, string.Empty);
                ht.Add(Model.ARule.PLOrderInfo.AccountPassword, string.Empty);
            }
            ht.Add(Model.ARule.PLOrderInfo.Status, (int)status);
            // unlock = true clears the holder in the same write. SetCheck passes true, so a
            // reviewed order is released; ClientProblem passes false, so the holder is kept.
            if (unlock)
            {
                ht.Add(Model.ARule.PLOrderInfo.SysUserCode, "");
                ht.Add(Model.ARule.PLOrderInfo.SysUserName, "");
            }

            return DAL.PLGameUserSale.UpdatePLOrderInfo(ht, orderguid);
        }

        /// <summary>
        /// 编辑订单基本信息
        /// </summary>
        public static bool Edit(Model.PLOrderInfo orderinfo, Entity.SysUser operateuser)
        {
            // An empty GUID is rejected. Status is always written, so callers must pass the
            // order's current status unless they mean to change it.
            if (orderinfo.Guid == Guid.Empty)
                return false;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderInfo.Status, orderinfo.Status);
            if (operateuser != null)
            {
                // Account fields are written only for holders of the edit module and only when
                // non-empty, so an empty value never clears a stored credential through Edit.
                if (operateuser.ModuleList.Contains(PLOrderCanEdit.ToLower()))
                {
                    if (orderinfo.AccountUserCode != null && orderinfo.AccountUserCode != string.Empty)
                        ht.Add(Model.ARule.PLOrderInfo.AccountUserCode, orderinfo.AccountUserCode);
                    if (orderinfo.AccountPassword != null && orderinfo.AccountPassword != string.Empty)
                        ht.Add(Model.ARule.PLOrderInfo.AccountPassword, orderinfo.AccountPassword);
                }
            }
            // Character name, profession and game/server code follow the same rule: they are
            // written only when non-empty.
            if (orderinfo.CharacterName != null && orderinfo.CharacterName != string.Empty)
                ht.Add(Model.ARule.PLOrderInfo.CharacterName, orderinfo.CharacterName);
            if (orderinfo.CharacterProfession != null && orderinfo.CharacterProfession != string.Empty)
                ht.Add(Model.ARule.PLOrderInfo.CharacterProfession, orderinfo.CharacterProfession);
            // CharacterLevel is written whenever it is zero or more, so a level of 0 overwrites
            // the stored one; a negative value skips the column.
            if (orderinfo.CharacterLevel >= 0)
                ht.Add(Model.ARule.PLOrderInfo.CharacterLevel, orderinfo.CharacterLevel);
            if (orderinfo.GameServerCode != null && orderinfo.GameServerCode.Length > 0)
                ht.Add(Model.ARule.PLOrderInfo.GameServerCode, orderinfo.GameServerCode);

            bool result = DAL.PLGameUserSale.UpdatePLOrderInfo(ht, orderinfo.Guid);
            // The log is written only when the update succeeded, Common.RunAtForm is set and an
            // operator is known. Edit sends no notification.
            if (result && Common.RunAtForm)
            {
                if (operateuser != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = orderinfo.Guid;
                    orderlog.Status = orderinfo.Status;
                    orderlog.LogContent = operateuser.Username + ":修改订单基本信息";
                    LogAdd(orderlog, operateuser);
                }
            }
            return result;
        }

        /// <summary>
        /// 订单标识
        /// </summary>
        internal static bool FlagSet(Guid orderguid, int orderflag)
        {
            // Replaces OrderFlag with the given value outright. Combining bits is left to the
            // caller, as the overload below does.
            if (orderguid == Guid.Empty)
                return false;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderInfo.OrderFlag, orderflag);
            return DAL.PLGameUserSale.UpdatePLOrderInfo(ht, orderguid);
        }

        /// <summary>
        /// 订单标识
        /// </summary>
        internal static bool FlagSet(Guid orderguid, int currentflag, Arguments.Named.PLProblemsOrderFlag[] orderflags)
        {
            // Adds problem flags to an order's OrderFlag bit set. A null flag array or an empty
            // GUID returns false.
            if (orderguid == Guid.Empty || orderflags == null)
                return false;
            // A negative currentflag means the current value is unknown, so the stored OrderFlag
            // is read first; a missing order returns false.
            if (currentflag < 0)
            {
                Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(orderguid);
                if (info == null)
                    return false;
                currentflag = info.OrderFlag;
            }
            // Each enum value maps to one bit and is ORed in, so bits are only added and a
            // repeated flag changes nothing. Example: stored 0x1 with Flag3 and Flag6 gives 0x1 |
            // 0x4 | 0x20 = 0x25 (37). Flag4 and Flag5 map to 0x8 and 0x10; a value not listed
            // leaves the number unchanged.
            for (int i = 0; i < orderflags.Length; i++)
            {
                if (orderflags[i] == Arguments.Named.PLProblemsOrderFlag.Flag1)
                    currentflag = currentflag | 0x1;
                else if (orderflags[i] == Arguments.Named.PLProblemsOrderFlag.Flag2)
                    currentflag = currentflag | 0x2;
                else if (orderflags[i] == Arguments.Named.PLProblemsOrderFlag.Flag3)
                    currentflag = currentflag | 0x4;
                else if (orderflags[i] == Arguments.Named.PLProblemsOrderFlag.Flag6)
                    currentflag = currentflag | 0x20;
                else if (orderflags[i] == Arguments.Named.PLProblemsOrderFlag.Flag7)
                    currentflag = currentflag | 0x40;
                else if (orderflags[i] == Arguments.Named.PLProblemsOrderFlag.Flag4)
                    currentflag = currentflag | 0x8;
                else if (orderflags[i] == Arguments.Named.PLProblemsOrderFlag.Flag5)
                    currentflag = currentflag | 0x10;
            }
            // The combined value is written through the simple overload above.
            return FlagSet(orderguid, currentflag);
        }

        /// <summary>
        /// 订单付款审核
        /// </summary>
        public static bool SetCheck(Arguments.PLOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // Payment review applies only to orders in PayNeedCheck; any other status, or a
            // missing order, returns false.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(args.OrderGuid);
            if (info == null || info.Status != (int)Arguments.Named.PLOrderStatus.PayNeedCheck)
                return false;

            // Moves the order to PayChecked and clears the holder in one update.
            bool result = StatusChange(args.OrderGuid, Arguments.Named.PLOrderStatus.PayChecked, true);
            if (result && Common.RunAtForm)
            {
                // The local copy is aligned with what was written before it is published, because
                // the notification receives this object.
                info.SysUserCode = "";
                info.SysUserName = "";
                info.Status = (int)Arguments.Named.PLOrderStatus.PayChecked;

                // The order is removed from "new" by GUID and added to "wait" as an object,
                // matching the PayNeedCheck and PayChecked filters of GetNewList and GetWaitList.
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "new", args.OrderGuid);
                Trigger.PLOrderCall(BLL.Event.EventType.Add, "wait", info);

                if (operateuser != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = info.Guid;
                    orderlog.Status = info.Status;
                    orderlog.LogContent = "订单付款审核完成";
                    LogAdd(orderlog, (operateuser));
                }
            }
            return result;
        }

        /// <summary>
        /// 订单设置成问题单
        /// </summary>
        public static bool SetProblem(Arguments.PLOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // A missing order returns false before anything is written.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(args.OrderGuid);
            if (info == null)
                return false;
            IList<Model.PLOrderClient> clientlist = GetClientOrderList(args.OrderGuid);
            // The && short-circuits: if the status change fails, no flags are written. If it
            // succeeds but FlagSet fails, for example because args.OrderFlags is null, the order
            // stays ProblemCreated and the method returns false. FlagSet gets the order's current
            // OrderFlag, so new bits are added to the existing ones.
            bool result = StatusChange(args.OrderGuid, Arguments.Named.PLOrderStatus.ProblemCreated, true)
                && FlagSet(args.OrderGuid, info.OrderFlag, args.OrderFlags);
            if (result && Common.RunAtForm)
            {
                info.SysUserCode = "";
                info.SysUserName = "";
                info.Status = (int)Arguments.Named.PLOrderStatus.ProblemCreated;

                // Listeners drop the order from "new" and add it to "problem".
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "new", args.OrderGuid);
                Trigger.PLOrderCall(BLL.Event.EventType.Add, "problem", info);

                if (operateuser != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = info.Guid;
                    orderlog.Status = info.Status;
                    // The handler's free-text HandleLog is appended to the log text.
                    orderlog.LogContent = "设置成问题单: " + args.HandleLog;
                    LogAdd(orderlog, (operateuser));
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the order back to Assigned without changing the holder and without sending a
        /// notification. The log records the ProblemsOrderStatus.Solve value as its status.
        /// </summary>
        public static bool SetProblemOK(Guid _orderguid, Entity.SysUser operateuser)
        {
            Hashtable ht = new Hashtable();
            int status =(int)Arguments.Named.PLOrderStatus.Assigned;
            ht.Add(Model.ARule.PLOrderInfo.Status, status);
            DAL.PLGameUserSale.UpdatePLOrderInfo(ht, _orderguid);
            if (operateuser != null)
            {
                Model.PLOrderLog orderlog = new Model.PLOrderLog();
                orderlog.CreateTime = System.DateTime.Now;
                orderlog.CreateUsername = operateuser.Username;
                orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                orderlog.GuidOrder = _orderguid;
                orderlog.Status = (int)Arguments.Named.ProblemsOrderStatus.Solve;
                orderlog.LogContent = "设置问题单继续下发";
                LogAdd(orderlog, (operateuser));
            }
            return true;
        }

        /// <summary>
        /// 订单设置成取消单
        /// </summary>
        public static bool SetInvaid(Arguments.PLOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // Cancels an order. The status becomes Cancelled and the holder is cleared first;
            // then, only when Common.RunAtForm is set, each client order not yet cancelled is
            // cancelled, its credentials blanked and its products freed.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(args.OrderGuid);
            if (info == null)
                return false;

            // The parent status is written before the client orders are read, so the order is
            // already Cancelled when any later step returns false.
            bool result = StatusChange(args.OrderGuid, Arguments.Named.PLOrderStatus.Cancelled, true);
            IList<Model.PLOrderClient> clientlist = GetClientOrderList(args.OrderGuid);
            if (result && Common.RunAtForm)
            {

                // Outside form mode this whole block is skipped, including the client-order
                // cancellation, so only the parent status changes.
                if (clientlist != null && clientlist.Count > 0)
                {
                    for (int i = 0; i < clientlist.Count; i++)
                    {
                        if (clientlist[i].Status != (int)Arguments.Named.PLClientOrderStatus.Cancelled)
                        {
                            Hashtable pclientht = new Hashtable();
                            pclientht.Add(Model.ARule.PLOrderClient.AccountUserCode, "");
                            pclientht.Add(Model.ARule.PLOrderClient.AccountPassword, "");
                            pclientht.Add(Model.ARule.PLOrderClient.Status, (int)Arguments.Named.PLClientOrderStatus.Cancelled);
                            // A failed client update returns false at once, skipping the remaining
                            // client orders, the notifications and the log.
                            bool result3 = DAL.PLGameUserSale.UpdatePLOrderClient(pclientht, clientlist[i].Guid);
                            if (!result3)
                                return false;
                            // GuidProducts is a comma-separated GUID list. Only 36-character
                            // pieces (the hyphenated form) are parsed, so blanks and pieces of
                            // other lengths are skipped. Example: "A,,B", with A and B as
                            // 36-character GUID strings, yields two GUIDs. A 36-character piece
                            // that is not a GUID throws FormatException, which the catch turns
                            // into false.
                            string[] productstring = clientlist[i].GuidProducts.Split(',');
                            IList<Guid> productlist = new List<Guid>();
                            try
                            {
                                for (int j = 0; j < productstring.Length; j++)
                                {
                                    if (productstring[j] != string.Empty && productstring[j].Length == 36)
                                        productlist.Add(new Guid(productstring[j]));
                                }
                            }
                            catch
                            {
                                return false;
                            }
                            productstring = null;
                            pclientht = new Hashtable();
                            // Products are freed by setting Assigned to false, so SetAssign's
                            // all-assigned check counts them as unassigned again.
                            pclientht.Add(Model.ARule.PLOrderProduct.Assigned, false);
                            bool result2 = true;
                            for (int j = 0; j < productlist.Count; j++)
                            {
                                result2 = DAL.PLGameUserSale.UpdatePLOrderProduct(pclientht, productlist[j]);
                                if (!result2)
                                    return false;
                            }

                            info.SysUserCode = "";
                            info.SysUserName = "";
                            info.Status = (int)Arguments.Named.PLOrderStatus.Cancelled;
                            clientlist[i].Status = (int)Arguments.Named.PLClientOrderStatus.Cancelled;

                            // Each client order is published as a merged view built from the
                            // parent and the client row.
                            Trigger.PLOrderCall(BLL.Event.EventType.Edit, "orderclient", ConvertToPLOrderView(info, clientlist[i]));
                        }
                        else
                        {
                            // Client orders that were already cancelled are only republished, not
                            // rewritten.
                            info.SysUserCode = "";
                            info.SysUserName = "";
                            info.Status = (int)Arguments.Named.PLOrderStatus.Cancelled;

                            Trigger.PLOrderCall(BLL.Event.EventType.Edit, "orderclient", ConvertToPLOrderView(info, clientlist[i]));
                        }
                    }
                }

                info.SysUserCode = "";
                info.SysUserName = "";
                info.Status = (int)Arguments.Named.PLOrderStatus.Cancelled;

                // After the loop the order leaves "new" and "problem" and is added to "cancel".
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "new", args.OrderGuid);
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "problem", args.OrderGuid);
                Trigger.PLOrderCall(BLL.Event.EventType.Add, "cancel", info);

                if (operateuser != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = info.Guid;
                    orderlog.Status = info.Status;
                    orderlog.LogContent = "设置成无效单";
                    LogAdd(orderlog, (operateuser));
                }
            }
            return result;

        }

        #endregion
        #region 客服订单处理
        public static bool ClientBegin(Arguments.PLOrderHandleArgs args, Entity.WebUser operateuser)
        {
            // Starting work is allowed only for the client the order was sent to (GuidClient must
            // match) and only from Assign.
            Model.ViewPLClientOrderInfo cinfo = DAL.PLGameUserSale.SelectViewPLClientOrderInfo(args.ClientOrderGuid);
            if (cinfo == null || cinfo.GuidClient != args.ClientGuid || cinfo.ClientOrderStatus != (int)Arguments.Named.PLClientOrderStatus.Assign)
                return false;

            Hashtable ht = new Hashtable();
            // The begin time uses the same UTC+8 clock as order creation, and the same value goes
            // to both the row and the local copy.
            DateTime now = DateTime.UtcNow.AddHours(8);
            ht.Add(Model.ARule.PLOrderClient.ClientBeginTime, now);
            ht.Add(Model.ARule.PLOrderClient.Status, (int)Arguments.Named.PLClientOrderStatus.Working);

            if (DAL.PLGameUserSale.UpdatePLOrderClient(ht, args.ClientOrderGuid))
            {
                cinfo.ClientBeginTime = now;
                cinfo.ClientOrderStatus = (int)Arguments.Named.PLClientOrderStatus.Working;
                // This Edit notification is sent whether or not Common.RunAtForm is set.
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, "orderclient", cinfo);
                return true;
            }
            return false;
        }

        public static bool ClientProblem(Arguments.PLOrderHandleArgs args, Entity.WebUser operateuser)
        {
            // A problem can be reported only by the owning client and only from Working.
            Model.ViewPLClientOrderInfo cinfo = DAL.PLGameUserSale.SelectViewPLClientOrderInfo(args.ClientOrderGuid);
            if (cinfo == null || args.ClientGuid != cinfo.GuidClient || cinfo.ClientOrderStatus != (int)Arguments.Named.PLClientOrderStatus.Working)
                return false;

            Hashtable ht = new Hashtable();
            // The client row gets Problem status, the client's remark in ClientComments and
            // blanked credentials.
            ht.Add(Model.ARule.PLOrderClient.AccountUserCode, "");
            ht.Add(Model.ARule.PLOrderClient.AccountPassword, "");
            ht.Add(Model.ARule.PLOrderClient.Status, (int)Arguments.Named.PLClientOrderStatus.Problem);
            ht.Add(Model.ARule.PLOrderClient.ClientComments, args.Remark);
            bool result = DAL.PLGameUserSale.UpdatePLOrderClient(ht, cinfo.ClientOrderGuid);
            if (result && Common.RunAtForm)
            {
                // The parent moves to ProblemCreated and keeps its holder (unlock false). If that
                // update fails, the method returns false even though the client row is already
                // Problem.
                if (StatusChange(cinfo.Guid, Arguments.Named.PLOrderStatus.ProblemCreated, false))
                {
                    cinfo.ClientOrderStatus = (int)Arguments.Named.PLClientOrderStatus.Problem;
                    // The client order is published both to the "client" list and as an edit to
                    // "orderclient".
                    Trigger.PLOrderCall(BLL.Event.EventType.Add, "client", cinfo);
                    Trigger.PLOrderCall(BLL.Event.EventType.Edit, "orderclient", cinfo);
                }
                else
                    return false;
            }
            return result;
        }

        /// <summary>
        /// 更新代练报告
        /// </summary>
        public static bool UpdatePLClientReport(Model.PLOrderClient plOrderReport)
        {
            // Writes only ClientReport for the client order whose Guid is given. Null input
            // returns false. There is no status check, notification or log.
            if (plOrderReport == null)
                return false;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderClient.ClientReport, plOrderReport.ClientReport);
            return DAL.PLGameUserSale.UpdatePLOrderClient(ht, plOrderReport.Guid);
        }

        public static bool UpdatePLClientInfo(Model.PLOrderClient info)
        {
            // Writes ten client-order columns from info without checking any of them, so default
            // values overwrite the stored ones. Status, credentials and products are not touched.
            // A null info or an empty Guid returns false.
            if (info == null || info.Guid == Guid.Empty)
                return false;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderClient.ClientBeginTime, info.ClientBeginTime);
            ht.Add(Model.ARule.PLOrderClient.ClientComments, info.ClientComments);
            ht.Add(Model.ARule.PLOrderClient.ClientLimitTime, info.ClientLimitTime);
            ht.Add(Model.ARule.PLOrderClient.ClientPrice, info.ClientPrice);
            ht.Add(Model.ARule.PLOrderClient.ClientTime, info.ClientTime);
            ht.Add(Model.ARule.PLOrderClient.ClientUserName, info.ClientUserName);
            ht.Add(Model.ARule.PLOrderClient.GuidClient, info.GuidClient);
            ht.Add(Model.ARule.PLOrderClient.ItemContent, info.ItemContent);
            ht.Add(Model.ARule.PLOrderClient.OtherPrice, info.OtherPrice);
            ht.Add(Model.ARule.PLOrderClient.PaymentPrice, info.PaymentPrice);
            return DAL.PLGameUserSale.UpdatePLOrderClient(ht, info.Guid);
        }

        public static bool ClientComplete(Arguments.PLOrderHandleArgs args, Entity.WebUser operateuser)
        {
            // Uses the same owner and Working checks as ClientProblem.
            Model.ViewPLClientOrderInfo cinfo = DAL.PLGameUserSale.SelectViewPLClientOrderInfo(args.ClientOrderGuid);
            if (cinfo == null || args.ClientGuid != cinfo.GuidClient || cinfo.ClientOrderStatus != (int)Arguments.Named.PLClientOrderStatus.Working)
                return false;

            // The client row becomes Completed with blanked credentials, the remark in
            // ClientComments and a UTC+8 end time. The parent status is left unchanged;
            // SetComplete writes it after review.
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderClient.AccountUserCode, "");
            ht.Add(Model.ARule.PLOrderClient.AccountPassword, "");
            ht.Add(Model.ARule.PLOrderClient.Status, (int)Arguments.Named.PLClientOrderStatus.Completed);
            ht.Add(Model.ARule.PLOrderClient.ClientComments, args.Remark);
            ht.Add(Model.ARule.PLOrderClient.ClientEndTime, DateTime.UtcNow.AddHours(8));
            bool result = DAL.PLGameUserSale.UpdatePLOrderClient(ht, cinfo.ClientOrderGuid);
            if (result && Common.RunAtForm)
            {
                cinfo.ClientOrderStatus = (int)Arguments.Named.PLClientOrderStatus.Completed;
                // Notifies "client" and "orderclient" only in form mode.
                Trigger.PLOrderCall(BLL.Event.EventType.Add, "client", cinfo);
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, "orderclient", cinfo);
            }
            return result;
        }

        public static bool SetComplete(Arguments.PLOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // Operator review of a client order. Its status must be Assign, Working, Problem or
            // Completed; any other status returns false.
            Model.ViewPLClientOrderInfo cinfo = DAL.PLGameUserSale.SelectViewPLClientOrderInfo(args.ClientOrderGuid);
            if (cinfo == null)
                return false;
            if (cinfo == null || (cinfo.ClientOrderStatus != (int)Arguments.Named.PLClientOrderStatus.Assign
                && cinfo.ClientOrderStatus != (int)Arguments.Named.PLClientOrderStatus.Working
                && cinfo.ClientOrderStatus != (int)Arguments.Named.PLClientOrderStatus.Problem
                && cinfo.ClientOrderStatus != (int)Arguments.Named.PLClientOrderStatus.Completed))
                return false;
            // OtherData must be a Dictionary<string, decimal> holding "payvalue" and "type"; a
            // missing key throws KeyNotFoundException.
            if (args.OtherData == null || !(args.OtherData is Dictionary<string, decimal>))
                return false;

            Dictionary<string, decimal> temp = (Dictionary<string, decimal>)args.OtherData;

            Hashtable ht = new Hashtable();
            // payvalue becomes the client order's PaymentPrice.
            ht.Add(Model.ARule.PLOrderClient.PaymentPrice, temp["payvalue"]);
            // A type of 1 frees the client order's products (Assigned false) before the row is
            // marked Success; any other type leaves them assigned. Product parsing follows the
            // same 36-character rule as elsewhere.
            if (temp["type"] == 1)
            {
                string[] productstring = cinfo.GuidProducts.Split(',');
                IList<Guid> productlist = new List<Guid>();
                try
                {
                    for (int i = 0; i < productstring.Length; i++)
                    {
                        if (productstring[i] != string.Empty && productstring[i].Length == 36)
                            productlist.Add(new Guid(productstring[i]));
                    }
                }
                catch
                {
                    return false;
                }
                productstring = null;
                Hashtable phtp = new Hashtable();
                phtp.Add(Model.ARule.PLOrderProduct.Assigned, false);
                bool isupdate = true;
                for (int i = 0; i < productlist.Count; i++)
                {
                    isupdate = DAL.PLGameUserSale.UpdatePLOrderProduct(phtp, productlist[i]);
                    if (!isupdate)
                        return false;
                }
            }
            // The client order becomes Success, the remark is stored as Grade, and the credentials
            // on the client row are blanked.
            ht.Add(Model.ARule.PLOrderClient.Status, (int)Arguments.Named.PLClientOrderStatus.Success);
            ht.Add(Model.ARule.PLOrderClient.Grade, args.Remark);
            ht.Add(Model.ARule.PLOrderClient.AccountUserCode, string.Empty);
            ht.Add(Model.ARule.PLOrderClient.AccountPassword, string.Empty);
            // Only after the client update succeeds is the parent set to Finished. The value
            // returned is the client update's result.
            bool result = DAL.PLGameUserSale.UpdatePLOrderClient(ht, cinfo.ClientOrderGuid);
            if (result)
            {
                Hashtable hta = new Hashtable();
                hta.Add(Model.ARule.PLOrderInfo.Status, (int)Arguments.Named.PLOrderStatus.Finished);
                DAL.PLGameUserSale.UpdatePLOrderInfo(hta, cinfo.Guid);
                cinfo.ClientOrderStatus = (int)Arguments.Named.PLClientOrderStatus.Success;
                // The Edit notification is sent even outside form mode; removal from "client" and
                // the log require Common.RunAtForm.
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, "orderclient", cinfo);
                if (Common.RunAtForm)
                {
                    Trigger.PLOrderCall(BLL.Event.EventType.Remove, "client", cinfo.ClientOrderGuid);
                    if (operateuser != null)
                    {
                        Model.PLOrderLog orderlog = new Model.PLOrderLog();
                        orderlog.CreateTime = System.DateTime.Now;
                        orderlog.CreateUsername = operateuser.Username;
                        orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        orderlog.GuidOrder = cinfo.Guid;
                        // cinfo.Status holds the parent status read before Finished was written,
                        // so the log records that earlier status.
                        orderlog.Status = cinfo.Status;
                        orderlog.LogContent = "执行订单完成审核。" + args.HandleLog;
                        LogAdd(orderlog, (operateuser));
                    }
                }
            }
            return result;

        }
        #endregion

        #region 代练订单 单次处理

        /// <summary>
        /// 订单设置成完成
        /// </summary>
        /// <param name="args">OtherData 为订单客户端信息列表</param>
        /// <param name="operateuser">操作者</param>
        public static bool SetPlOrderComplete(Arguments.PLOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // A missing order returns false.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(args.OrderGuid);
            if (info == null)
                return false;
            // Completion is refused while any client order is still in Assign, Working, Problem or
            // Completed. For example, one Working client order gives cno 1 and returns false.
            // Client orders in other statuses do not block.
            int cno = DAL.PLGameUserSale.GetPLOrderClientStatusCount(args.OrderGuid, new int[] { (int)Arguments.Named.PLClientOrderStatus.Assign,
                (int)Arguments.Named.PLClientOrderStatus.Working,(int)Arguments.Named.PLClientOrderStatus.Problem,(int)Arguments.Named.PLClientOrderStatus.Completed});
            if (cno != 0)
            {
                return false;
            }
            int status = 0;
            // Only the first CompleteFlags entry is used, and it is stored in the Flag column. A
            // null or empty array returns false.
            if (args.CompleteFlags != null && args.CompleteFlags.Length > 0)
            {
                status = (int)args.CompleteFlags[0];
            }
            else
            {
                return false;
            }
            // One update blanks the credentials and the holder and sets Completed, the same
            // columns StatusChange writes for Completed with unlock, plus Flag.
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderInfo.AccountUserCode, string.Empty);
            ht.Add(Model.ARule.PLOrderInfo.AccountPassword, string.Empty);
            ht.Add(Model.ARule.PLOrderInfo.Status, (int)Arguments.Named.PLOrderStatus.Completed);
            ht.Add(Model.ARule.PLOrderInfo.Flag, status);
            ht.Add(Model.ARule.PLOrderInfo.SysUserCode, "");
            ht.Add(Model.ARule.PLOrderInfo.SysUserName, "");
            bool result = false;
            // When OtherData is a client-order list, the DAL's combined completion call receives
            // it along with the same column set; otherwise only the order row is updated.
            if (args.OtherData != null && args.OtherData is IList<Model.PLOrderClient>)
            {
                result = DAL.PLGameUserSale.PLPrderCompleteSet(ht, args.OrderGuid, (IList<Model.PLOrderClient>)args.OtherData);
            }
            else
            {
                result = DAL.PLGameUserSale.UpdatePLOrderInfo(ht, args.OrderGuid);
            }

            if (result && Common.RunAtForm)
            {
                // The order is removed from each of the four list keys it could be in.
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "new", args.OrderGuid);
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "problem", args.OrderGuid);
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "orderclient", args.OrderGuid);
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "cancel", args.OrderGuid);
                if (operateuser != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = args.OrderGuid;
                    orderlog.Status = (int)Arguments.Named.PLOrderStatus.Completed;
                    orderlog.LogContent = "执行订单完成操作:" + args.HandleLog;
                    LogAdd(orderlog, (operateuser));
                }
            }
            // Returns the update result. Triggers and the log also depend on result.
            return result;
        }

        /// <summary>
        /// 修改代练订单支付金额
        /// </summary>
        public static bool UpdateClientPrice(Arguments.PLOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // A missing order returns false.
            Model.PLOrderInfo info = DAL.PLGameUserSale.SelectPLOrderInfo(args.OrderGuid);
            if (info == null)
                return false;
            // Prices can be changed only while the parent is Assigned or Completed.
            if (info.Status != (int)Arguments.Named.PLOrderStatus.Assigned
                && info.Status != (int)Arguments.Named.PLOrderStatus.Completed)
                return false;
            // OtherData must be a non-empty IList<PLOrderClient>. Each entry's Guid selects the
            // row, and only PaymentPrice and OtherPrice are written.
            if (args.OtherData == null || !(args.OtherData is IList<Model.PLOrderClient>))
                return false;

            IList<Model.PLOrderClient> plclientlist = (IList<Model.PLOrderClient>)args.OtherData;
            if (plclientlist.Count <= 0)
                return false;
            bool result = false;
            // Stops at the first failed update and returns false.
            for (int i = 0; i < plclientlist.Count; i++)
            {
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.PLOrderClient.PaymentPrice, plclientlist[i].PaymentPrice);
                ht.Add(Model.ARule.PLOrderClient.OtherPrice, plclientlist[i].OtherPrice);
                result = DAL.PLGameUserSale.UpdatePLOrderClient(ht, plclientlist[i].Guid);
                if (!result)
                    return false;
            }
            // Sends no notification; the log is written only in form mode with an operator.
            if (result && Common.RunAtForm)
            {
                if (operateuser != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = args.OrderGuid;
                    orderlog.LogContent = "修改订单支付金额:" + args.HandleLog;
                    LogAdd(orderlog, (operateuser));
                }
            }
            return result;
        }

        /// <summary>
        /// 执行订单收回
        /// </summary>
        public static bool SetRecover(Arguments.PLOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // Recovers one client order from its client. The order must be in Assign, Working,
            // Problem, Completed or Success; it becomes Cancelled with blanked credentials, and
            // its products are freed.
            Model.PLOrderClient cinfo = DAL.PLGameUserSale.SelectPLOrderClient(args.ClientOrderGuid);
            if (cinfo == null || (cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Assign
                && cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Working
                && cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Problem
                && cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Completed
                && cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Success))
                return false;
            // The parent is looked up by the client row's GuidOrder and must exist.
            Model.PLOrderInfo pinfo = DAL.PLGameUserSale.SelectPLOrderInfo(cinfo.GuidOrder);
            if (pinfo == null)
                return false;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderClient.AccountUserCode, "");
            ht.Add(Model.ARule.PLOrderClient.AccountPassword, "");
            ht.Add(Model.ARule.PLOrderClient.Status, (int)Arguments.Named.PLClientOrderStatus.Cancelled);
            if (!DAL.PLGameUserSale.UpdatePLOrderClient(ht, cinfo.Guid))
                return false;
            // Product GUIDs are parsed under the same 36-character rule as SetInvaid; a malformed
            // 36-character piece returns false after the client row has already been updated.
            string[] productstring = cinfo.GuidProducts.Split(',');
            IList<Guid> productlist = new List<Guid>();
            try
            {
                for (int i = 0; i < productstring.Length; i++)
                {
                    if (productstring[i] != string.Empty && productstring[i].Length == 36)
                        productlist.Add(new Guid(productstring[i]));
                }
            }
            catch
            {
                return false;
            }
            productstring = null;
            ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderProduct.Assigned, false);
            bool result = true;
            for (int i = 0; i < productlist.Count; i++)
            {
                result = DAL.PLGameUserSale.UpdatePLOrderProduct(ht, productlist[i]);
                if (!result)
                    return false;
            }
            bool cancel = false;

            // Counts active client orders, in the same four statuses as SetPlOrderComplete, for
            // args.OrderGuid. A count of zero sends the parent back to PayNeedCheck and clears its
            // holder, a status SetAssign accepts again.
            int cno = DAL.PLGameUserSale.GetPLOrderClientStatusCount(args.OrderGuid, new int[] { (int)Arguments.Named.PLClientOrderStatus.Assign,
                (int)Arguments.Named.PLClientOrderStatus.Working,(int)Arguments.Named.PLClientOrderStatus.Problem,(int)Arguments.Named.PLClientOrderStatus.Completed});

            if (cno == 0)
            {
                Hashtable htp = new Hashtable();
                htp.Add(Model.ARule.PLOrderInfo.Status, Arguments.Named.PLOrderStatus.PayNeedCheck);
                htp.Add(Model.ARule.PLOrderInfo.SysUserCode, string.Empty);
                htp.Add(Model.ARule.PLOrderInfo.SysUserName, string.Empty);
                // Only the holder fields of the local copy change; pinfo.Status keeps the value
                // read before the update.
                pinfo.SysUserName = string.Empty;
                pinfo.SysUserCode = string.Empty;
                cancel = true;
                if (!DAL.PLGameUserSale.UpdatePLOrderInfo(htp, cinfo.GuidOrder))
                    return false;
            }

            if (Common.RunAtForm)
            {
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "client", cinfo.Guid);
                // The dispatch uses that earlier status. Example: if a parent in Assigned has its
                // last client order recovered, the row becomes PayNeedCheck, but pinfo.Status is
                // still Assigned, so the final branch adds it to "new".
                if (pinfo.Status == (int)Arguments.Named.PLOrderStatus.PayNeedCheck)
                    Trigger.PLOrderCall(BLL.Event.EventType.Edit, "new", pinfo);
                else if (pinfo.Status == (int)Arguments.Named.PLOrderStatus.ProblemCreated)
                    Trigger.PLOrderCall(BLL.Event.EventType.Edit, "problem", pinfo);
                else if (pinfo.Status == (int)Arguments.Named.PLOrderStatus.Cancelled)
                    Trigger.PLOrderCall(BLL.Event.EventType.Edit, "cancel", pinfo);
                else
                    Trigger.PLOrderCall(BLL.Event.EventType.Add, "new", pinfo);
                cinfo.Status = (int)Arguments.Named.PLOrderStatus.Cancelled;
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, "orderclient", ConvertToPLOrderView(pinfo, cinfo));
                if (operateuser != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = cinfo.GuidOrder;
                    // The log status is PayNeedCheck when the parent was reset, otherwise the
                    // parent status as read.
                    if (cancel)
                        orderlog.Status = (int)Arguments.Named.PLOrderStatus.PayNeedCheck;
                    else
                        orderlog.Status = pinfo.Status;
                    orderlog.LogContent = "执行订单收回";
                    LogAdd(orderlog, operateuser);
                }
            }
            // Returns true once the writes succeed; notifications and the log require
            // Common.RunAtForm.
            return true;
        }

        /// <summary>
        /// 执行订单收回
        /// </summary>
        public static bool SetRecoverAndCancel(Arguments.PLOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // Follows the same flow as SetRecover, except that the client row becomes invalid
            // instead of Cancelled and its ClientPrice is set to 0.
            Model.PLOrderClient cinfo = DAL.PLGameUserSale.SelectPLOrderClient(args.ClientOrderGuid);
            if (cinfo == null || (cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Assign
                && cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Working
                && cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Problem
                && cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Completed
                && cinfo.Status != (int)Arguments.Named.PLClientOrderStatus.Success))
                return false;
            Model.PLOrderInfo pinfo = DAL.PLGameUserSale.SelectPLOrderInfo(cinfo.GuidOrder);
            if (pinfo == null)
                return false;
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderClient.AccountUserCode, "");
            ht.Add(Model.ARule.PLOrderClient.AccountPassword, "");
            ht.Add(Model.ARule.PLOrderClient.Status, (int)Arguments.Named.PLClientOrderStatus.invalid);
            // ClientPrice is zeroed in the same update as the status change.
            ht.Add(Model.ARule.PLOrderClient.ClientPrice, 0);
            if (!DAL.PLGameUserSale.UpdatePLOrderClient(ht, cinfo.Guid))
                return false;
            string[] productstring = cinfo.GuidProducts.Split(',');
            IList<Guid> productlist = new List<Guid>();
            try
            {
                for (int i = 0; i < productstring.Length; i++)
                {
                    if (productstring[i] != string.Empty && productstring[i].Length == 36)
                        productlist.Add(new Guid(productstring[i]));
                }
            }
            catch
            {
                return false;
            }
            productstring = null;
            ht = new Hashtable();
            ht.Add(Model.ARule.PLOrderProduct.Assigned, false);
            bool result = true;
            for (int i = 0; i < productlist.Count; i++)
            {
                result = DAL.PLGameUserSale.UpdatePLOrderProduct(ht, productlist[i]);
                if (!result)
                    return false;
            }
            bool cancel = false;

            // When no active client order remains, the parent returns to PayNeedCheck exactly as
            // in SetRecover.
            int cno = DAL.PLGameUserSale.GetPLOrderClientStatusCount(args.OrderGuid, new int[] { (int)Arguments.Named.PLClientOrderStatus.Assign,
                (int)Arguments.Named.PLClientOrderStatus.Working,(int)Arguments.Named.PLClientOrderStatus.Problem,(int)Arguments.Named.PLClientOrderStatus.Completed});

            if (cno == 0)
            {
                Hashtable htp = new Hashtable();
                htp.Add(Model.ARule.PLOrderInfo.Status, Arguments.Named.PLOrderStatus.PayNeedCheck);
                htp.Add(Model.ARule.PLOrderInfo.SysUserCode, string.Empty);
                htp.Add(Model.ARule.PLOrderInfo.SysUserName, string.Empty);
                pinfo.SysUserName = string.Empty;
                pinfo.SysUserCode = string.Empty;
                cancel = true;
                if (!DAL.PLGameUserSale.UpdatePLOrderInfo(htp, cinfo.GuidOrder))
                    return false;
            }


            if (Common.RunAtForm)
            {
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "client", cinfo.Guid);
                // The notification dispatch uses the parent status read before any reset, as in
                // SetRecover.
                if (pinfo.Status == (int)Arguments.Named.PLOrderStatus.PayNeedCheck)
                    Trigger.PLOrderCall(BLL.Event.EventType.Edit, "new", pinfo);
                else if (pinfo.Status == (int)Arguments.Named.PLOrderStatus.ProblemCreated)
                    Trigger.PLOrderCall(BLL.Event.EventType.Edit, "problem", pinfo);
                else if (pinfo.Status == (int)Arguments.Named.PLOrderStatus.Cancelled)
                    Trigger.PLOrderCall(BLL.Event.EventType.Edit, "cancel", pinfo);
                else
                    Trigger.PLOrderCall(BLL.Event.EventType.Add, "new", pinfo);
                cinfo.Status = (int)Arguments.Named.PLOrderStatus.Cancelled;
                Trigger.PLOrderCall(BLL.Event.EventType.Edit, "orderclient", ConvertToPLOrderView(pinfo, cinfo));
                if (operateuser != null)
                {
                    Model.PLOrderLog orderlog = new Model.PLOrderLog();
                    orderlog.CreateTime = System.DateTime.Now;
                    orderlog.CreateUsername = operateuser.Username;
                    orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    orderlog.GuidOrder = cinfo.GuidOrder;
                    if (cancel)
                        orderlog.Status = (int)Arguments.Named.PLOrderStatus.PayNeedCheck;
                    else
                        orderlog.Status = pinfo.Status;
                    orderlog.LogContent = "执行订单收回";
                    LogAdd(orderlog, operateuser);
                }
            }
            return true;
        }

        /// <summary>
        /// 执行订单下发
        /// </summary>
        public static bool SetAssign(Model.PLOrderClient orderclient, Entity.SysUser operateuser)
        {

            // Creates a client order for a parent in PayNeedCheck, Assigned, Cancelled or
            // ProblemCreated; any other status, or a missing parent, returns false.
            Model.PLOrderInfo pinfo = DAL.PLGameUserSale.SelectPLOrderInfo(orderclient.GuidOrder);
            if (pinfo == null || (pinfo.Status != (int)Arguments.Named.PLOrderStatus.PayNeedCheck
                && pinfo.Status != (int)Arguments.Named.PLOrderStatus.Assigned &&
                pinfo.Status != (int)Arguments.Named.PLOrderStatus.Cancelled &&
                pinfo.Status != (int)Arguments.Named.PLOrderStatus.ProblemCreated))
                return false;
            // A non-empty product string is required. A string with no valid 36-character piece
            // still passes this check and leads to an insert that marks no products.
            if (orderclient.GuidProducts == null || orderclient.GuidProducts == "")
                return false;
            string[] productstring = orderclient.GuidProducts.Split(',');
            IList<Guid> productlist = new List<Guid>();
            try
            {
                for (int i = 0; i < productstring.Length; i++)
                {
                    if (productstring[i] != string.Empty && productstring[i].Length == 36)
                        productlist.Add(new Guid(productstring[i]));
                }
            }
            catch
            {
                return false;
            }
            productstring = null;

            // The client row receives copies of the parent's code, credentials and character name;
            // later completion or recovery blanks only this copy.
            orderclient.OrderCode = pinfo.Code;
            DateTime now = DateTime.UtcNow.AddHours(8);
            orderclient.AccountPassword = pinfo.AccountPassword;
            orderclient.AccountUserCode = pinfo.AccountUserCode;
            orderclient.CharacterName = pinfo.CharacterName;
            orderclient.CreateTime = now;

            // The client row is inserted before any product is marked, so a failed insert changes
            // nothing else.
            if (!DAL.PLGameUserSale.InsertPLOrderClient(orderclient))
                return false;

            Hashtable ht = new Hashtable();
            // Each listed product is marked Assigned; the first failure returns false.
            ht.Add(Model.ARule.PLOrderProduct.Assigned, true);
            bool result = true;
            for (int i = 0; i < productlist.Count; i++)
            {
                result = DAL.PLGameUserSale.UpdatePLOrderProduct(ht, productlist[i]);
                if (!result)
                    return false;
            }
            // Re-reads all products of the order; t ends true only when every one is assigned.
            // Example: with P1, P2 and P3 where P3 is unassigned, t becomes false at P3 and the
            // parent keeps its status. With no products the loop never runs and t stays true.
            IList<Model.PLOrderProduct> products = GetProductList(orderclient.GuidOrder);
            bool t = true;
            for (int i = 0; i < products.Count; i++)
            {
                t = products[i].Assigned;
                if (!t)
                {
                    break;
                }
            }
            if (t)
            {
                // When all are assigned, the parent becomes Assigned with its holder cleared and
                // is removed from "new", "problem" and "cancel".
                if (!StatusChange(orderclient.GuidOrder, Arguments.Named.PLOrderStatus.Assigned, true))
                    return false;
                pinfo.Status = (int)Arguments.Named.PLOrderStatus.Assigned;
                pinfo.SysUserCode = string.Empty;
                pinfo.SysUserName = string.Empty;
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "new", orderclient.GuidOrder);
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "problem", orderclient.GuidOrder);
                Trigger.PLOrderCall(BLL.Event.EventType.Remove, "cancel", orderclient.GuidOrder);
            }
            // The new client order is published in every case, outside form mode too; only the log
            // requires Common.RunAtForm.
            Trigger.PLOrderCall(BLL.Event.EventType.Add, "orderclient", ConvertToPLOrderView(pinfo, orderclient));
            if (Common.RunAtForm && operateuser != null)
            {
                Model.PLOrderLog orderlog = new Model.PLOrderLog();
                orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                // The log time uses the same UTC+8 value as the client row's CreateTime, but
                // LogAdd replaces it with DateTime.Now.
                orderlog.CreateTime = now;
                orderlog.CreateUsername = operateuser.Username;
                orderlog.GuidOrder = pinfo.Guid;
                orderlog.Status = (int)Arguments.Named.PLOrderStatus.Assigned;
                orderlog.LogContent = "执行订单下发";
                LogAdd(orderlog, operateuser);
            }
            return true;
        }

        #endregion

        #region 工作室操作
        /// <summary>
        /// 代练订单支付相关操作 【同时操作】
        /// </summary>
        /// <param name="args">多个订单 同时操作</param>
        /// <param name="operateuser">相关操作请求者</param>
        public static bool PLOrderPayMentSet(IList<Arguments.PLOrderPaymentHandleArgs> args, Entity.SysUser operateuser)
        {
            // A null or empty batch returns false without a DAL call.
            if (args == null || args.Count <= 0)
                return false;
            // Tracks orders already logged in this call, so several payment entries for one order
            // produce a single log entry.
            Dictionary<Guid,Guid> temporderguid = new Dictionary<Guid,Guid>() ;
            // The DAL applies the whole batch. Log entries are written only after it reports
            // success, and only in form mode with an operator.
            if (DAL.PLGameUserSale.PLOrderPayMentSet(args))
            {
                for (int i = 0; i < args.Count; i++)
                {
                    if (Common.RunAtForm && operateuser != null && (temporderguid== null || !temporderguid.ContainsKey(args[i].OrderGuid) ))
                    {
                        // Pay1 or Pay2 logs a payment with status Completed; Cancel1 or Cancel2
                        // logs a reversal with no status set. Other flags write nothing and are
                        // not recorded, so a later entry for that order can still log. Example: A
                        // Pay1, A Pay2, B Cancel1 gives two entries, one for A and one for B.
                        if (args[i].Flag == (int)Arguments.Named.PLOrderPaymentHandle.Pay1
                            || args[i].Flag == (int)Arguments.Named.PLOrderPaymentHandle.Pay2)
                        {
                            temporderguid.Add(args[i].OrderGuid, args[i].OrderGuid);
                            Model.PLOrderLog orderlog = new Model.PLOrderLog();
                            orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                            orderlog.CreateTime = DateTime.UtcNow.AddHours(8);
                            orderlog.CreateUsername = operateuser.Username;
                            orderlog.Status = (int)Arguments.Named.PLOrderStatus.Completed;
                            orderlog.GuidOrder = args[i].OrderGuid;
                            orderlog.LogContent = "执行订单付款操作";
                            LogAdd(orderlog, operateuser);
                        }
                        else if (args[i].Flag == (int)Arguments.Named.PLOrderPaymentHandle.Cancel1
                            || args[i].Flag == (int)Arguments.Named.PLOrderPaymentHandle.Cancel2)
                        {
                            temporderguid.Add(args[i].OrderGuid, args[i].OrderGuid);
                            Model.PLOrderLog orderlog = new Model.PLOrderLog();
                            orderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                            orderlog.CreateTime = DateTime.UtcNow.AddHours(8);
                            orderlog.CreateUsername = operateuser.Username;
                            orderlog.GuidOrder = args[i].OrderGuid;
                            orderlog.LogContent = "执行订单付款撤消操作";
                            LogAdd(orderlog, operateuser);
                        }
                    }
                }
                // Returns true for a successful batch even when no log was written.
                return true;

            }
            return false;

        }

        /// <summary>
        /// 代练订单转换为客户端订单
        /// </summary>
        private static Model.ViewPLClientOrderInfo ConvertToPLOrderView(Model.PLOrderInfo oinfo, Model.PLOrderClient cinfo)
        {
            // Returns null unless both objects are present and the client row belongs to the order
            // (its GuidOrder equals the order's Guid). Callers pass the result straight to
            // Trigger.PLOrderCall.
            if (oinfo == null || cinfo == null || oinfo.Guid != cinfo.GuidOrder)
                return null;
            Model.ViewPLClientOrderInfo result = new Model.ViewPLClientOrderInfo();
            // Credentials, character data, total price, holder and Status come from the order.
            // Timing, comments, products, grade, prices paid and ClientOrderGuid come from the
            // client row.
            result.AccountPassword = oinfo.AccountPassword;
            result.AccountUserCode = oinfo.AccountUserCode;
            result.CharacterLevel = oinfo.CharacterLevel;
            result.CharacterName = oinfo.CharacterName;
            result.CharacterProfession = oinfo.CharacterProfession;
            result.ClientBeginTime = cinfo.ClientBeginTime;
            result.ClientComments = cinfo.ClientComments;
            result.ClientEndTime = cinfo.ClientEndTime;
            result.ClientIP = oinfo.ClientIP;
            result.ClientLimitTime = cinfo.ClientLimitTime;
            result.ClientOrderGuid = cinfo.Guid;
            result.ClientOrderStatus = cinfo.Status;
            result.ClientPrice = cinfo.ClientPrice;
            result.ClientReport = cinfo.ClientReport;
            result.ClientTime = cinfo.ClientTime;
            result.ClientUserName = cinfo.ClientUserName;
            result.Code = oinfo.Code;
            result.Comments = oinfo.Comments;
            result.CreateTime = oinfo.CreateTime;
            result.Email = oinfo.Email;
            result.Flag = oinfo.Flag;
            result.GameServerCode = oinfo.GameServerCode;
            result.Grade = cinfo.Grade;
            result.Guid = oinfo.Guid;
            result.GuidClient = cinfo.GuidClient;
            result.GuidProducts = cinfo.GuidProducts;
            result.ItemContent = cinfo.ItemContent;
            result.OrderCode = cinfo.OrderCode;
            result.OrderContent = oinfo.OrderContent;
            result.OrderFlag = oinfo.OrderFlag;
            result.OrderGrade = oinfo.OrderGrade;
            result.OrderZone = oinfo.OrderZone;
            result.PaymentPrice = cinfo.PaymentPrice;
            result.PayMethod = oinfo.PayMethod;
            result.PlayerBeginTime = oinfo.PlayerBeginTime;
            result.PlayerEndTime = oinfo.PlayerEndTime;
            result.PlayerFullname = oinfo.PlayerFullname;
            result.SysUserCode = oinfo.SysUserCode;
            result.SysUserName = oinfo.SysUserName;
            result.TotalPrice = oinfo.TotalPrice;
            result.WebSiteMark = oinfo.WebSiteMark;
            result.Status = oinfo.Status;
            result.ClientOrderStatus = cinfo.Status;
            result.OtherPrice = cinfo.OtherPrice;
            return result;
        }
        #endregion

        #endregion

        #region 代练客户端订单
        /// <summary>
        /// 查询代练客户端订单列表
        /// </summary>
        public static IList<Model.PLOrderClient> GetClientOrderList(Arguments.PLOrderQuery args, out int recordcount, Entity.SysUser operateuser)
        {
            // Each filter is added only when its argument is non-null. Paging uses PageIndex and
            // PageSize, and the DAL reports the total through recordcount.
            IList<Model.PLOrderClient> list = new List<Model.PLOrderClient>();
            Hashtable parameters = new Hashtable();
            if (args.Client != null)
                parameters.Add(Model.ARule.PLOrderClient.GuidClient, args.Client);
            if (args.OrderCode != null) parameters.Add(Model.ARule.PLOrderClient.OrderCode, args.OrderCode);
            if (args.Status != null)
                parameters.Add(Model.ARule.PLOrderClient.Status, args.Status);
            DataSet ds = DAL.PLGameUserSale.SelectPLOrderClientList(parameters, args.PageIndex, args.PageSize, out recordcount);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PLOrderClient info = new Model.PLOrderClient();
                // No credential masking is applied; the client-order credentials come back as
                // stored.
                info.AccountPassword = dt.Rows[i]["AccountPassword"] != DBNull.Value ? dt.Rows[i]["AccountPassword"].ToString() : "";
                info.AccountUserCode = dt.Rows[i]["AccountUserCode"] != DBNull.Value ? dt.Rows[i]["AccountUserCode"].ToString() : "";
                info.ClientBeginTime = dt.Rows[i]["ClientBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientBeginTime"] : DateTime.MinValue;
                info.ClientComments = dt.Rows[i]["ClientComments"] != DBNull.Value ? dt.Rows[i]["ClientComments"].ToString() : "";
                info.ClientEndTime = dt.Rows[i]["ClientEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientEndTime"] : DateTime.MinValue;
                info.ClientLimitTime = dt.Rows[i]["ClientLimitTime"] != DBNull.Value ? (int)dt.Rows[i]["ClientLimitTime"] : 0;
                // Prices are converted from their string form with Convert.ToDecimal, so the
                // result depends on the culture; OtherPrice converts the boxed value directly.
                info.ClientPrice = dt.Rows[i]["ClientPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ClientPrice"].ToString()) : 0;
                info.ClientReport = dt.Rows[i]["ClientReport"] != DBNull.Value ? dt.Rows[i]["ClientReport"].ToString() : "";
                info.ClientTime = dt.Rows[i]["ClientTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientTime"] : DateTime.MinValue;
                info.ClientUserName = dt.Rows[i]["ClientUserName"] != DBNull.Value ? dt.Rows[i]["ClientUserName"].ToString() : "";
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                info.GuidOrder = dt.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidOrder"] : Guid.Empty;
                info.GuidProducts = dt.Rows[i]["GuidProducts"] != DBNull.Value ? dt.Rows[i]["GuidProducts"].ToString() : "";
                info.ItemContent = dt.Rows[i]["ItemContent"] != DBNull.Value ? dt.Rows[i]["ItemContent"].ToString() : "";
                info.PaymentPrice = dt.Rows[i]["PaymentPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["PaymentPrice"].ToString()) : 0;
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.OrderCode = dt.Rows[i]["OrderCode"] != DBNull.Value ? dt.Rows[i]["OrderCode"].ToString() : string.Empty;
                info.Grade = dt.Rows[i]["Grade"] != DBNull.Value ? dt.Rows[i]["Grade"].ToString() : string.Empty;
                // GameServerCode is read only in this overload, so this query's result must
                // include that column.
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.OtherPrice = dt.Rows[i]["OtherPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OtherPrice"]) : 0;
                list.Add(info);
            }
            dt.Dispose();
            ds.Dispose();
            return list;
        }

        /// <summary>
        /// 查询代练客户端订单列表
        /// </summary>
        public static IList<Model.PLOrderClient> GetClientOrderList(Guid orderguid)
        {
            // Returns every client order of one parent; SetInvaid and SetProblem call it. Both
            // paging arguments are passed as 0, recordcount is discarded, and an empty list comes
            // back instead of null.
            IList<Model.PLOrderClient> list = new List<Model.PLOrderClient>();
            Hashtable parameters = new Hashtable();
            parameters.Add(Model.ARule.PLOrderClient.GuidOrder, orderguid);
            int recordcount = 0;
            DataSet ds = DAL.PLGameUserSale.SelectPLOrderClientList(parameters, 0, 0, out recordcount);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PLOrderClient info = new Model.PLOrderClient();
                info.AccountPassword = dt.Rows[i]["AccountPassword"] != DBNull.Value ? dt.Rows[i]["AccountPassword"].ToString() : "";
                info.AccountUserCode = dt.Rows[i]["AccountUserCode"] != DBNull.Value ? dt.Rows[i]["AccountUserCode"].ToString() : "";
                info.ClientBeginTime = dt.Rows[i]["ClientBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientBeginTime"] : DateTime.MinValue;
                info.ClientComments = dt.Rows[i]["ClientComments"] != DBNull.Value ? dt.Rows[i]["ClientComments"].ToString() : "";
                info.ClientEndTime = dt.Rows[i]["ClientEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientEndTime"] : DateTime.MinValue;
                info.ClientLimitTime = dt.Rows[i]["ClientLimitTime"] != DBNull.Value ? (int)dt.Rows[i]["ClientLimitTime"] : 0;
                info.ClientPrice = dt.Rows[i]["ClientPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ClientPrice"].ToString()) : 0;
                info.ClientReport = dt.Rows[i]["ClientReport"] != DBNull.Value ? dt.Rows[i]["ClientReport"].ToString() : "";
                info.ClientTime = dt.Rows[i]["ClientTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ClientTime"] : DateTime.MinValue;
                info.ClientUserName = dt.Rows[i]["ClientUserName"] != DBNull.Value ? dt.Rows[i]["ClientUserName"].ToString() : "";
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                info.GuidOrder = dt.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidOrder"] : Guid.Empty;
                info.GuidProducts = dt.Rows[i]["GuidProducts"] != DBNull.Value ? dt.Rows[i]["GuidProducts"].ToString() : "";
                info.ItemContent = dt.Rows[i]["ItemContent"] != DBNull.Value ? dt.Rows[i]["ItemContent"].ToString() : "";
                info.PaymentPrice = dt.Rows[i]["PaymentPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["PaymentPrice"].ToString()) : 0;
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.OrderCode = dt.Rows[i]["OrderCode"] != DBNull.Value ? dt.Rows[i]["OrderCode"].ToString() : string.Empty;
                info.Grade = dt.Rows[i]["Grade"] != DBNull.Value ? dt.Rows[i]["Grade"].ToString() : string.Empty;
                info.OtherPrice = dt.Rows[i]["OtherPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OtherPrice"]) : 0;
                list.Add(info);
            }
            dt.Dispose();
            ds.Dispose();
            return list;
        }

        /// <summary>
        /// 查询应该执行完成代练订单客户端单
        /// </summary>
        public static DataTable SelectShouldCompleteClientOrder(int timearea, Entity.SysUser user)
        {
            // Sends timearea and the user's site list to the DAL under the keys "timearea" and
            // "websitemark". The user must be non-null. Returns the first table, or null.
            IList<string> listwebmark = user.WebSiteMarkList;
            Dictionary<string, object> oparameters = new Dictionary<string, object>();
            oparameters.Add("timearea", timearea);
            oparameters.Add("websitemark", listwebmark);
            DataSet ds = DAL.PLGameUserSale.SelectPLShouldCompleteClientOrderList(oparameters);
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return null;
            DataTable dt = ds.Tables[0];
            return dt;
        }

        /// <summary>
        /// 获取指定的客服订单
        /// </summary>
        public static Model.PLOrderClient GetClientOrderInfo(Guid orderguid)
        {
            // Looks up the client order directly by its Guid, with no masking.
            return DAL.PLGameUserSale.SelectPLOrderClient(orderguid);
        }
        #endregion

        #region 回执单操作

        public static IList<Entity.PLOrderReport> GetReportList(string websitemark)
        {
            return new List<Entity.PLOrderReport>();
        }

        public static IList<Entity.PLOrderReport> GetReportInfo(string ordercode, string useremail)
        {
            return new List<Entity.PLOrderReport>();
        }

        public static bool ReportSet(string ordercode, string content, Entity.SysUser operateuser)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// 查询订单统计
        /// </summary>
        public static DataTable PLOrderAccounting(System.Collections.Hashtable ht)
        {
            // Returns only the first table, or null for a null or empty set; GetPLOrderAccounting
            // below returns the whole set from the same DAL call.
            DataSet result = DAL.PLGameUserSale.PLOrderAccounting(ht);
            if (result != null && result.Tables.Count > 0)
                return result.Tables[0];
            return null;
        }

        /// <summary>
        /// 查询订单统计
        /// </summary>
        public static DataSet GetPLOrderAccounting(System.Collections.Hashtable ht)
        {
            DataSet result = DAL.PLGameUserSale.PLOrderAccounting(ht);
            return result;
        }

        /// <summary>
        /// 查询零时工作室之间的基本价格
        /// </summary>
        public static System.Data.DataTable getWorkRoomPriceTable(System.Collections.Hashtable ht)
        {
            DataTable result = new System.Data.DataTable();
            // Tables[0] of the DAL result is read directly, so the result must hold at least one
            // table.
            result = DAL.PLGameUserSale.getPLWorkRoomPrice(ht).Tables[0];
            return result;
        }

        /// <summary>
        /// 保存新零时工作室价格对应表
        /// </summary>
        public static bool AddWorkRoomPriceInfo(Model.B2BPriceSet newB2BPriceSet)
        {
            System.Collections.Hashtable tems = new System.Collections.Hashtable();
            // A price entry is unique per pay-user GUID and game code. If a matching row already
            // exists, the insert is skipped and false is returned.
            tems.Add(Model.ARule.B2BPriceSet.GuidPayUser, newB2BPriceSet.UserGuid);
            tems.Add(Model.ARule.B2BPriceSet.GameCode, newB2BPriceSet.GameServerCode);
            if (DAL.B2BManage.SelectB2BPriceSetList(tems).Tables[0].Rows.Count > 0)
                return false;
            else
                return DAL.B2BManage.InsertB2BPriceSet(newB2BPriceSet);
        }

        /// <summary>
        /// 删除零时工作室价格对应表
        /// </summary>
        public static bool DelWorkRoomPriceInfo(Guid mGuid)
        {
            return DAL.B2BManage.DeleteB2BPriceSet(mGuid);
        }

        /// <summary>
        /// 批量保存新零时工作室价格对应表
        /// </summary>
        public static bool SetWorkRoomPriceInfo(System.Collections.Generic.List<Model.B2BPriceSet> mList)
        {
            // A null or empty list returns false without a DAL call.
            if (mList != null && mList.Count > 0)
                return DAL.PLGameUserSale.SetWorkRoomPriceInfo(mList);
            else
                return false;
        }

        /// <summary>
        /// 代练工作室统计
        /// </summary>
        public static bool PLOrderBalance(System.Collections.Hashtable ht)
        {
            // Returns the DAL result unchanged as a bool.
            if (DAL.PLGameUserSale.PLOrderBalance(ht))
                return true;
            else
                return false;
        }

        public static bool InsertPLRecordData(Model.PLRecordData data, Entity.SysUser user)
        {
            // The record-data manager receives the acting user along with the data.
            return DAL.PLRecordDataManager.InsertRecordData(data, user);
        }

        public static bool UpdatePLRecordData(Model.PLRecordData data, Entity.SysUser user)
        {
            return DAL.PLRecordDataManager.UpdateRecordData(data, user);
        }

        public static bool DeletePLRecordData(Guid guid)
        {
            return DAL.PLRecordDataManager.DeleteRecordData(guid);
        }

        public static Model.PLRecordData GetPLRecordDataByGameCode(string gamecode)
        {
            // One of two lookups through the manager's GetPLRecordData: this one by game code, the
            // next one by Guid.
            return DAL.PLRecordDataManager.GetPLRecordData(gamecode);
        }

        public static Model.PLRecordData GetPLRecordDataByGuid(Guid guid)
        {
            return DAL.PLRecordDataManager.GetPLRecordData(guid);
        }

        public static IList<Model.PLRecordData> GetAllPLRecordData(Dictionary<string, object> odata)
        {
            return DAL.PLRecordDataManager.GetAllPLRecordData(odata);
        }

        public static IList<Model.PLRecordData> GetPLRecordDataByEffectTime(Dictionary<string, object> odata)
        {
            // odata must hold a non-null "sites" entry: a missing key throws KeyNotFoundException
            // and a null value throws on ToString. The whole dictionary is then passed to the DAL.
            string stie = odata["sites"].ToString();
            string[] stiehot = stie.Split(',');
            return DAL.PLRecordDataManager.GetPLRecordDataByTime(odata);
        }

        #region 代练时效查询
        /// <summary>
        /// 代练时效查询
        /// </summary>
        public static IList<Model.PLOrderInfo> PLOrderTracking(Arguments.PLOrderTrackingQuery query)
        {
            // A null query returns null.
            if (query == null)
                return null;
            // The filter dictionary gets only the criteria that are set: Email, order code, a
            // non-empty status list and a non-empty site list. With none set, an empty dictionary
            // is passed.
            Dictionary<Model.ARule.PLOrderTracking, object> odata = new Dictionary<Model.ARule.PLOrderTracking, object>();
            if (!string.IsNullOrEmpty(query.Email))
                odata.Add(Model.ARule.PLOrderTracking.PLCusEmail, query.Email);
            if (!string.IsNullOrEmpty(query.PLOrderCode))
                odata.Add(Model.ARule.PLOrderTracking.PLOrderCode, query.PLOrderCode);
            if (query.OrderStatus != null && query.OrderStatus.Count > 0)
                odata.Add(Model.ARule.PLOrderTracking.OrderStatus, query.OrderStatus);
            if (query.WebSiteMarkList != null && query.WebSiteMarkList.Count > 0)
                odata.Add(Model.ARule.PLOrderTracking.PLWebSite, query.WebSiteMarkList);
            DataTable dt = DAL.PLRecordDataManager.PLOrderTracking(odata);
            // No rows, or a null table, return null rather than an empty list.
            if (dt == null || dt.Rows.Count == 0)
                return null;
            else
            {
                IList<Model.PLOrderInfo> list = new List<Model.PLOrderInfo>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Model.PLOrderInfo info = new Model.PLOrderInfo();
                    // Rows are mapped like the status lists but without SysUserCode or
                    // SysUserName, and no masking is applied because no user is supplied.
                    info.AccountPassword = dt.Rows[i]["AccountPassword"] != DBNull.Value ? dt.Rows[i]["AccountPassword"].ToString() : "";
                    info.AccountUserCode = dt.Rows[i]["AccountUserCode"] != DBNull.Value ? dt.Rows[i]["AccountUserCode"].ToString() : "";
                    info.CharacterLevel = dt.Rows[i]["CharacterLevel"] != DBNull.Value ? (int)dt.Rows[i]["CharacterLevel"] : 0;
                    info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                    info.CharacterProfession = dt.Rows[i]["CharacterProfession"] != DBNull.Value ? dt.Rows[i]["CharacterProfession"].ToString() : "";
                    info.ClientIP = dt.Rows[i]["ClientIP"] != DBNull.Value ? dt.Rows[i]["ClientIP"].ToString() : "";
                    info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                    info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                    info.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                    info.Flag = dt.Rows[i]["Flag"] != DBNull.Value ? (int)dt.Rows[i]["Flag"] : 0;
                    info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                    info.OrderContent = dt.Rows[i]["OrderContent"] != DBNull.Value ? dt.Rows[i]["OrderContent"].ToString() : "";
                    info.OrderFlag = dt.Rows[i]["OrderFlag"] != DBNull.Value ? (int)dt.Rows[i]["OrderFlag"] : 0;
                    info.OrderGrade = dt.Rows[i]["OrderGrade"] != DBNull.Value ? (int)dt.Rows[i]["OrderGrade"] : 0;
                    info.OrderZone = dt.Rows[i]["OrderZone"] != DBNull.Value ? dt.Rows[i]["OrderZone"].ToString() : "";
                    info.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                    info.PlayerBeginTime = dt.Rows[i]["PlayerBeginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerBeginTime"] : DateTime.MinValue;
                    info.PlayerEndTime = dt.Rows[i]["PlayerEndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlayerEndTime"] : DateTime.MinValue;
                    info.PlayerFullname = dt.Rows[i]["PlayerFullname"] != DBNull.Value ? dt.Rows[i]["PlayerFullname"].ToString() : "";
                    info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                    info.TotalPrice = dt.Rows[i]["TotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TotalPrice"].ToString()) : 0;
                    info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    info.PhoneNumber = dt.Rows[i]["PhoneNumber"] != DBNull.Value ? dt.Rows[i]["PhoneNumber"].ToString() : string.Empty;
                    list.Add(info);
                }
                return list;
            }

        }
        #endregion
    }
}
