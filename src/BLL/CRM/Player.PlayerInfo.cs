/*
 * Turns CRM query results into model objects for player screens. GetWaitConvertInfoList maps
 * visit-check rows, while GetCRMPlayerInfo and GetLogList look up one player through the
 * GoldDetailCRMVisit data set, and GetLogList then fetches that player's contact log through
 * Log.LogListGet. CRMPlayerInfoStat turns per-game order totals into a list closed by a summary
 * row, and GetCrmSqleOrderAnalysis and GetNewCrmPlayerInfo hand their arguments straight to
 * CRMManager. The row mappers replace DBNull with default values, and the list readers return null
 * rather than an empty list when nothing is found.
 */
using System;
using System.Collections.Generic;
using IBusiness.CRM;
using static BLL.DAL;
using Model;
using static Model.ARule;
using PlayerInfo = Model.PlayerInfo;
using PlayerQueryArgs = Model.ARule.PlayerQueryArgs;
using Arguments.CRM;
using Common;
using System.Data;
using System.Collections;
using Entity;
using SQLServerImp;
using Arguments;

namespace BLL.CRM
{
    public partial class Player : IBusiness.RemotingObject, IPlayer
    {
        /// <summary>
        /// 获取审回问题列表
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static IList<CRMPlayerAndCheckInfo> GetWaitConvertInfoList(VisitCheckHandleArgs args)
        {
            // A null argument returns null before any query runs.
            if (args == null)
                return null;

            Hashtable hashtable = new Hashtable();
            hashtable.Add(Model.ARule.VisitCheckInfo.Status,args.Status);
            hashtable.Add(Model.ARule.VisitCheckInfo.StartTime,args.StartTime);
            hashtable.Add(Model.ARule.VisitCheckInfo.EndTime, args.EndTime);
            // The Type filter is fixed at 1, so only visit checks of that type are fetched,
            // whatever the caller passes.
            hashtable.Add(Model.ARule.VisitCheckInfo.Type, 1);
            // SearchPlayerConvertList yields a DataTable directly, unlike the DataSet read by the
            // other methods here.
            DataTable dataTable = CRMManager.SearchPlayerConvertList(hashtable);


            // A null table, null Rows or zero rows all give null instead of an empty list.
            if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count<=0)
                return null;

            IList<CRMPlayerAndCheckInfo> list=new List<CRMPlayerAndCheckInfo>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                CRMPlayerAndCheckInfo info = new CRMPlayerAndCheckInfo();

