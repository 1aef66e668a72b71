/*
 * Moves CRM player records through account or order verification and through a manager-transfer
 * request, and queues online character lookups. Verification methods first write or change a
 * visit-check row through DAL.CRMManager. They then update the player's columns from a Hashtable
 * keyed by ARule column names and append a PlayerLog entry. A transfer request stores a
 * visit-check row of type ManagerChange with Status -1 and sends reminders;
 * SetPlayerConvertSuccess or SetPlayerConvertFailed later consumes it by id. UpdateOnlineInfo
 * validates a player, builds a server name from appSettings and queues a CWowCommand on CWowPlus;
 * its IAsyncResult overload stores the reply and raises a Trigger event.
 */
using System;
using System.Collections.Generic;
using BLL.Event;
using System.Collections;

using Entity;
using Arguments.CRM;

using Model;
using SQLServerImp;
using IOSS3.Item.Model;
using IOSS3.Item.SQLServerDAL;

using PickGold;

using System.Net.NetworkInformation;
using WowPlus;

namespace BLL.CRM
{
    public partial class Player :  IBusiness.RemotingObject, IBusiness.CRM.IPlayer
    {
        /// <summary>
        /// 设置客户状态为 待验证(金币)
        /// </summary>
        /// <param name="info"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool SetPlayerWaitCheck(Model.VisitCheckInfo info,Entity.SysUser user)
        {
           // Null input or an empty player guid returns false before any database read, rather
           // than throwing.
           if(info == null || info.PlayerGuid == Guid.Empty) return false;

            PlayerInfo playerinfo = DAL.CRMManager.PlayerInfoGet(info.PlayerGuid);
            // Only a player whose status is Failed or ConfirmFailed may be resubmitted; a missing
            // record or any other status returns false with nothing written.
            if(playerinfo == null || (playerinfo.Status != (int)Model.CRM.PlayerStatus.Failed && playerinfo.Status != (int)Model.CRM.PlayerStatus.ConfirmFailed)) return false;

           // Type and CreateTime are set on the caller's own object, so the caller sees them
           // changed after the call.
           info.Type = (int)Model.CRM.PlayerCheckType.AccountCheck;
           info.CreateTime = DateTime.Now;
           // The returned id links the player to this check; zero or below counts as failure, and
           // the status change and log are then skipped.
           int visitid = DAL.CRMManager.AddVisitPictureInfo(info);

           bool Ret = false;
           if(visitid > 0)
           {
               Ret = true;
               // Only the columns placed in this Hashtable are written by PlayerInfoUpdate, keyed
               // by the ARule.PlayerInfo names.
               Hashtable ht = new Hashtable();
               ht.Add(Model.ARule.PlayerInfo.Status, (int)Model.CRM.PlayerStatus.ToBeChecked);
               ht.Add(Model.ARule.PlayerInfo.VisitCheckId, visitid);	
               
               // Ret takes the update's result, so false can come back even though the visit-check
               // row was already inserted; the log below is written either way.
               Ret = DAL.CRMManager.PlayerInfoUpdate(ht,info.PlayerGuid);

               //添加客户日志
               Model.PlayerLog log = new Model.PlayerLog();
               log.Guid = Guid.NewGuid();
               log.GuidPlayer = info.PlayerGuid;
               log.LogContent = "设置客户待验证。";
               log.LogType = (int)Model.CRM.PlayerLogType.EditPlayerInfo;
               log.ManageName = user != null ? user.Username :string.Empty;
               // Log times are UTC plus eight hours, while info.CreateTime above uses local
               // DateTime.Now.
               log.CreateTime = DateTime.UtcNow.AddHours(8);
               
               log.Status = 1;
               PlayerLog.Add(log,user != null ? user.Username : string.Empty);
           }
           return Ret;
        }

