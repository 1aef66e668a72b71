/*
 * Business-layer customer (player) operations for the CRM, built as static methods over
 * DAL.CRMManager and the order stores in SQLServerImp. The search methods turn the first table of
 * a returned DataSet into model lists, replacing DBNull with empty strings, minimum dates, zeros
 * or untouched defaults, depending on the method. The add, update and delete methods branch on
 * Common.RunAtForm. When it is false they call the plain DAL method and return its result with no
 * log. When it is true they call the CRM variant and, on success, write a Model.PlayerLog stamped
 * with a fixed UTC+8 clock. The two GoldChangeCRM methods create a customer from a sales order,
 * and the older one handles orders before the cutoff date and all calls made when RunAtForm is
 * false.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;

using IBusiness.CRM;
using IBusiness;

using Model;
using PickGold.Database;
using SQLServerImp;

using DAL;
using WowPlus;

using System.Web;

using Entity;

using PlayerInfo = Model.ARule.PlayerInfo;

namespace BLL.CRM
{
    [Serializable]
    public partial class Player : RemotingObject, IPlayer
    {
        /// <summary>
        /// Backing field for the shared instance returned by Value; it stays null until the first
        /// read of Value.
        /// </summary>
        private static Player _Value = null;

        /// <summary>
        /// Returns one cached Player, constructing it on the first read when the field is null;
        /// every later read returns that same object.
        /// </summary>
        public static Player Value
        {
            get
            {
                if (_Value == null)
                {
                    _Value = new Player();
                }
                return _Value;
            }
        }

        /// <summary>
        /// 根据参数搜索玩家信息
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IList<Entity.OrderPlayerInfo> SearchGoldOrderPlayer(Arguments.CRM.GoldOrderPlayerQuery query)
        {
            // A null query gives null rather than an empty list, so callers must check for null
            // before they enumerate.
            if (query == null)
                return null;

            // A missing or empty status filter is replaced with a fixed set of status strings, "0"
            // to "15" and "-1" to "-12". The replacement is written back into the caller's query
            // object, so reusing that query later keeps the filled-in list.
            if (query.OrderStatus == null || query.OrderStatus.Length <= 0)
            {
                query.OrderStatus = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "-1", "-2", "-3", "-4", "-5", "-6", "-7", "-8", "-9", "-10", "-11", "-12" };
            }

            // Every filter field, including the paging values PageIndex and PageSize, is passed
            // through unchanged; this method does no filtering or paging of its own.
            System.Data.DataSet ds = DAL.CRMManager.SearchGoldOrderPlayer(query.IsCrm, query.Start, query.End,
                query.GameCode, query.WebSiteMark, query.OrderStatus, query.PageIndex, query.PageSize);

            // Null is returned only when there is no first table or its Rows is null. A first
            // table with zero rows gives an empty list instead.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows == null)
                return null;

            IList<Entity.OrderPlayerInfo> list = new List<Entity.OrderPlayerInfo>();

            System.Data.DataTable dtable = ds.Tables[0];

            // Each row becomes one OrderPlayerInfo, added in the order the DAL returned the rows.
            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                Entity.OrderPlayerInfo player = new Entity.OrderPlayerInfo();
                // For each string column, DBNull becomes string.Empty, so these properties are
                // never left null for a consumer.
                player.CharacterName = dtable.Rows[i]["CharacterName"] != DBNull.Value ? dtable.Rows[i]["CharacterName"].ToString() : string.Empty;
                player.Email = dtable.Rows[i]["Email"] != DBNull.Value ? dtable.Rows[i]["Email"].ToString() : string.Empty;
                player.Fullname = dtable.Rows[i]["Fullname"] != DBNull.Value ? dtable.Rows[i]["Fullname"].ToString() : string.Empty;
                player.GameServerCode = dtable.Rows[i]["GameServerCode"] != DBNull.Value ? dtable.Rows[i]["GameServerCode"].ToString() : string.Empty;
                player.WebSiteMark = dtable.Rows[i]["WebSiteMark"] != DBNull.Value ? dtable.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                player.PhoneOne = dtable.Rows[i]["PhoneOne"] != DBNull.Value ? dtable.Rows[i]["PhoneOne"].ToString() : string.Empty;
                player.PhoneTwo = dtable.Rows[i]["PhoneTwo"] != DBNull.Value ? dtable.Rows[i]["PhoneTwo"].ToString() : string.Empty;
                // DBNull maps to DateTime.MinValue. A non-null value is cast directly, so the
                // column must hold a DateTime or the cast throws InvalidCastException.
                player.CreateTime = dtable.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dtable.Rows[i]["CreateTime"] : DateTime.MinValue;
                player.PriceEmail = dtable.Rows[i]["PriceEmail"] != DBNull.Value ? dtable.Rows[i]["PriceEmail"].ToString() : string.Empty;

                list.Add(player);
            }

            return list;
        }

        /// <summary>
        /// 通过Paypalemail查询历史订单和流失订单
        /// </summary>
        /// <param name="paypalemail"></param>
        /// <returns></returns>
        public static IList<Model.SaleOrderInfo> SearchPlayerOrderHistory(string paypalemail)
        {
            // A null or empty email returns null without querying the database.
            if (paypalemail == null || paypalemail == string.Empty)
                return null;

            System.Data.DataSet ds = DAL.CRMManager.SearchPlayerOrderHistory(paypalemail);

            // Rows are not checked here, so an existing but empty first table yields an empty
            // list, unlike SearchPlayersByOrderGuid, which returns null in that case.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return null;

            System.Data.DataTable dtable = ds.Tables[0];

            IList<Model.SaleOrderInfo> list = new List<Model.SaleOrderInfo>();

            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                Model.SaleOrderInfo info = new Model.SaleOrderInfo();
                // Every assignment in this loop is guarded, so a DBNull column leaves the property
                // at whatever default SaleOrderInfo gives it. Direct casts such as (Guid) and
                // (string) need the exact column type, while the ToString reads accept any type.
                if (dtable.Rows[i]["Guid"] != DBNull.Value) info.Guid = (Guid)dtable.Rows[i]["Guid"];
                if (dtable.Rows[i]["WebSiteMark"] != DBNull.Value) info.WebSiteMark = (string)dtable.Rows[i]["WebSiteMark"];
                if (dtable.Rows[i]["Code"] != DBNull.Value) info.Code = (string)dtable.Rows[i]["Code"];
                if (dtable.Rows[i]["PhoneOne"] != DBNull.Value) info.PhoneOne = dtable.Rows[i]["PhoneOne"].ToString();
                if (dtable.Rows[i]["Fullname"] != DBNull.Value) info.Fullname = dtable.Rows[i]["Fullname"].ToString();
                if (dtable.Rows[i]["PayMethod"] != DBNull.Value) info.PayMethod = dtable.Rows[i]["PayMethod"].ToString();
                if (dtable.Rows[i]["Comments"] != DBNull.Value) info.Comments = dtable.Rows[i]["Comments"].ToString();
                if (dtable.Rows[i]["Email"] != DBNull.Value) info.Email = dtable.Rows[i]["Email"].ToString();
                if (dtable.Rows[i]["GameServerCode"] != DBNull.Value) if (dtable.Rows[i]["GameServerCode"] != DBNull.Value) info.GameServerCode = (string)dtable.Rows[i]["GameServerCode"];
                if (dtable.Rows[i]["CharacterName"] != DBNull.Value) info.CharacterName = dtable.Rows[i]["CharacterName"].ToString();
                if (dtable.Rows[i]["CreateIP"] != DBNull.Value) info.CreateIP = dtable.Rows[i]["CreateIP"].ToString();
                if (dtable.Rows[i]["BrowserLanguage"] != DBNull.Value) info.BrowserLanguage = dtable.Rows[i]["BrowserLanguage"].ToString();
                if (dtable.Rows[i]["FromUrl"] != DBNull.Value) info.FromUrl = dtable.Rows[i]["FromUrl"].ToString();
                // The decimal casts assume the columns come back as decimal; a different numeric
                // type throws InvalidCastException instead of converting.
                if (dtable.Rows[i]["SaleTotalValue"] != DBNull.Value) info.SaleTotalValue = dtable.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)dtable.Rows[i]["SaleTotalValue"] : 0;
                if (dtable.Rows[i]["SaleTotalPrice"] != DBNull.Value) info.SaleTotalPrice = dtable.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)dtable.Rows[i]["SaleTotalPrice"] : 0;
                if (dtable.Rows[i]["BonusValue"] != DBNull.Value) info.BonusValue = dtable.Rows[i]["BonusValue"] != DBNull.Value ? (decimal)dtable.Rows[i]["BonusValue"] : 0;
                if (dtable.Rows[i]["GivenValue"] != DBNull.Value) info.GivenValue = dtable.Rows[i]["GivenValue"] != DBNull.Value ? (decimal)dtable.Rows[i]["GivenValue"] : 0;
                if (dtable.Rows[i]["ResendNumber"] != DBNull.Value) info.ResendNumber = dtable.Rows[i]["ResendNumber"] != DBNull.Value ? (decimal)dtable.Rows[i]["ResendNumber"] : 0;
                if (dtable.Rows[i]["PhoneTwo"] != DBNull.Value) info.PhoneTwo = dtable.Rows[i]["PhoneTwo"].ToString();
                // The int casts on status-like columns likewise require int columns.
                if (dtable.Rows[i]["ResendStatus"] != DBNull.Value) info.ResendStatus = (int)dtable.Rows[i]["ResendStatus"];
                if (dtable.Rows[i]["LockStatus"] != DBNull.Value) info.LockStatus = (int)dtable.Rows[i]["LockStatus"];
                if (dtable.Rows[i]["LockUserCode"] != DBNull.Value) info.LockUserCode = dtable.Rows[i]["LockUserCode"].ToString() != null ? dtable.Rows[i]["LockUserCode"].ToString() : string.Empty;
                if (dtable.Rows[i]["LockUserName"] != DBNull.Value) info.LockUserName = dtable.Rows[i]["LockUserName"].ToString() != null ? dtable.Rows[i]["LockUserName"].ToString() : string.Empty;
                if (dtable.Rows[i]["OrderType"] != DBNull.Value) info.OrderType = (int)dtable.Rows[i]["OrderType"];
                if (dtable.Rows[i]["OrderCheckStatus"] != DBNull.Value) info.OrderCheckStatus = (int)dtable.Rows[i]["OrderCheckStatus"];
                if (dtable.Rows[i]["CreateTime"] != DBNull.Value) info.CreateTime = (DateTime)dtable.Rows[i]["CreateTime"];
                if (dtable.Rows[i]["Status"] != DBNull.Value) info.Status = (int)dtable.Rows[i]["Status"];
                if (dtable.Rows[i]["ResendGivenValue"] != DBNull.Value) info.ResendGivenValue = dtable.Rows[i]["ResendGivenValue"] != DBNull.Value ? (decimal)dtable.Rows[i]["ResendGivenValue"] : 0;
                if (dtable.Rows[i]["PromotionGuid"] != DBNull.Value) info.PromotionGuid = dtable.Rows[i]["PromotionGuid"] != DBNull.Value ? (Guid)dtable.Rows[i]["PromotionGuid"] : Guid.Empty;
                if (dtable.Rows[i]["PromotionType"] != DBNull.Value) info.PromotionType = dtable.Rows[i]["PromotionType"] != DBNull.Value ? (int)dtable.Rows[i]["PromotionType"] : 0;
                if (dtable.Rows[i]["LocalPriceTime"] != DBNull.Value) info.LocalPriceTime = (DateTime)dtable.Rows[i]["LocalPriceTime"];
                if (dtable.Rows[i]["TranStates"] != DBNull.Value) info.TranStates = (int)dtable.Rows[i]["TranStates"];
                // Prefixing "0" lets DBNull parse cleanly. DBNull converts to "", giving "0" + ""
                // = "0" and then 0, while a stored 12 becomes "012" and parses to 12.
                info.ExtendFlags = int.Parse("0" + dtable.Rows[i]["ExtendFlags"]);
                // Concatenating with "" turns both DBNull and null into an empty string, so these
                // two properties are never null.
                info.ExtendStatus = dtable.Rows[i]["ExtendStatus"] + "";
                info.OnlineInfo = dtable.Rows[i]["OnlineInfo"] + "";

                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 通过订单guid查询客户信息
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static IList<Model.PlayerInfo> SearchPlayersByOrderGuid(System.Guid orderguid)
        {
            // Guid.Empty is rejected before any database call, and the method returns null.
            if (orderguid == Guid.Empty)
                return null;

            System.Data.DataSet ds = DAL.CRMManager.SearchPlayerByOrderGuid(orderguid);

            // An empty result returns null, not an empty list, so callers cannot tell "no rows"
            // from "no DataSet".
            if (ds == null ||  ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;

            System.Data.DataTable dtable = ds.Tables[0];

            IList<Model.PlayerInfo> list = new List<Model.PlayerInfo>();

            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                Model.PlayerInfo info = new Model.PlayerInfo();
                // The + "" pattern maps DBNull to an empty string for each text field in this
                // loop.
                info.CharacterName = dtable.Rows[i]["CharacterName"] + "";
                info.ContactCount = dtable.Rows[i]["ContactCount"] != DBNull.Value ? (Int32)dtable.Rows[i]["ContactCount"] : 0;
                info.Createtime = dtable.Rows[i]["Createtime"] != DBNull.Value ? (DateTime)dtable.Rows[i]["Createtime"] : DateTime.MinValue;
                info.Email = dtable.Rows[i]["Email"] + "";
                info.FullName = dtable.Rows[i]["FullName"] + "";
                info.GameServerCode = dtable.Rows[i]["GameServerCode"] + "";
                info.Guid = dtable.Rows[i]["Guid"] != DBNull.Value ? (Guid)dtable.Rows[i]["Guid"] : Guid.Empty;
                info.LastTime = dtable.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)dtable.Rows[i]["LastTime"] : DateTime.MinValue;
                info.ManageGuid = dtable.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dtable.Rows[i]["ManageGuid"] : Guid.Empty;
                info.ManageName = dtable.Rows[i]["ManageName"] + "";
                info.Phone = dtable.Rows[i]["Phone"] + "";
                info.PlayerLevel = dtable.Rows[i]["PlayerLevel"] + "";
                info.PlayerType = dtable.Rows[i]["PlayerType"] != DBNull.Value ? (Int32)dtable.Rows[i]["PlayerType"] : 0;
                info.WebSiteMark = dtable.Rows[i]["WebSiteMark"] + "";
                info.PaypalEmail = dtable.Rows[i]["PaypalEmail"] + "";
                info.FounderName = dtable.Rows[i]["FounderName"] + "";
                // A missing Status becomes -1 instead of 0, so callers can tell an absent value
                // from a stored status of 0.
                info.Status = dtable.Rows[i]["Status"] != DBNull.Value ? (Int32)dtable.Rows[i]["Status"] : -1;
                info.VisitCheckId = dtable.Rows[i]["VisitCheckId"] != DBNull.Value ? (Int32)dtable.Rows[i]["VisitCheckId"] : 00;
                info.OnlineInfo = dtable.Rows[i]["OnlineInfo"] + "";
                
                info.TaskDay = dtable.Rows[i]["TaskDay"] != DBNull.Value ? (Int32)dtable.Rows[i]["TaskDay"] : 0;
                info.CharLevel = dtable.Rows[i]["CharLevel"] != DBNull.Value ? (Int32)dtable.Rows[i]["CharLevel"] : 0;
                info.ItemDemand = dtable.Rows[i]["ItemDemand"] != DBNull.Value ? dtable.Rows[i]["ItemDemand"].ToString() : string.Empty;
                info.LastCoupon = dtable.Rows[i]["LastCoupon"] != DBNull.Value ? dtable.Rows[i]["LastCoupon"].ToString() : string.Empty;
                info.OtherDemand = dtable.Rows[i]["OtherDemand"] != DBNull.Value ? dtable.Rows[i]["OtherDemand"].ToString() : string.Empty;
                info.Remark = dtable.Rows[i]["Remark"] != DBNull.Value ? dtable.Rows[i]["Remark"].ToString() : string.Empty;
                // A missing LastBuyTime becomes DateTime.MinValue. PlayerUpdate skips that value,
                // so saving this object back does not write a last-buy time.
                info.LastBuyTime = dtable.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime)dtable.Rows[i]["LastBuyTime"] : DateTime.MinValue;

                // The column is read by the lowercase name "assigntime". DataRow lookup by name
                // falls back to a case-insensitive match when there is no exact one.
                info.AssignTime = dtable.Rows[i]["assigntime"] != DBNull.Value ? (DateTime)dtable.Rows[i]["assigntime"] : DateTime.MinValue;

                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 批量添加客户信息。
        /// </summary>
        /// <param name="playlist"></param>
        /// <returns></returns>
        public static IList<Model.PlayerInfo> PlayerAdd(IList<Model.PlayerInfo> playlist, SysUser user)
        {
            // A null or empty list returns null without any DAL call.
            if (playlist == null || playlist.Count <= 0)
                return null;

            // The DAL fills this list through the ref parameter, and it is what both branches
            // return. The integer counts returned by the DAL are used only to decide whether to
            // log.
            IList<Model.PlayerInfo> replicalist = new List<Model.PlayerInfo>();
            int num = 0;

            //PlayerInfoAdd。PlayerInfoDelete。PlayerInfoUpdate这三个方法方法是BgClient和CRM公用的方法，两个系统公用同一个Model.
            if (!Common.RunAtForm)
            {
                // In the non-form branch, the list is handed to DAL.CRMManager.PlayerAdd and
                // returned with no log entry.
                num = DAL.CRMManager.PlayerAdd(playlist, ref replicalist);
                return replicalist;
            }
            // In the form branch, PlayerBatchAdd is used instead, and one log entry is written
            // only when it reports a count above zero.
            num = DAL.CRMManager.PlayerBatchAdd(playlist, ref replicalist);
            //如果添加成功。写日志
            if (num > 0)
            {
                Model.PlayerLog info = new Model.PlayerLog();
                info.Guid = Guid.NewGuid();
                // A batch log is not tied to one customer, so GuidPlayer is Guid.Empty.
                info.GuidPlayer = Guid.Empty;
                // The logged count is playlist.Count, the number submitted, not num, the number
                // the DAL reported.
                info.LogContent = "客户批量添加。共添加+" + playlist.Count + "个客户。";
                info.LogType = 2;
                // The user is cast to UserSystemInfo for its Username; a null user gives an empty
                // manager name.
                info.ManageName = user != null ? ((UserSystemInfo)user).Username : string.Empty;
                // The log time is UTC plus eight hours, so it is the same whatever time zone the
                // server runs in.
                info.CreateTime = DateTime.UtcNow.AddHours(8d);
                info.Status = 1;
                PlayerLog.Add(info, info.ManageName);
            }

            return replicalist;

        }
        /// <summary>
        /// Adds one customer and returns the DAL's success flag. Only the form path writes a log.
        /// </summary>
        public static bool PlayerAdd(Model.PlayerInfo player, SysUser user)
        {
            if (player == null)
                return false;

            //默认值必须大于0
            if (player.TaskDay < 0)
                player.TaskDay = 0;

            bool flag = false;

            //PlayerInfoAdd。PlayerInfoDelete。PlayerInfoUpdate这三个方法方法是BgClient和CRM公用的方法，两个系统公用同一个Model.
            if (!Common.RunAtForm)
            {
                // In the non-form path, PlayerInfoAdd's result is returned directly, with no log.
                flag = DAL.CRMManager.PlayerInfoAdd(player);
                return flag;
            }

            //如果是CRM系统里面调用
            flag = DAL.CRMManager.PlayerAdd(player);
            //如果添加成功。写日志
            if (flag)
            {
                // A log entry for a single add records the new player's Guid and PaypalEmail.
                Model.PlayerLog info = new Model.PlayerLog();
                info.Guid = Guid.NewGuid();
                info.GuidPlayer = player.Guid;
                info.LogContent = "客户添加。[客户邮箱：" + player.PaypalEmail + "]";
                info.LogType = 2;
                info.ManageName = user != null ? ((UserSystemInfo)user).Username : string.Empty;
                info.CreateTime = DateTime.UtcNow.AddHours(8d);
                info.Status = 1;
                PlayerLog.Add(info, info.ManageName);
            }

            return flag;
        }

        /// <summary>
        /// 通过销售订单金币下单回调添加CRM客户信息。
        /// </summary>
        /// <param name="info">销售订单</param>
        /// <returns>true：添加成功。false：添加失败</returns>
        public static bool GoldChangeCRMNew(Model.SaleOrderInfo info, SysUser user)
        {
            // A null order returns false.
            if (info == null)
                return false;

            //如果是2009年之前的老订单，或者客户端调用
            if (info.CreateTime < new DateTime(2009,1,1) || Common.RunAtForm == false)
            {
                // Orders created before the cutoff date, and every call made when RunAtForm is
                // false, go to GoldChangeCRM instead.
                return GoldChangeCRM(info,user);
            }

            // Loads the CRM order record for this order's Guid. Its PriceEmail and Email become
            // the customer's contact data below.
            CRMOrderInfo crminfo = DAL.CRMOrderInfoManage.GetInfo(info.Guid);

            // Returns false when there is no CRM record, or when the record already has a
            // GuidPlayer. An order that is already linked therefore never creates a second
            // customer through this path.
            if (crminfo == null || crminfo.GuidPlayer != Guid.Empty)
                return false;


            //创建客户信息实体
            Model.PlayerInfo player = new Model.PlayerInfo();

            //通过订单里的收款账户处理，填入对应信息。
            player.PaypalEmail = crminfo.PriceEmail;


            // Trim is called on CharacterName and Fullname, so both must be non-null on the order.
            player.CharacterName = info.CharacterName.Trim();
            player.ContactCount = 0;
            player.Createtime = DateTime.Now;
            // The email comes from the CRM record, not from the sales order. GoldChangeCRM, by
            // contrast, uses the order's own Email.
            player.Email = crminfo.Email;
            player.FullName = info.Fullname.Trim();
            player.GameServerCode = info.GameServerCode;
            // The new customer's Guid comes from NewDateCombine(). The same Guid is written to the
            // log entry's GuidPlayer.
            player.Guid = PickGold.Database.Common.NewDateCombine().Value;
            // PhoneOne is preferred when it is non-empty. For example, PhoneOne "" and PhoneTwo
            // "555" give "555". PhoneTwo is taken as-is, even if it is null.
            if ((info.PhoneOne != null && info.PhoneOne != string.Empty) )
                player.Phone = info.PhoneOne; 
            else
                player.Phone = info.PhoneTwo;
            player.WebSiteMark = info.WebSiteMark;
            // New customers from orders start with level "F", type 1, TaskDay 0 and ContactCount
            // 0.
            player.PlayerLevel = "F";
            player.PlayerType = 1;
            // Unlike the log's null check, this line casts user directly, so user must be a
            // non-null UserSystemInfo here.
            player.FounderName = ((UserSystemInfo)user).Username;
            player.TaskDay = 0;

            // Uses the CRM-side PlayerAdd, the same DAL call that PlayerAdd(player, user) makes on
            // its form path.
            bool flag = DAL.CRMManager.PlayerAdd(player);

            //如果添加成功。写日志
            if (flag)
            {
                Model.PlayerLog info2 = new Model.PlayerLog();
                info2.Guid = Guid.NewGuid();
                info2.GuidPlayer = player.Guid;
                info2.LogContent = "客户添加。[客户邮箱：" + player.PaypalEmail + "]";
                info2.LogType = 2;
                info2.ManageName = user != null ? ((UserSystemInfo)user).Username : string.Empty;
                info2.CreateTime = DateTime.UtcNow.AddHours(8d);
                info2.Status = 1;
                // The manager name is taken from user directly, which again requires a non-null
                // user.
                PlayerLog.Add(info2, ((UserSystemInfo)user).Username);
            }
            return flag;
        }
        /// <summary>
        /// 通过销售订单金币下单回调添加CRM客户信息。
        /// </summary>
        /// <param name="info">销售订单</param>
        /// <returns>true：添加成功。false：添加失败</returns>
        public static bool GoldChangeCRM(Model.SaleOrderInfo info, SysUser user)
        {
            // A null order returns false before anything is reloaded.
            if (info == null)
                return false;

            bool flag = false;

            // The order is reloaded from the current store or the older store, depending on which
            // side of the cutoff its CreateTime falls. The reload replaces info, so every later
            // read uses the reloaded copy, and info may become null.
            if (info.CreateTime >= new DateTime(2009,1,1))
            {
                info = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(info.Guid, true);
            }
            else
            {
                info = SQLServerImp.SaleOrderOperation.Value.Select2009SaleOrderInfo(info.Guid, true);
            }

            if (info != null)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                // The search receives "isold" as the string "true" or "false", plus the order
                // Guid. If the search returns true, the block below is skipped and the method
                // returns false.
                if (info.CreateTime >= new DateTime(2009, 1, 1)) param.Add("isold", "false"); else param.Add("isold", "true");
                param.Add("orderguid", info.Guid);
                flag = CRMOrderPlayerSearch(param);
            }

            // This runs when the order was reloaded and the search found no customer.
            if (!flag && info != null)
            {
                // Reads the payment record for the order. A null DataSet ends the method with
                // false.
                System.Data.DataSet ds = DAL.CRMManager.SelectOrderPayInfo(info);
                System.Data.DataTable dt = null;
                if (ds != null)
                    dt = ds.Tables[0];
                else
                    return false;

                string paypalemail = string.Empty;

                // Only the first row's PriceEmail is used. No rows means false, and a DBNull
                // PriceEmail gives an empty PaypalEmail.
                if (dt.Rows.Count > 0)
                    paypalemail = dt.Rows[0]["PriceEmail"] != DBNull.Value ? dt.Rows[0]["PriceEmail"].ToString() : string.Empty;
                else
                    return false;

            //创建客户信息实体
                Model.PlayerInfo player = new Model.PlayerInfo();

            //通过订单里的收款账户处理，填入对应信息。
                player.PaypalEmail = paypalemail;


            player.CharacterName = info.CharacterName.Trim();
            player.ContactCount = 0;
            player.Createtime = DateTime.Now;
            // Email is trimmed from the reloaded order, so it must be non-null along with
            // CharacterName and Fullname.
            player.Email = info.Email.Trim();
            player.FullName = info.Fullname.Trim();
            player.GameServerCode = info.GameServerCode;
            player.Guid = PickGold.Database.Common.NewDateCombine().Value;
            if ((info.PhoneOne != null && info.PhoneOne != string.Empty))
                player.Phone = info.PhoneOne;
            else
                player.Phone = info.PhoneTwo;
            player.WebSiteMark = info.WebSiteMark;
            player.PlayerLevel = "F";
            player.PlayerType = 1;
            // Casts user without a null check, as in GoldChangeCRMNew.
            player.FounderName = ((UserSystemInfo)user).Username;
            player.TaskDay = 0;

            // PlayerInfoAdd, the non-form DAL method, is used here whatever RunAtForm is set to,
            // and a log is written on success.
            bool added = DAL.CRMManager.PlayerInfoAdd(player);

            //如果添加成功。写日志
            if (added)
            {
                Model.PlayerLog log = new Model.PlayerLog();
                log.Guid = Guid.NewGuid();
                log.GuidPlayer = player.Guid;
                log.LogContent = "客户添加。[客户邮箱：" + player.PaypalEmail + "]";
                log.LogType = 2;
                log.ManageName = user != null ? ((UserSystemInfo)user).Username : string.Empty;
                log.CreateTime = DateTime.UtcNow.AddHours(8d);
                log.Status = 1;
                PlayerLog.Add(log, ((UserSystemInfo)user).Username);
            }
                // Returns the add result. This is the only path in this method that can return
                // true.
                return added;
            }
            // Reached when the reload returned null or the customer search returned true.
            return false;
        }
        /// <summary>
        /// 客户信息修改
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public static bool PlayerUpdate(Model.PlayerInfo player, SysUser user)
        {
            if (player == null)
                return false;

            // The Hashtable is keyed by the column constants of Model.ARule.PlayerInfo, and the
            // DAL receives only the keys added to it. An optional field that is left out is
            // therefore not written.
            Hashtable param = new Hashtable();

            // These eight fields are always sent, even when they are null or empty, so they
            // overwrite the stored values each time.
            param.Add(PlayerInfo.CharacterName, player.CharacterName);
            param.Add(PlayerInfo.Email, player.Email);
            param.Add(PlayerInfo.FullName, player.FullName);
            param.Add(PlayerInfo.GameServerCode, player.GameServerCode);
            param.Add(PlayerInfo.Phone, player.Phone);
            param.Add(PlayerInfo.PlayerLevel, player.PlayerLevel);
            param.Add(PlayerInfo.PlayerType, player.PlayerType);
            param.Add(PlayerInfo.WebSiteMark, player.WebSiteMark);
            // A negative CharLevel means "leave unchanged"; 0 and above are written.
            if(player.CharLevel >= 0)
                param.Add(PlayerInfo.CharLevel, player.CharLevel);
            // These checks compare with string.Empty only, so a null ItemDemand, LastCoupon,
            // OtherDemand or Remark is still added. The IsNullOrEmpty checks further down skip
            // null.
            if(player.ItemDemand != string.Empty)
                param.Add(PlayerInfo.ItemDemand, player.ItemDemand);
            if(player.LastCoupon != string.Empty)
                param.Add(PlayerInfo.LastCoupon, player.LastCoupon);
            // LastBuyTime is skipped both at DateTime.MinValue and at the parsed sentinel value,
            // which are the two "no date" forms.
            if (player.LastBuyTime != DateTime.MinValue && player.LastBuyTime != DateTime.Parse("1900-01-01 00:00:00"))
                param.Add(PlayerInfo.LastBuyTime, player.LastBuyTime);
            if (player.OtherDemand != string.Empty)
                param.Add(PlayerInfo.OtherDemand, player.OtherDemand);
            if (player.Remark != string.Empty)
                param.Add(PlayerInfo.Remark, player.Remark);
            // TaskDay 0 is written, and only negative values are skipped. PlayerAdd clamps
            // negatives to 0, so an added customer always has a TaskDay that this check will
            // write.
            if(player.TaskDay >= 0)
                param.Add(PlayerInfo.TaskDay, player.TaskDay);
            if (!string.IsNullOrEmpty(player.GameProfession))
            {
                param.Add(PlayerInfo.GameProfession, player.GameProfession);
            }
            // GMZBCPJE is sent only when it is positive, so this method cannot set it to zero.
            if (player.GMZBCPJE > 0.0M)
            {
                param.Add(PlayerInfo.GMZBCPJE, player.GMZBCPJE);
            }
            if (!string.IsNullOrEmpty(player.PlayerIM))
            {
                param.Add(PlayerInfo.PlayerIM, player.PlayerIM);
            }
            if (!string.IsNullOrEmpty(player.GMZBCPQK))
            {
                param.Add(PlayerInfo.GMZBCPQK, player.GMZBCPQK);
            }
            if (!string.IsNullOrEmpty(player.GMZBCP))
            {
                param.Add(PlayerInfo.GMZBCP, player.GMZBCP);
            }
            if (!string.IsNullOrEmpty(player.GKXFXG))
            {
                param.Add(PlayerInfo.GKXFXG, player.GKXFXG);
            }
            if (!string.IsNullOrEmpty(player.GKXGPD))
            {
                param.Add(PlayerInfo.GKXGPD, player.GKXGPD);
            }

            // PromotionType is a string on Model.PlayerInfo and is skipped when null or empty.
            if (!string.IsNullOrEmpty(player.PromotionType))
            {
                param.Add(PlayerInfo.PromotionType, player.PromotionType);
            }
            if (!string.IsNullOrEmpty(player.PlayerContact))
            {
                param.Add(PlayerInfo.PlayerContact, player.PlayerContact);
            }
            if (!string.IsNullOrEmpty(player.ADFrom))
            {
                param.Add(PlayerInfo.ADFrom, player.ADFrom);
            }

            // The update targets the row matching player.Guid. A log entry is written only when
            // the DAL reports success.
            bool flag = DAL.CRMManager.PlayerInfoUpdate(param, player.Guid);
            //如果修改成功。写日志
            if (flag)
            {
                Model.PlayerLog log = new Model.PlayerLog();
                log.Guid = Guid.NewGuid();
                log.GuidPlayer = player.Guid;
                // The log text quotes PaypalEmail, which is not among the updated fields.
                log.LogContent = "客户修改。[客户邮箱：" + player.PaypalEmail + "]";
                log.LogType = 2;
                log.ManageName = user != null ? ((UserSystemInfo)user).Username : string.Empty;
                log.CreateTime = DateTime.UtcNow.AddHours(8d);
                log.Status = 1;
                PlayerLog.Add(log, log.ManageName);
            }
            return flag;
        }
        /// <summary>
        /// 专门直击官网使用。测试修改备注问题。
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public static bool PlayerUpdate(Model.PlayerInfo player)
        {
            if (player == null)
                return false;

            Hashtable param = new Hashtable();

            if (player.CharLevel >= 0)
                param.Add(PlayerInfo.CharLevel, player.CharLevel);
            if (player.ItemDemand != string.Empty)
                param.Add(PlayerInfo.ItemDemand, player.ItemDemand);
            if (player.LastCoupon != string.Empty)
                param.Add(PlayerInfo.LastCoupon, player.LastCoupon);
            if (player.LastBuyTime != DateTime.MinValue && player.LastBuyTime != DateTime.Parse("1900-01-01 00:00:00"))
                param.Add(PlayerInfo.LastBuyTime, player.LastBuyTime);
            if (player.OtherDemand != string.Empty)
                param.Add(PlayerInfo.OtherDemand, player.OtherDemand);
            if (player.Remark != string.Empty)
                param.Add(PlayerInfo.Remark, player.Remark);
            if (player.TaskDay >= 0)
                param.Add(PlayerInfo.TaskDay, player.TaskDay);

            // Returns the DAL result directly. An empty Hashtable is still passed when every
            // optional field is skipped.
            bool flag = DAL.CRMManager.PlayerInfoUpdate(param, player.Guid);
            
            return flag;
        }

        /// <summary>
        /// 删除CRM客户信息。
        /// </summary>
        /// <param name="pguid"></param>
        /// <returns></returns>
        public static bool PlayerDelete(System.Guid pguid, SysUser user)
        {
            // Guid.Empty returns false with no DAL call.
            if (pguid == System.Guid.Empty)
                return false;

            bool flag = false;

            //PlayerInfoAdd。PlayerInfoDelete。PlayerInfoUpdate这三个方法方法是BgClient和CRM公用的方法，两个系统公用同一个Model.
            if (!Common.RunAtForm)
            {
                // In the non-form path, the customer is deleted with PlayerInfoDelete and no log
                // is written.
                flag = DAL.CRMManager.PlayerInfoDelete(pguid);
                return flag;
            }

            // In the form path, the customer is deleted with PlayerDelete, and the log records the
            // deleted Guid.
            flag = DAL.CRMManager.PlayerDelete(pguid);
            //如果删除成功。写日志
            if (flag)
            {
                Model.PlayerLog log = new Model.PlayerLog();
                log.Guid = Guid.NewGuid();
                log.GuidPlayer = pguid;
                log.LogContent = "客户删除。";
                log.LogType = 2;
                log.ManageName = user != null ? ((UserSystemInfo)user).Username : string.Empty;
                log.CreateTime = DateTime.UtcNow.AddHours(8d);
                log.Status = 1;
                PlayerLog.Add(log, log.ManageName);
            }
            return flag;
        }
        /// <summary>
        /// 批量删除CRM客户信息。
        /// </summary>
        /// <param name="listguid"></param>
        /// <returns></returns>
        public static bool PlayerDelete(List<System.Guid> listguid, SysUser user)
        {
            // A null or empty list returns false.
            if (listguid == null || listguid.Count <= 0)
                return false;

            bool flag = false;

            //PlayerInfoAdd。PlayerInfoDelete。PlayerInfoUpdate这三个方法方法是BgClient和CRM公用的方法，两个系统公用同一个Model.
            if (!Common.RunAtForm)
            {
                // In the non-form path, the whole list is passed to PlayerInfoDelete in one call
                // and no log is written.
                flag = DAL.CRMManager.PlayerInfoDelete(listguid);
                return flag;
            }

            // The form path deletes the list in one DAL call and writes one summary log with no
            // player Guid.
            flag = DAL.CRMManager.PlayerDelete(listguid);

            //如果删除成功。写日志
            if (flag)
            {
                Model.PlayerLog log = new Model.PlayerLog();
                log.Guid = Guid.NewGuid();
                log.GuidPlayer = Guid.Empty;
                // The count in the log is listguid.Count, the number requested, not a count
                // confirmed by the DAL.
                log.LogContent = "批量删除客户。共删除" + listguid.Count.ToString() + "个客户!";
                log.LogType = 2;
                log.ManageName = user != null ? ((UserSystemInfo)user).Username : string.Empty;
                log.CreateTime = DateTime.UtcNow.AddHours(8d);
                log.Status = 1;
                PlayerLog.Add(log, log.ManageName);
            }
            return flag;
        }
        /// <summary>
        /// 获取客户信息
        /// </summary>
        /// <param name="pguid"></param>
        /// <returns></returns>
        public static Model.PlayerInfo GetInfo(System.Guid pguid)
        {
           // Passes the Guid straight to the DAL with no Guid.Empty check, unlike the delete and
           // search methods.
           return DAL.CRMManager.PlayerInfoGet(pguid);
        }
    }
}