                // Each column is tested for DBNull before it is cast: a missing string becomes
                // empty, a missing number 0, a missing Guid Guid.Empty, and a missing date
                // 1900-01-01, which differs from the DateTime.MinValue used by the other readers;
                // members such as CreateTime, ManagerName, PlayerGuid and Status are written
                // through a cast to Model.VisitCheckInfo.
                info.CharacterName              = dataTable.Rows[i]["CharacterName"]!=DBNull.Value?dataTable.Rows[i]["CharacterName"].ToString():string.Empty;
                info.ContactCount               = dataTable.Rows[i]["ContactCount"] != DBNull.Value ? (int)dataTable.Rows[i]["ContactCount"] : 0;
                ((Model.VisitCheckInfo)info).CreateTime = dataTable.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dataTable.Rows[i]["CreateTime"] : DateTime.Parse("1900-01-01");
                info.Email                      = dataTable.Rows[i]["Email"] != DBNull.Value ? dataTable.Rows[i]["Email"].ToString() : string.Empty;
                info.FounderName                = dataTable.Rows[i]["FounderName"] != DBNull.Value ? dataTable.Rows[i]["FounderName"].ToString() : string.Empty;
                info.FullName                   = dataTable.Rows[i]["FullName"] != DBNull.Value ? dataTable.Rows[i]["FullName"].ToString() : string.Empty;
                info.GameServerCode             = dataTable.Rows[i]["GameServerCode"] != DBNull.Value ? dataTable.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.LastTime                   = dataTable.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)dataTable.Rows[i]["LastTime"] : DateTime.Parse("1900-01-01");
                ((Model.VisitCheckInfo)info).ManagerName = dataTable.Rows[i]["ManagerName"] != DBNull.Value ? dataTable.Rows[i]["ManagerName"].ToString() : string.Empty;
                info.OnlineInfo                 = dataTable.Rows[i]["OnlineInfo"] != DBNull.Value ? dataTable.Rows[i]["OnlineInfo"].ToString() : string.Empty;
                ((Model.VisitCheckInfo)info).OperatorName = dataTable.Rows[i]["OperatorName"] != DBNull.Value ? dataTable.Rows[i]["OperatorName"].ToString() : string.Empty;
                ((Model.VisitCheckInfo)info).PassedTime = dataTable.Rows[i]["PassedTime"] != DBNull.Value ? (DateTime)dataTable.Rows[i]["PassedTime"] : DateTime.Parse("1900-01-01");
                info.PaypalEmail                = dataTable.Rows[i]["PaypalEmail"] != DBNull.Value ? dataTable.Rows[i]["PaypalEmail"].ToString() : string.Empty;
                // The next line converts the Picture column's bytes with Common.Convert.ReadImage,
                // and a DBNull picture leaves the member null.
                info.Phone                      = dataTable.Rows[i]["Phone"] != DBNull.Value ? dataTable.Rows[i]["Phone"].ToString() : string.Empty;
                ((Model.VisitCheckInfo)info).Picture = dataTable.Rows[i]["Picture"] != DBNull.Value ? global::Common.Convert.ReadImage((byte[])dataTable.Rows[i]["Picture"]) : null;
                ((Model.VisitCheckInfo)info).Pid = dataTable.Rows[i]["Pid"] != DBNull.Value ? (int)dataTable.Rows[i]["Pid"] : 0;

                // This is the player's own creation time, kept apart from the check record's
                // CreateTime set above.
                info.PlayerCreatetime           = dataTable.Rows[i]["PlayerCreatetime"] != DBNull.Value ? (DateTime)dataTable.Rows[i]["PlayerCreatetime"] : DateTime.Parse("1900-01-01");
                ((Model.VisitCheckInfo)info).PlayerGuid = dataTable.Rows[i]["PlayerGuid"] != DBNull.Value ? (Guid)dataTable.Rows[i]["PlayerGuid"] : Guid.Empty;
                info.PlayerLevel                = dataTable.Rows[i]["PlayerLevel"] != DBNull.Value ? dataTable.Rows[i]["PlayerLevel"].ToString() : string.Empty;
                info.PlayerManageGuid           = dataTable.Rows[i]["PlayerManageGuid"] != DBNull.Value ? (Guid)dataTable.Rows[i]["PlayerManageGuid"] : Guid.Empty;
                info.PlayerManageName           = dataTable.Rows[i]["PlayerManageName"] != DBNull.Value ? dataTable.Rows[i]["PlayerManageName"].ToString() : string.Empty;
                info.PlayerStatus               = dataTable.Rows[i]["PlayerStatus"] != DBNull.Value ? (int)dataTable.Rows[i]["PlayerStatus"] : 0;
                info.PlayerType                 = dataTable.Rows[i]["PlayerType"] != DBNull.Value ? (int)dataTable.Rows[i]["PlayerType"] : 0;

