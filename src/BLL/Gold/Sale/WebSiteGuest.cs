/*
 * Business layer for daily website visitor records: each public method checks its input, then
 * hands the work to WebSiteGuestManage. Adding and updating a record also write a WebSiteGuestLog
 * entry tied to the record's Guid, but only after the store call reports success, so a failed
 * write leaves no log entry. An update reads the stored record first and compares it with the new
 * one to build the log text. Deletion, single reads, log lookup, the order analysis and batch add
 * only pass the call on, apart from guards against empty input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using static BLL.DAL;
using Arguments;
using Entity;

namespace BLL.Gold.Sale
{
    public class WebSiteGuest
    {
        /// <summary>
        /// 添加网站访客数据，
        /// </summary>
        /// <param name="info"></param>
        /// <param name="operateuser">操作者</param>
        /// <returns></returns>
        public static bool WebSiteGuestAdd(Model.WebSiteGuestInfo info, SysUser operateuser)
        {
            // A record without a Guid is refused before any store call, since the Guid is also
            // what the log entry points back to.
            if (info == null || info.Guid == Guid.Empty) return false;

            bool flag = WebSiteGuestManage.AddWebSiteGuest(info);
            // The log entry is written only when the insert succeeded; the result of the log call
            // is not checked, so the method returns true after it either way.
            if(flag)
            {
                WebSiteGuestLog log = new WebSiteGuestLog();
                log.Guid = Guid.NewGuid();
                log.CreateTime = DateTime.Now;
                log.GuestGuid = info.Guid;
                log.LogContent = "添加网站访客信息";
                // With no operator the log entry is still written, just without a user code and
                // name.
                if (operateuser != null)
                {
                    log.OperatorUserCode = operateuser.UserCode;
                    log.OperatorUserName = operateuser.Username;
                }
                WebSiteGuestManage.AddWebSiteGuestLog(log);
                return true;
            }
            return flag;
        }

        /// <summary>
        /// 修改网站访客记录
        /// </summary>
        /// <param name="info"></param>
        /// <param name="operateuser">操作者</param>
        /// <returns></returns>
        public static bool WebSiteGuestUpdate(Model.WebSiteGuestInfo info, SysUser operateuser)
        {
            if (info == null || info.Guid == Guid.Empty) return false;
            // The stored copy is the baseline for the change log; a Guid with no stored record
            // makes the update fail without writing anything.
            WebSiteGuestInfo oldinfo = WebSiteGuestManage.WebSiteGuestGet(info.Guid);
            if (oldinfo == null) return false;

            #region 记录日志
            string logstr = string.Empty;
            // The count fields, date and site mark are compared to build the log text.
            if (oldinfo.VisitorsCount != info.VisitorsCount)
            {
                // Each changed field appends one old-to-new fragment ending in a semicolon, in the
                // order count, IP count, date, site mark; two changed fields give two fragments.
                // CreateTime is not compared, so a change to it alone counts as no change.
                logstr += "网站访客数量由" + oldinfo.VisitorsCount + "改为" + info.VisitorsCount + ";";
            }
            if (oldinfo.VisitorsIPCount != info.VisitorsIPCount)
            {
                logstr += "网站访客IP数量由" + oldinfo.VisitorsIPCount + "改为" + info.VisitorsIPCount + ";";
            }
            if (oldinfo.Date != info.Date)
            {
                logstr += "日期由" + oldinfo.Date + "改为" + info.Date + ";";
            }
            if (oldinfo.WebSiteMark != info.WebSiteMark)
            {
                logstr += "网站标识由" + oldinfo.WebSiteMark + "改为" + info.WebSiteMark + ";";
            }
            // If none of these fields changed, the method returns false and nothing is written.
            if (logstr == string.Empty) return false;
            #endregion

            bool flag = WebSiteGuestManage.UpdateWebSiteGuest(info);
            
            if(flag)
            {
                WebSiteGuestLog log = new WebSiteGuestLog();
                log.Guid = Guid.NewGuid();
                log.CreateTime = DateTime.Now;
                log.GuestGuid = info.Guid;
                // The fragments gathered above become the log body after a fixed prefix.
                log.LogContent = "修改信息：" + logstr;
                if (operateuser != null)
                {
                    log.OperatorUserCode = operateuser.UserCode;
                    log.OperatorUserName = operateuser.Username;
                }
                WebSiteGuestManage.AddWebSiteGuestLog(log);
                return true;
            }
            return flag;
        }
        /// <summary>
        /// 删除网站访客数据
        /// </summary>
        /// <param name="guestguid"></param>
        /// <returns></returns>
        public static bool WebSiteGuestDelete(Guid guestguid)
        {
            // Deletion writes no log entry, unlike add and update.
            return WebSiteGuestManage.DeleteWebSiteGuest(guestguid);
        }
        /// <summary>
        /// 获取访客信息
        /// </summary>
        /// <param name="gutstguid"></param>
        /// <returns></returns>
        public static WebSiteGuestInfo WebSiteGuestGet(Guid gutstguid)
        {
            return WebSiteGuestManage.WebSiteGuestGet(gutstguid);
        }

        public static IList<WebSiteGuestInfo> WebSiteGuestSearch(Dictionary<WebSiteGuestInfo.Value, object> dic)
        {
            // Both an empty filter and an empty result give null rather than an empty list, so
            // callers must check for null.
            if (dic == null || dic.Count == 0) return null;
            DataTable dt = WebSiteGuestManage.WebSiteGuestSearch(dic);
            if (dt == null || dt.Rows.Count == 0) return null;
            IList<WebSiteGuestInfo> list = new List<WebSiteGuestInfo>();
            for(int i = 0; i < dt.Rows.Count; i++)
            {
                WebSiteGuestInfo info = new WebSiteGuestInfo();
                // Each column maps DBNull to a default: Guid.Empty, DateTime.MinValue, 0 or an
                // empty string.
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Date = dt.Rows[i]["Date"] != DBNull.Value ? (DateTime)dt.Rows[i]["Date"] : DateTime.MinValue;
                info.VisitorsCount = dt.Rows[i]["VisitorsCount"] != DBNull.Value ? (int)dt.Rows[i]["VisitorsCount"] : 0;
                info.VisitorsIPCount = dt.Rows[i]["VisitorsIPCount"] != DBNull.Value ? (int)dt.Rows[i]["VisitorsIPCount"] : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 搜索网站访客日志
        /// </summary>
        /// <param name="guestguid"></param>
        /// <returns></returns>
        public static IList<WebSiteGuestLog> SearchWebSiteGuestSearch(Guid guestguid)
        {
            return WebSiteGuestManage.SearchWebSiteGuestLog(guestguid);
        }

        /// <summary>
        /// The query is passed through unchanged, and the table comes back exactly as the store
        /// layer builds it.
        /// </summary>
        public static DataTable GoldOrderAnalysis(WebSiteGuestQuery query)
        {
            return WebSiteGuestManage.GoldOrderAnalysis(query);
        }

        /// <summary>
        /// 批量添加网站访客数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<Guid> WebSiteGuestListAdd(List<WebSiteGuestInfo> list)
        {
            // A null or empty batch returns null without reaching the store; otherwise the list of
            // Guids from the store is returned as is.
            if (list == null || list.Count == 0) return null;
            return WebSiteGuestManage.WebSiteGuestListAdd(list);
        }
    }
}