        /// <summary>
        /// 设置VIP客户状态为 待验证
        /// </summary>
        /// <param name="info"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool SetVIPPlayerWaitCheck(Model.VisitCheckInfo info, Entity.SysUser user)
        {
            if (info == null || info.PlayerGuid == Guid.Empty) return false;

            PlayerInfo playerinfo = DAL.CRMManager.PlayerInfoGet(info.PlayerGuid);
            // Same precondition as the account-check overload: the player must exist and be Failed
            // or ConfirmFailed.
            if (playerinfo == null || (playerinfo.Status != (int)Model.CRM.PlayerStatus.Failed && playerinfo.Status != (int)Model.CRM.PlayerStatus.ConfirmFailed)) return false;

            info.Type = (int)Model.CRM.PlayerCheckType.AccountCheck;
            info.CreateTime = DateTime.Now;
            int visitid = DAL.CRMManager.AddVisitPictureInfo(info);

            bool Ret = false;
            if (visitid > 0)
            {
                Ret = true;
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.PlayerInfo.Status, (int)Model.CRM.PlayerStatus.ToBeChecked);
                ht.Add(Model.ARule.PlayerInfo.VisitCheckId, visitid);
                // The level is stored as the enum name text; SetPlayerCheckSuccess compares
                // against this same text to reset the level to Normal.
                ht.Add(Model.ARule.PlayerInfo.PlayerLevel, Arguments.CRM.PlayerLevel.VIP.ToString());

                Ret = DAL.CRMManager.PlayerInfoUpdate(ht, info.PlayerGuid);

                //添加客户日志
                Model.PlayerLog log = new Model.PlayerLog();
                log.Guid = Guid.NewGuid();
                log.GuidPlayer = info.PlayerGuid;
                log.LogContent = "设置客户待验证。";
                log.LogType = (int)Model.CRM.PlayerLogType.EditPlayerInfo;
                log.ManageName = user != null ? user.Username : string.Empty;
                log.CreateTime = DateTime.UtcNow.AddHours(8);

                log.Status = 1;
                PlayerLog.Add(log, user != null ? user.Username : string.Empty);
            }
            // Returns the player update's result; the log is added whether or not that update
            // succeeded.
            return Ret;
        }

        /// <summary>
        /// 添加回访后提交验证（金币下单）
        /// </summary>
        /// <param name="info"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool SetPlayerWaitCheck(CRMOrderPlayer info, Entity.SysUser user)
        {
            // The player, its guid, the visit info and the order guid are all required; any one
            // missing returns false.
            if (info == null || info.PInfo == null || info.PInfo.Guid == Guid.Empty || info.VisitInfo ==null || info.OrderGuid == Guid.Empty) return false;

            // One timestamp is shared by the visit row and the new player row so both carry the
            // same creation time.
            DateTime ctime = DateTime.UtcNow.AddHours(8);
            info.VisitInfo.CreateTime = ctime;
            info.VisitInfo.Type = (int)Model.CRM.PlayerCheckType.OrderCheck;
            int visitid = DAL.CRMManager.AddVisitPictureInfo(info.VisitInfo);

            // The player row is not added unless the order-check visit row was created.
            if (visitid <= 0) return false;

            info.PInfo.Createtime = ctime;
            // The player is created already linked to the new check, so no separate update is
            // needed.
            info.PInfo.VisitCheckId = visitid;

            //添加客户记录
            if (!PlayerAdd(info.PInfo, user)) return false;

            //解除订单的领取
            CRMOrderInfo oinfo = new CRMOrderInfo();
            // Only the guid and three claim fields are set; lock user code, lock user name and
            // owner are sent as null for this order.
            oinfo.Guid = info.OrderGuid;
            oinfo.LockUserCode = null;
            oinfo.LockUserName = null;
            oinfo.Owner = null;
            DAL.CRMOrderInfoManage.Update(oinfo);
            // The Remove event for "crmorder" fires whether or not the update on the line above
            // succeeded.
            Trigger.SaleOrderCall(EventType.Remove, "crmorder", info.OrderGuid);
            
            //添加客户日志
            Model.PlayerLog log = new Model.PlayerLog();
            log.Guid = Guid.NewGuid();
            log.GuidPlayer = info.PInfo.Guid;
            log.LogContent = "申请回访金币下单客户。客户邮箱:" + info.PInfo.Email+" 客户付款邮箱:"+info.PInfo.Email;
            log.LogType = (int)Model.CRM.PlayerLogType.EditPlayerInfo;
            log.ManageName = user != null ? user.Username : string.Empty;
            log.CreateTime = DateTime.UtcNow.AddHours(8);

            log.Status = 1;
            PlayerLog.Add(log, user != null ? user.Username : string.Empty);
            // True once the player is added; the order update and the log do not affect the
            // result.
            return true;
        }

        /// <summary>
        /// 验证通过
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool SetPlayerCheckSuccess(PlayerCheckArgs args)
        {
            // A nonblank manager name is required because it becomes both the checker name and the
            // log's manager.
            if(args == null || args.PlayerGuid == Guid.Empty || args.VisitCheckId <=0 || args.ManagerName == null || args.ManagerName == string.Empty) return false;

            PlayerInfo playerinfo = DAL.CRMManager.PlayerInfoGet(args.PlayerGuid);
            // Only ToBeChecked or VisitCheck players may pass; playerinfo keeps the old status,
            // which picks the log text below.
            if (playerinfo == null || (playerinfo.Status != (int)Model.CRM.PlayerStatus.ToBeChecked && playerinfo.Status != (int)Model.CRM.PlayerStatus.VisitCheck)) return false;
            
            
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.VisitCheckInfo.Checked, 1);
            ht.Add(Model.ARule.VisitCheckInfo.CheckerName, args.ManagerName);
            ht.Add(Model.ARule.VisitCheckInfo.CheckIime, DateTime.Now);		
            