                ((Model.VisitCheckInfo)info).ResendUserGuid = dataTable.Rows[i]["ResendUserGuid"] != DBNull.Value ? (Guid)dataTable.Rows[i]["ResendUserGuid"] : Guid.Empty;
                ((Model.VisitCheckInfo)info).ResendUserName = dataTable.Rows[i]["ResendUserName"] != DBNull.Value ? dataTable.Rows[i]["ResendUserName"].ToString() : string.Empty;
                ((Model.VisitCheckInfo)info).Status = dataTable.Rows[i]["Status"] != DBNull.Value ? (int)dataTable.Rows[i]["Status"] : 0;
                ((Model.VisitCheckInfo)info).Summary = dataTable.Rows[i]["Summary"] != DBNull.Value ? dataTable.Rows[i]["Summary"].ToString() : string.Empty;
                ((Model.VisitCheckInfo)info).Type = dataTable.Rows[i]["Type"] != DBNull.Value ? (int)dataTable.Rows[i]["Type"] : 0;
                info.WebSiteMark                = dataTable.Rows[i]["WebSiteMark"] != DBNull.Value ? dataTable.Rows[i]["WebSiteMark"].ToString() : string.Empty;

                list.Add(info);
            }

            return list;
        }

        /// <summary>
        /// 获取CRM查询玩家
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static PlayerInfo GetCRMPlayerInfo(Dictionary<string, string> dic)
        {
            // Keys PaypalEmail and Email count only when present and non-empty; a null dic throws
            // on the first ContainsKey call.
            Dictionary<PlayerQueryArgs, object> query = new Dictionary<PlayerQueryArgs, object>();
            if (dic.ContainsKey("PaypalEmail") && !string.IsNullOrEmpty(dic["PaypalEmail"]))
            {
                query.Add(PlayerQueryArgs.PaypalEmail, dic["PaypalEmail"]);
            }
            if (dic.ContainsKey("Email") && !string.IsNullOrEmpty(dic["Email"]))
            {
                query.Add(PlayerQueryArgs.Email, dic["Email"]);
            }
            // The whole input dictionary goes to GoldDetailCRMVisit, with its keys and values
            // passed on as given.
            DataSet ds = SQLServerImp.CRMManage.Value.GoldDetailCRMVisit(dic);
            // A null data set, or one without tables, returns null; a table with no rows passes
            // here and is caught by the later count check.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
            {
                return null;
            }

            DataTable dtCrmPlayerInfo = ds.Tables[0];

            IList<PlayerInfo> list = new List<PlayerInfo>();

            // Each row becomes a PlayerInfo; for an empty table the loop runs zero times and the
            // list stays empty.
            for (int i = 0; i < dtCrmPlayerInfo.Rows.Count; i++)
            {
                PlayerInfo info = new PlayerInfo();

                // Concatenating with an empty string turns a DBNull value into an empty string, so
                // the text columns need no explicit DBNull test.
                info.CharacterName = dtCrmPlayerInfo.Rows[i]["CharacterName"] + "";
                info.ContactCount = dtCrmPlayerInfo.Rows[i]["ContactCount"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["ContactCount"] : 0;
                info.Createtime = dtCrmPlayerInfo.Rows[i]["Createtime"] != DBNull.Value ? (DateTime)dtCrmPlayerInfo.Rows[i]["Createtime"] : DateTime.MinValue;
                info.Email = dtCrmPlayerInfo.Rows[i]["Email"] + "";
                info.FullName = dtCrmPlayerInfo.Rows[i]["FullName"] + "";
                info.GameServerCode = dtCrmPlayerInfo.Rows[i]["GameServerCode"] + "";
                info.Guid = dtCrmPlayerInfo.Rows[i]["Guid"] != DBNull.Value ? (Guid)dtCrmPlayerInfo.Rows[i]["Guid"] : Guid.Empty;
                info.LastTime = dtCrmPlayerInfo.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)dtCrmPlayerInfo.Rows[i]["LastTime"] : DateTime.MinValue;
                info.ManageGuid = dtCrmPlayerInfo.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dtCrmPlayerInfo.Rows[i]["ManageGuid"] : Guid.Empty;
                info.ManageName = dtCrmPlayerInfo.Rows[i]["ManageName"] + "";
                info.Phone = dtCrmPlayerInfo.Rows[i]["Phone"] + "";
                info.PlayerLevel = dtCrmPlayerInfo.Rows[i]["PlayerLevel"] + "";
                info.PlayerType = dtCrmPlayerInfo.Rows[i]["PlayerType"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["PlayerType"] : 0;
                info.WebSiteMark = dtCrmPlayerInfo.Rows[i]["WebSiteMark"] + "";
                info.PaypalEmail = dtCrmPlayerInfo.Rows[i]["PaypalEmail"] + "";
                info.FounderName = dtCrmPlayerInfo.Rows[i]["FounderName"] + "";
                // A missing Status becomes -1, not 0, so a row with no status can be told apart
                // from status 0.
                info.Status = dtCrmPlayerInfo.Rows[i]["Status"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["Status"] : -1;
                info.VisitCheckId = dtCrmPlayerInfo.Rows[i]["VisitCheckId"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["VisitCheckId"] : 0;
                info.OnlineInfo = dtCrmPlayerInfo.Rows[i]["OnlineInfo"] + "";
                info.TaskDay = dtCrmPlayerInfo.Rows[i]["TaskDay"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["TaskDay"] : 0;
                info.CharLevel = dtCrmPlayerInfo.Rows[i]["CharLevel"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["CharLevel"] : 0;
                info.ItemDemand = dtCrmPlayerInfo.Rows[i]["ItemDemand"] != DBNull.Value ? dtCrmPlayerInfo.Rows[i]["ItemDemand"].ToString() : string.Empty;
                info.LastCoupon = dtCrmPlayerInfo.Rows[i]["LastCoupon"] != DBNull.Value ? dtCrmPlayerInfo.Rows[i]["LastCoupon"].ToString() : string.Empty;
                info.OtherDemand = dtCrmPlayerInfo.Rows[i]["OtherDemand"] != DBNull.Value ? dtCrmPlayerInfo.Rows[i]["OtherDemand"].ToString() : string.Empty;
                info.Remark = dtCrmPlayerInfo.Rows[i]["Remark"] != DBNull.Value ? dtCrmPlayerInfo.Rows[i]["Remark"].ToString() : string.Empty;
                info.LastBuyTime = dtCrmPlayerInfo.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime)dtCrmPlayerInfo.Rows[i]["LastBuyTime"] : DateTime.MinValue;

                list.Add(info);
            }

            // Every row is mapped but only the first is returned; e.g. two rows matching one email
            // give the player from the first row, and zero rows give null.
            if (list.Count <= 0)
                return null;

            return list[0];
        }

        /// <summary>
        /// CRM获取玩家联系记录列表
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static Dictionary<string, object> GetLogList(Dictionary<string, string> dic)
        {
            // Builds the same filters as GetCRMPlayerInfo plus OrderGuid; a non-empty OrderGuid
            // that is not a valid Guid string makes the Guid constructor throw FormatException.
            Dictionary<PlayerQueryArgs, object> query = new Dictionary<PlayerQueryArgs, object>();
            if (dic.ContainsKey("PaypalEmail") && !string.IsNullOrEmpty(dic["PaypalEmail"]))
            {
                query.Add(PlayerQueryArgs.PaypalEmail, dic["PaypalEmail"]);
            }
            if (dic.ContainsKey("Email") && !string.IsNullOrEmpty(dic["Email"]))
            {
                query.Add(PlayerQueryArgs.Email, dic["Email"]);
            }

            if (dic.ContainsKey("OrderGuid") && !string.IsNullOrEmpty(dic["OrderGuid"]))
                query.Add(PlayerQueryArgs.OrderGuid, new Guid(dic["OrderGuid"]));
            // The player lookup and row mapping repeat GetCRMPlayerInfo, so a change to these
            // columns has to be made in both methods.
            DataSet ds = SQLServerImp.CRMManage.Value.GoldDetailCRMVisit(dic);
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
            {
                return null;
            }

            // Only the first table of the set is read.
            DataTable dtCrmPlayerInfo = ds.Tables[0];

            IList<PlayerInfo> list = new List<PlayerInfo>();

            for (int i = 0; i < dtCrmPlayerInfo.Rows.Count; i++)
            {
                PlayerInfo info = new PlayerInfo();

                info.CharacterName = dtCrmPlayerInfo.Rows[i]["CharacterName"] + "";
                info.ContactCount = dtCrmPlayerInfo.Rows[i]["ContactCount"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["ContactCount"] : 0;
                info.Createtime = dtCrmPlayerInfo.Rows[i]["Createtime"] != DBNull.Value ? (DateTime)dtCrmPlayerInfo.Rows[i]["Createtime"] : DateTime.MinValue;
                info.Email = dtCrmPlayerInfo.Rows[i]["Email"] + "";
                info.FullName = dtCrmPlayerInfo.Rows[i]["FullName"] + "";
                info.GameServerCode = dtCrmPlayerInfo.Rows[i]["GameServerCode"] + "";
                info.Guid = dtCrmPlayerInfo.Rows[i]["Guid"] != DBNull.Value ? (Guid)dtCrmPlayerInfo.Rows[i]["Guid"] : Guid.Empty;
                info.LastTime = dtCrmPlayerInfo.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)dtCrmPlayerInfo.Rows[i]["LastTime"] : DateTime.MinValue;
                info.ManageGuid = dtCrmPlayerInfo.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dtCrmPlayerInfo.Rows[i]["ManageGuid"] : Guid.Empty;
                info.ManageName = dtCrmPlayerInfo.Rows[i]["ManageName"] + "";
                info.Phone = dtCrmPlayerInfo.Rows[i]["Phone"] + "";
                info.PlayerLevel = dtCrmPlayerInfo.Rows[i]["PlayerLevel"] + "";
                info.PlayerType = dtCrmPlayerInfo.Rows[i]["PlayerType"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["PlayerType"] : 0;
                info.WebSiteMark = dtCrmPlayerInfo.Rows[i]["WebSiteMark"] + "";
                info.PaypalEmail = dtCrmPlayerInfo.Rows[i]["PaypalEmail"] + "";
                info.FounderName = dtCrmPlayerInfo.Rows[i]["FounderName"] + "";
                info.Status = dtCrmPlayerInfo.Rows[i]["Status"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["Status"] : -1;
                info.VisitCheckId = dtCrmPlayerInfo.Rows[i]["VisitCheckId"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["VisitCheckId"] : 0;
                info.OnlineInfo = dtCrmPlayerInfo.Rows[i]["OnlineInfo"] + "";
                info.TaskDay = dtCrmPlayerInfo.Rows[i]["TaskDay"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["TaskDay"] : 0;
                info.CharLevel = dtCrmPlayerInfo.Rows[i]["CharLevel"] != DBNull.Value ? (int)dtCrmPlayerInfo.Rows[i]["CharLevel"] : 0;
                info.ItemDemand = dtCrmPlayerInfo.Rows[i]["ItemDemand"] != DBNull.Value ? dtCrmPlayerInfo.Rows[i]["ItemDemand"].ToString() : string.Empty;
                info.LastCoupon = dtCrmPlayerInfo.Rows[i]["LastCoupon"] != DBNull.Value ? dtCrmPlayerInfo.Rows[i]["LastCoupon"].ToString() : string.Empty;
                info.OtherDemand = dtCrmPlayerInfo.Rows[i]["OtherDemand"] != DBNull.Value ? dtCrmPlayerInfo.Rows[i]["OtherDemand"].ToString() : string.Empty;
                info.Remark = dtCrmPlayerInfo.Rows[i]["Remark"] != DBNull.Value ? dtCrmPlayerInfo.Rows[i]["Remark"].ToString() : string.Empty;
                info.LastBuyTime = dtCrmPlayerInfo.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime)dtCrmPlayerInfo.Rows[i]["LastBuyTime"] : DateTime.MinValue;

                list.Add(info);
            }

            // With no player row the method returns null and no log query runs.
            if (list.Count <= 0)
                return null;

            // The contact log is read for the first player's Guid with CRMStatus.CRM, and
            // Log.LogListGet adds the status filter only when that value is non-zero.
            LogQuery Logquery = new LogQuery(list[0].Guid, CRMStatus.CRM);
            IList<Model.ContactLog> logList = Log.LogListGet(Logquery);
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // The result holds two keys: contact, the log list, which is null when the player has
            // no matching logs, and player, the first mapped PlayerInfo.
            dict.Add("contact", logList);
            dict.Add("player", list[0]);
            return dict;
        }

        /// <summary>
        /// Returns null when the statistics set has no tables or its first table has no rows;
        /// otherwise it returns one CRMOrderStat per row followed by a summary row.
        /// </summary>
        public static IList<CRMOrderStat> CRMPlayerInfoStat(Dictionary<string, object> args)
        {
            //查询总量
            DataSet dsStat = DAL.CRMManager.CRMPlayerInfoStat(args);
            if (dsStat == null || dsStat.Tables.Count <= 0)
            {
                return null;
            }

            DataTable dtStat = dsStat.Tables[0];

            if (dtStat.Rows.Count <= 0)
            {
                return null;
            }
            // Rows keep the order the data set returns them in, and the summary is appended after
            // all of them.
            IList<CRMOrderStat> listStat = new List<CRMOrderStat>();
            CRMOrderStat crmorder;
            foreach (DataRow dr in dtStat.Rows)
            {
                crmorder = new CRMOrderStat();
                // gscode is tested against null rather than DBNull, so a DBNull game code still
                // reaches ToString, which yields an empty string.
                crmorder.Gamename = dr["gscode"] == null ? "" : dr["gscode"].ToString();
                // A DBNull column is read as zero.
                crmorder.Ordercount = decimal.Parse(dr["ordercount"] == DBNull.Value ? "0" : dr["ordercount"].ToString());
                // The total value and total price are parsed from their text form into decimal in
                // the same way as the count; e.g. a totalvalue of 12 becomes 12m.
                crmorder.Orderamount = decimal.Parse(dr["totalvalue"] == DBNull.Value ? "0" : dr["totalvalue"].ToString());
                crmorder.Orderprice = decimal.Parse(dr["totalprice"] == DBNull.Value ? "0" : dr["totalprice"].ToString());
                listStat.Add(crmorder);
            }

            // The summary row is built after the loop, so it is not counted in its own totals;
            // e.g. rows with order counts 3 and 5 add 8 to the summary's count, and the summary is
            // appended last.
            CRMOrderStat sumNull = new CRMOrderStat();
            sumNull.Gamename = "汇总合计";
            foreach (var d in listStat)
            {
                crmorder = d;
                sumNull.Ordercount += crmorder.Ordercount;
                sumNull.Orderamount += crmorder.Orderamount;
                sumNull.Orderprice += crmorder.Orderprice;
            }
            listStat.Add(sumNull);
            return listStat;
        }

        /// <summary>
        /// 已完成到款订单统计总量
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static IList<Entity.CRMSaleOrderAnalysisEntity> GetCrmSqleOrderAnalysis(Arguments.CRMSaleOrderArgs args)
        {
            // A null argument returns null; otherwise the list comes straight from CRMManager with
            // no further mapping.
            if (args == null)
                return null;

            return  DAL.CRMManager.GetCrmSqleOrderAnalysis(args);
        }

        /// <summary>
        /// 新开户统计
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IList<PlayerInfo> GetNewCrmPlayerInfo(CRMPlayerInsertQuery query)
        {
            // Passes the query through unchanged, including a null one, and returns whatever
            // CRMManager gives.
            return DAL.CRMManager.GetNewCrmPlayerInfo(query);
        }


    }
}