            // If the check row cannot be marked, the player row is left unchanged and false is
            // returned.
            bool Ret = DAL.CRMManager.UpdateVisitPictureInfo(ht, args.VisitCheckId);

            
            //改变客户状态
            if (Ret)
            {
            	Hashtable ht2 = new Hashtable();
            	ht2.Add(Model.ARule.PlayerInfo.Status, (int)Model.CRM.PlayerStatus.Formal);
            	
            	//如果原客户是VIP，则改为普通客户
            	if(playerinfo.PlayerLevel == Arguments.CRM.PlayerLevel.VIP.ToString())
            	{
            		ht2.Add(Model.ARule.PlayerInfo.PlayerLevel, Arguments.CRM.PlayerLevel.Normal.ToString());	
            	}
            	Ret = DAL.CRMManager.PlayerInfoUpdate(ht2, args.PlayerGuid);

                //添加客户日志
                Model.PlayerLog log = new Model.PlayerLog();
                log.Guid = Guid.NewGuid();
                log.GuidPlayer = args.PlayerGuid;
                // VisitCheck players came from the order-check path and get the order-visit
                // wording. A nonblank remark is appended in parentheses, e.g. remark "ok" gives
                // "验证通过(ok)".
                if(playerinfo.Status == (int)Model.CRM.PlayerStatus.VisitCheck)
                    log.LogContent = "回访金币客户验证通过" + (args.Remark != null && args.Remark != string.Empty ? "(" + args.Remark + ")" : string.Empty);
                else
                    log.LogContent = "验证通过" + (args.Remark != null && args.Remark != string.Empty ? "(" + args.Remark + ")" : string.Empty);
                
                log.LogType = (int)Model.CRM.PlayerLogType.EditPlayerInfo;
                log.ManageName = args.ManagerName;
                log.CreateTime = DateTime.UtcNow.AddHours(8);

                log.Status = 1;
                PlayerLog.Add(log, args.ManagerName);
                
            }
            return Ret;
        }

        /// <summary>
        /// 验证退回
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static bool SetPlayerCheckFailed(PlayerCheckArgs args)
        {
        	
            // Unlike the success path, ManagerName is not required here and is written to the log
            // as given.
            if (args == null || args.PlayerGuid == Guid.Empty  || args.VisitCheckId <= 0 ) return false;

            PlayerInfo playerinfo = DAL.CRMManager.PlayerInfoGet(args.PlayerGuid);
            // ToBeChecked or Formal players may be sent back, so an already approved player can
            // also be returned.
            if (playerinfo == null || (playerinfo.Status != (int)Model.CRM.PlayerStatus.ToBeChecked && playerinfo.Status != (int)Model.CRM.PlayerStatus.Formal)) return false;
            
            // The check row is deleted first; if that fails, the player status stays unchanged.
            bool Ret = DAL.CRMManager.DeleteVisitPictureInfo(args.VisitCheckId);

            //改变客户状态
            if (Ret)
            {
            	Hashtable ht2 = new Hashtable();
            	// ConfirmFailed is one of the two statuses SetPlayerWaitCheck accepts, so a
            	// returned player can be submitted again.
            	ht2.Add(Model.ARule.PlayerInfo.Status, (int)Model.CRM.PlayerStatus.ConfirmFailed);	
            
            	Ret = DAL.CRMManager.PlayerInfoUpdate(ht2, args.PlayerGuid);
            	
                
                //添加客户日志
                Model.PlayerLog log = new Model.PlayerLog();
                log.Guid = Guid.NewGuid();
                log.GuidPlayer = args.PlayerGuid;
                // The log text depends on the status read before the update: ToBeChecked gets the
                // pending wording, Formal the contacted wording.
                if(playerinfo.Status == (int)Model.CRM.PlayerStatus.ToBeChecked)
                    log.LogContent = "待验证客户退回。" + (args.Remark != null && args.Remark != string.Empty ? "(" + args.Remark + ")" : string.Empty);
                else
                    log.LogContent = "已联系客户退回。" + (args.Remark != null && args.Remark != string.Empty ? "(" + args.Remark + ")" : string.Empty);

                log.LogType = (int)Model.CRM.PlayerLogType.EditPlayerInfo;
                log.ManageName = args.ManagerName;
                log.CreateTime = DateTime.UtcNow.AddHours(8);

                log.Status = 1;
                PlayerLog.Add(log, args.ManagerName);
            }
            return Ret;
        }



        /// <summary>
        /// 批量验证通过
        /// </summary>
        /// <param name="arglist"></param>
        /// <returns></returns>
        public static bool BatchSetPlayerCheckSuccess(IList<PlayerCheckArgs> arglist)
        {
            // A null or empty list returns false without calling the DAL.
            if (arglist == null || arglist.Count <= 0 ) return false;

            
            // The whole list is handled in one DAL call; one log per entry follows whatever that
            // call returned.
            bool Ret = DAL.CRMManager.BatchSetPlayerCheckSuccess(arglist);

            foreach (PlayerCheckArgs args in arglist)
            {
                //添加客户日志
                Model.PlayerLog log = new Model.PlayerLog();
                log.Guid = Guid.NewGuid();
                log.GuidPlayer = args.PlayerGuid;
                // Every entry records the batch size, e.g. a list of 3 gives three logs each
                // saying 共验证3个用户.
                log.LogContent = "批量验证通过，共验证" + arglist.Count + "个用户。" + (args.Remark != null && args.Remark != string.Empty ? "(" + args.Remark + ")" : string.Empty);

                log.LogType = (int)Model.CRM.PlayerLogType.EditPlayerInfo;
                log.ManageName = args.ManagerName;
                log.CreateTime = DateTime.UtcNow.AddHours(8);

                log.Status = 1;
                PlayerLog.Add(log, args.ManagerName);
            }
            return Ret;
        }


        /// <summary>
        /// 根据EMail得到客户GUID
        /// </summary>
        /// <param name="useremail"></param>
        /// <param name="paymentemail"></param>
        /// <returns></returns>
        public static Dictionary<string, object> UserGuidGetByEmail(string useremail, string paymentemail,ref Guid playerguid)
        {
            // Passes straight through to the DAL; playerguid is passed by ref so that call can
            // assign it.
            return DAL.CRMManager.UserGuidGetByEmail(useremail, paymentemail,ref playerguid);
        }



        public string UpdateOnlineInfo(PlayerInfo player)
        {
            // Uses priority 8 when the caller gives none.
            return UpdateOnlineInfo(player, 8);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="player"></param>
        /// <param name="priority"></param>
        /// <returns></returns>
        public string UpdateOnlineInfo(PlayerInfo player,int priority)
        {
            // Null throws instead of returning a value, because the result is a string signal
            // rather than a bool.
            if (player == null) throw new ArgumentException("客户信息不可为空！");

            Hashtable usinfo;

            // OnlineInfo acts as a command when it equals, ignoring case, this method's name or
            // the full name of this instance's runtime type; no lookup is queued then.
            if (string.Compare(player.OnlineInfo, System.Reflection.MethodBase.GetCurrentMethod().Name, true) == 0
                || string.Compare(player.OnlineInfo, this.GetType().FullName, true) == 0)
            {
                usinfo = new Hashtable();
                // The type name clears the stored online info to null; the method name stores the
                // player's guid text instead.
                if (string.Compare(player.OnlineInfo, this.GetType().FullName, true) == 0)
                    usinfo.Add(ARule.PlayerInfo.WowOnlineInfo, null);
                else
                    usinfo.Add(ARule.PlayerInfo.WowOnlineInfo, player.Guid.ToString());
                // This write goes through SQLServerImp.CRMManage rather than DAL.CRMManager.
                if (SQLServerImp.CRMManage.Value.PlayerInfoUpdate(usinfo, player.Guid))
                {
                    // Only when Common.RunAtForm is set, Player_UpdateOnlineInfo is wrapped with
                    // the guid and new value and sent through Trigger.RaiseSend.
                    if (Common.RunAtForm)
                    {
                        IDelegate iDel;
                        Delegate handler = new HNoReturnDelegate<Guid, string>(Player_UpdateOnlineInfo);
                        iDel = new CDelegate<object, Guid, string>(handler, player.Guid, (string)usinfo[ARule.PlayerInfo.WowOnlineInfo]);

                        Trigger.RaiseSend(iDel);
                    }

                    // The method name is returned on a successful write and the type name on
                    // failure, so the caller compares the result with the command it sent.
                    return System.Reflection.MethodBase.GetCurrentMethod().Name;
                }
                else
                    return this.GetType().FullName;
            }
            


            // From here a real lookup runs: the guid must be set and GameServerCode must start
            // with "013," at index 0, e.g. "013,abc" passes and "x013," fails.
            if (player.Guid == Guid.Empty) throw new ArgumentException("客户信息不完整！");
            if (player.GameServerCode.IndexOf("013,") != 0) throw new ArgumentException("游戏类型不正确！");

            // An optional appSettings filter is applied as a DataView RowFilter against the
            // player's own property values.
            string filter = System.Configuration.ConfigurationManager.AppSettings["wow-plus:player-filter"];
            if (!string.IsNullOrEmpty(filter))
            {
                // A one-row table gets one column per public property, so the filter expression
                // can name properties directly.
                System.Data.DataTable tbTest = new System.Data.DataTable();
                System.Reflection.PropertyInfo[] pis = player.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo pi in pis)
                {
                    tbTest.Columns.Add(pi.Name);
                }

                tbTest.Rows.Add(tbTest.NewRow());

                foreach (System.Reflection.PropertyInfo pi in pis)
                {
                    // Each value is turned into text by concatenation, so null properties become
                    // empty strings.
                    tbTest.Rows[0][pi.Name] = pi.GetValue(player, null) + string.Empty;
                }

                tbTest.AcceptChanges();

                tbTest.DefaultView.RowFilter = filter;
                // A filter that excludes the row blocks the lookup with an ArgumentException.
                if (tbTest.DefaultView.Count == 0) throw new System.ArgumentException("该客户查询被禁止！");
            }

            long datetime = 0;
            filter = player.OnlineInfo;
            if (!string.IsNullOrEmpty(filter))
            {
                filter = filter.Trim();
                if (System.Text.RegularExpressions.Regex.IsMatch(filter, "^[0-9]+", System.Text.RegularExpressions.RegexOptions.Compiled))
                {
                    filter = System.Text.RegularExpressions.Regex.Match(filter, "^[0-9]+", System.Text.RegularExpressions.RegexOptions.Compiled).Value;

                    filter = System.Configuration.ConfigurationManager.AppSettings["wow-plus:online-leave"];
                    if (string.IsNullOrEmpty(filter)) filter = "30";

                    if (double.Parse(filter) > TimeSpan.FromTicks(DateTime.Now.Ticks - datetime).TotalMinutes)
                        throw new System.DuplicateWaitObjectException("player", string.Format("该客户在 {0} 分钟内已查过！", filter));
                }
            }



            // The cached main server name must be longer than two characters, because its last two
            // characters select the region setting.
            filter = CacheManager.GameServerInfo.GetServer(player.GameServerCode).ServerNameMain;
            if (string.IsNullOrEmpty(filter) || filter.Length <= 2) throw new System.ArgumentException("客户角色的服务器不可识别！");
            if (string.IsNullOrEmpty(player.CharacterName)) throw new System.ArgumentException("客户角色名称不可为空！");

            // For a server name "AbcdXY" the key looked up is "wow-plus:server-XY"; a missing or
            // empty setting throws.
            if (string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["wow-plus:server-" + filter.Substring(filter.Length - 2)]))
                throw new System.ArgumentException("客户角色的服务区不可识别！");

            // The name becomes that setting's value followed by the name without its last two
            // characters, e.g. setting "p-" with "AbcdXY" gives "p-Abcd".
            filter = System.Configuration.ConfigurationManager.AppSettings["wow-plus:server-" + filter.Substring(filter.Length - 2)] + filter.Remove(filter.Length - 2);

            // A trailing run of non-alphanumeric characters is removed, e.g. "p-Abcd!!" becomes
            // "p-Abcd"; Multiline lets $ also match before each newline.
            filter = System.Text.RegularExpressions.Regex.Replace(filter, "[^a-zA-Z0-9]+$", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);

            // The lookup plugin must already be started; otherwise NotSupportedException is
            // thrown.
            if (!CWowPlus.Value.IsStarted) throw new System.NotSupportedException("在线查询插件未启用！");

            CWowCommand[] aucs = CWowPlus.Value.CommandList;
            // Only one queued command per player: any command with the same ItemID makes this call
            // throw.
            for (int i = 0; i < aucs.Length; i++)
            {
                if (aucs[i].ItemID == player.Guid) throw new System.DuplicateWaitObjectException("orderInfo", "该客户正在查询！");
            }

            CWowCommand uc = new CWowCommand();
            uc.ItemID = player.Guid;
            uc.Server = System.Text.RegularExpressions.Regex.Replace(filter, "[^a-zA-Z0-9]+$", string.Empty, System.Text.RegularExpressions.RegexOptions.Compiled);

            filter = System.Configuration.ConfigurationManager.AppSettings["wow-plus:online-lua"];
            if (string.IsNullOrEmpty(filter)) throw new System.NotSupportedException("在线查询插件命令不正确！");
            // The online-lua setting is a format string whose {0} receives the character name.
            uc.Lua = string.Format(filter, player.CharacterName);

            datetime = CWowPlus.DefaultTimeout;
            // 600,000,000 ticks is 60 seconds, so DefaultTimeout counts minutes: a value of 2 sets
            // the deadline 120 seconds ahead.
            uc.OverTime = DateTime.Now.Ticks + 600000000 * datetime;
            // datetime now becomes a queue factor, DefaultTimeout plus priority, and no longer
            // holds a time.
            datetime += priority;

            // With PlusCount 3, DefaultTimeout 2 and priority 8 the limit is 3 × 10 = 30; a 31st
            // queued command is refused. A higher priority allows a longer queue.
            if (CWowPlus.Value.CommandList.Length > CWowPlus.Value.PlusCount * datetime)
                throw new OperationCanceledException(string.Format("当前已有命令 {0} 条，插件服务器有 {1} 台,服务器太忙，请稍候再试！", CWowPlus.Value.CommandList.Length, CWowPlus.Value.PlusCount));
            uc.Priority = priority;
            // The player is passed as async state, so the callback overload can check the reply
            // against the player it was queued for.
            CWowPlus.Value.BeginExecute(uc, UpdateOnlineInfo, player);

            // Returns OnlineInfo as it stood on entry; the lookup result arrives later through the
            // callback.
            return player.OnlineInfo;
        }

        void UpdateOnlineInfo(IAsyncResult ar)
        {
            CWowCommand uci = null;
            // AsyncState is the player object given to BeginExecute; a different type gives null.
            PlayerInfo player = ar.AsyncState as PlayerInfo;

            try
            {
                // Any exception from EndExecute is swallowed. An empty result, an empty id, a
                // missing player or a mismatched guid all end silently.
                uci = CWowPlus.Value.EndExecute(ar);
                if (uci == null || string.IsNullOrEmpty(uci.Result) || uci.ItemID == Guid.Empty) return;
                
                if (player == null) return;
                if (uci.ItemID != player.Guid) return;
            }
            catch
            {
                return;
            }

            // The run time is prefixed to the result, and both are stored and reported together as
            // one string.
            string onlineinfo = uci.RunTime + uci.Result;
            // Only replies containing "<Who", ignoring case, are saved; a failed save returns
            // before the event, while other replies skip saving but are still reported.
            if (uci.Result.IndexOf("<Who", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Hashtable ht = new Hashtable();
                ht.Add(ARule.PlayerInfo.WowOnlineInfo, onlineinfo);

                if (!SQLServerImp.CRMManage.Value.PlayerInfoUpdate(ht, uci.ItemID)) return;
            }

            // The form event is raised only when Common.RunAtForm is set, matching the sentinel
            // path above.
            if (!Common.RunAtForm) return;

            IDelegate iDel;
            Delegate handler = new HNoReturnDelegate<Guid, string>(Player_UpdateOnlineInfo);
            iDel = new CDelegate<object, Guid, string>(handler, uci.ItemID, onlineinfo);

            Trigger.RaiseSend(iDel);


        }

        /// <summary>
        /// Both UpdateOnlineInfo overloads wrap this empty method for Trigger.RaiseSend; it does
        /// nothing here itself.
        /// </summary>
        [DelegateAttribute(true)]
        void Player_UpdateOnlineInfo(Guid guid, string value)
        {
        }

        /// <summary>
        /// The key passed to UpdatePlayerInfo is ManageGuid, not the player guid; a null player or
        /// an empty ManageGuid returns false.
        /// </summary>
        public static bool UpdatePlayerInfoByManager(PlayerInfo player)
        {
            if (player == null) return false;
            Hashtable ht = new Hashtable();

            if (player.ManageGuid == Guid.Empty) return false;
            ht.Add(Model.ARule.PlayerInfo.ManagerName, player.ManageName);
            
            
            bool Ret = DAL.CRMManager.UpdatePlayerInfo(ht, player.ManageGuid);
            return Ret;
            
            
        }
        /// <summary>
        /// 转换客户的归属
        /// </summary>
        public static bool SetPlayerConvert(VisitCheckInfo info, Entity.SysUser user)
        {
            // The request must be of type ManagerChange, name a target user by guid and name, and
            // come from a known user.
            if(info == null 
                || info.PlayerGuid == Guid.Empty
                || info.ResendUserGuid == Guid.Empty
                || string.IsNullOrEmpty(info.ResendUserName)
                || info.Type != (int)Model.CRM.PlayerCheckType.ManagerChange
                || user == null
            ) return false;
            
            // ManagerName must hold two parts joined by '●': the customer text used in reminders,
            // then the owning manager's guid. Without a '●', reading index 1 throws.
            string[] targets = info.ManagerName.Split('●');
            string group = targets[0];
            string gg = targets[1];
            // The packed text is cleared so the saved request does not keep it.
            info.ManagerName = "";
            
            //添加提醒信息
            Model.SysRemindInfo rimodel = new Model.SysRemindInfo();
            rimodel.Guid = Guid.NewGuid();
			// The first reminder goes to CurrentUserGuid and is due five seconds later; the
			// Trigger event fires only if RemindAdd succeeds.
			DateTime dnow = DateTime.Now;
            rimodel.RemindCreateTime = dnow;
            rimodel.RemindDescription = "系统用户 "+user.Username+" 请求将CRM客户 "+group+" 转给用户 "+info.ResendUserName+"! ";
            rimodel.RemindTime = dnow.AddSeconds(5);
            rimodel.RemindType = (int)Model.Sys.RemindType.CRMChange;
            rimodel.RemindUserGuid = info.CurrentUserGuid;
            rimodel.Status = (int)Model.Sys.RemindStatus.Wait;
            rimodel.TargetCode = null;
            rimodel.TargetDeptGuid = info.CurrentUserGuid;
          
            Dictionary<string,object> dic = new Dictionary<string,object>();
            dic.Add("remind",rimodel);
            dic.Add("crmchange","true");
            if(Sys.Remind.RemindAdd(rimodel))
            {
            	Trigger.SysRemindAddEventCall(EventType.Add, dic);
            }
            
            //添加给客户所属经理提醒信息
            if(gg != info.CurrentUserGuid.ToString())
            {
            	rimodel = new Model.SysRemindInfo();
                rimodel.Guid = Guid.NewGuid();
    			dnow = DateTime.Now;
                rimodel.RemindCreateTime = dnow;
                rimodel.RemindDescription = "系统用户 "+user.Username+" 请求将CRM客户 "+group+" 转给用户 "+info.ResendUserName+"! ";
                rimodel.RemindTime = dnow.AddSeconds(5);
                rimodel.RemindType = (int)Model.Sys.RemindType.CRMChange;
                // new Guid throws FormatException if the second part is not guid text.
                rimodel.RemindUserGuid = new Guid(gg);
                rimodel.Status = (int)Model.Sys.RemindStatus.Wait;
                rimodel.TargetCode = null;
                rimodel.TargetDeptGuid = new Guid(gg);
              
                dic = new Dictionary<string,object>();
                dic.Add("remind",rimodel);
                dic.Add("crmchange","true");
                if(Sys.Remind.RemindAdd(rimodel))
                {
                	Trigger.SysRemindAddEventCall(EventType.Add, dic);
                }
            }
            
            
            Model.PlayerLog log = new Model.PlayerLog();
            log.Guid = Guid.NewGuid();
            log.GuidPlayer = info.PlayerGuid;
            log.LogContent = "申请将该客户转换为 [ "+info.ResendUserName+" ] 的客户";
            log.LogType = (int)Model.CRM.PlayerLogType.PLOperation;
            log.ManageName = user.Username;
            log.CreateTime = DateTime.UtcNow.AddHours(8);
            
            log.Status = 1;
            
            // Reminders are already sent when the log is written; the pending request is saved
            // only if the log succeeds.
            bool Ret = PlayerLog.Add(log,user.Username);
            
            if(Ret)
            {
            	info.CreateTime = DateTime.Now;
            	info.OperatorName = user.Username;
            	// Status -1 marks the request as pending; SetPlayerConvertSuccess accepts only
            	// records with this status.
            	info.Status = -1;
            	Ret = VisitCheck.AddVisitCheckInfo(info);
            }
            
            return Ret;
            		
           
        }
        
        /// <summary>
        /// 客户转换归属审核未通过
        /// </summary>
        public static bool SetPlayerConvertFailed(VisitCheckHandleArgs args, Entity.SysUser user)
        {
        	if(args == null || user == null) return false;
        	// The record is loaded by id with no check on its type or status before it is logged
        	// and deleted.
        	VisitCheckInfo info = DAL.CRMManager.GetVisitPictureInfo(args.VisitCheckID);
        	if(info == null) return false;
        	
        	Model.PlayerLog log = new Model.PlayerLog();
            log.Guid = Guid.NewGuid();
            log.GuidPlayer = info.PlayerGuid;
            // The log names the original requester and target from the stored record, not from the
            // current user.
            log.LogContent = "操作员："+info.OperatorName+"申请将该客户转换给 [ "+info.ResendUserName+" ] 的申请未通过审核！";
            log.LogType = (int)Model.CRM.PlayerLogType.PLOperation;
            log.ManageName = user.Username;
            log.CreateTime = DateTime.UtcNow.AddHours(8);
            
            log.Status = 1;
            
            bool Ret = PlayerLog.Add(log,user.Username);
            if(Ret)
            {//删除审核记录
            	// The request row is deleted by its own Pid, and only after the log succeeds.
            	Ret = DAL.CRMManager.DeleteVisitPictureInfo(info.Pid);
            }
            return Ret;
        }
        
        /// <summary>
        /// 客户转换归属审核通过
        /// </summary>
        public static bool SetPlayerConvertSuccess(VisitCheckHandleArgs args,Entity.SysUser user)
        {
        	if(args == null || user == null ) return false;
        	VisitCheckInfo info = DAL.CRMManager.GetVisitPictureInfo(args.VisitCheckID);
        	// The caller's remark supplies the customer text used in both reminders.
        	string cusname = args.Remark;
        	// The record must be a pending ManagerChange request with Status -1; anything else
        	// returns false with nothing written.
        	if(info == null || info.Status != -1 || info.Type != (int)Model.CRM.PlayerCheckType.ManagerChange) return false;
        	
        	//处理客户日志
        	Model.PlayerLog log = new Model.PlayerLog();
            log.Guid = Guid.NewGuid();
            log.GuidPlayer = info.PlayerGuid;
            log.LogContent = "客户转换给 [ "+info.ResendUserName+" ] 的申请已通过审核！[ "+args.Remark+" ]";
            log.LogType = (int)Model.CRM.PlayerLogType.PLOperation;
            log.ManageName = user.Username;
            log.CreateTime = DateTime.UtcNow.AddHours(8);
            
            log.Status = 1;
            // Each step runs only if the one before succeeded: log, then check row, then player
            // row.
            bool Ret = PlayerLog.Add(log,user.Username);
            
            Hashtable ht = new Hashtable();
            if(Ret)
            {//变更审核信息
            	ht.Add(Model.ARule.VisitCheckInfo.CheckerName, user.Username);
            	ht.Add(Model.ARule.VisitCheckInfo.CheckIime, DateTime.Now);
            	ht.Add(Model.ARule.VisitCheckInfo.Checked, 1);

            	Ret = DAL.CRMManager.UpdateVisitPictureInfo(ht,args.VisitCheckID);
            
            	if(Ret)
            	{
            		// The Hashtable is cleared and reused so that only player columns reach
            		// PlayerInfoUpdate.
            		ht.Clear();
            		
            		// The player is reassigned: manager name and creator guid become the target
            		// user's, status becomes 1, the check id becomes this record and the creation
            		// time is reset.
            		ht.Add( Model.ARule.PlayerInfo.ManagerName,info.ResendUserName);
            	ht.Add( Model.ARule.PlayerInfo.CreateUserGuid,info.ResendUserGuid);
            		
            		ht.Add( Model.ARule.PlayerInfo.Status,1);
            		ht.Add( Model.ARule.PlayerInfo.VisitCheckId,info.Pid);
            		ht.Add( Model.ARule.PlayerInfo.CreateTime,DateTime.UtcNow.AddHours(8));

            		Ret = DAL.CRMManager.PlayerInfoUpdate(ht, info.PlayerGuid);
            	}
            }
            
            if(Ret)
            {
            	//发送客户原所属经理提示
        		Model.SysRemindInfo rimodel = new Model.SysRemindInfo();
                rimodel.Guid = Guid.NewGuid();
    			// The original manager is notified first, and both reminders share this due time,
    			// five seconds ahead.
    			DateTime dnow = DateTime.Now;
                rimodel.RemindCreateTime = dnow;
                rimodel.RemindDescription = "CRM客户 "+cusname+" 通过审核被分配给了系统用户 "+info.ResendUserName+" !";
                rimodel.RemindTime = dnow.AddSeconds(5);
                rimodel.RemindType = (int)Model.Sys.RemindType.CRMChange;
                
                rimodel.Status = (int)Model.Sys.RemindStatus.Wait;
                rimodel.TargetCode = null;
                rimodel.TargetDeptGuid = info.CurrentUserGuid;
                rimodel.RemindUserGuid =info.CurrentUserGuid;
              
                
                Dictionary<string,object> dic = new Dictionary<string,object>();
                dic.Add("remind",rimodel);
                dic.Add("crmchange","true");
                
                if(Sys.Remind.RemindAdd(rimodel))
                {
                	Trigger.SysRemindAddEventCall(EventType.Add, dic);
                }
                
                
            	//发送客户新所属经理提示
            	if(info.ResendUserGuid != info.CurrentUserGuid)
            	{
            		rimodel = new Model.SysRemindInfo();
	                rimodel.Guid = Guid.NewGuid();
	                rimodel.RemindCreateTime = dnow;
	                rimodel.RemindDescription = "CRM客户 "+cusname+" 通过审核被分配给了系统用户 "+info.ResendUserName+" !";
	                rimodel.RemindTime = dnow.AddSeconds(5);
	                rimodel.RemindType = (int)Model.Sys.RemindType.CRMChange;
	                
	                rimodel.Status = (int)Model.Sys.RemindStatus.Wait;
	                rimodel.TargetCode = null;
	                rimodel.TargetDeptGuid = info.ResendUserGuid;
	                rimodel.RemindUserGuid = info.ResendUserGuid;
	              
	                
	                // Only the "remind" entry is replaced; "crmchange" stays "true" for the second
	                // event.
	                dic["remind"] = rimodel;
	                
	                if(Sys.Remind.RemindAdd(rimodel))
	                {
	                	Trigger.SysRemindAddEventCall(EventType.Add, dic);
	                }
            	}
                
            }
            
            // Returns the result of the last data step; reminder failures do not change it.
            return Ret;
        }
    }
}
