/*
 * Business rules for player log records, passed through to the CRM data layer. Add fills in the
 * creation time and operator name before inserting. Update and Delete both go through the same
 * partial-update call keyed by the log Guid: Update sends only the fields that hold non-default
 * values, and Delete sends just a zero Status, so the row is kept. LogGet chooses between two list
 * queries depending on the time range and maps each returned row to a model object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Model;
using Arguments.CRM;

namespace BLL.CRM
{
    /// <summary>
    /// 玩家日志
    /// </summary>
    public class PlayerLog
    {
        /// <summary>
        /// 新增玩家日志
        /// </summary>
        /// <param name="log"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        public static bool Add(Model.PlayerLog log, string username)
        {
            // A log without a Guid is rejected before any database call, so the caller must assign
            // the Guid. Any CreateTime the caller set is replaced below with UTC plus eight hours,
            // whatever the server's time zone.
            if (log == null || log.Guid == Guid.Empty) { return false; }
            //为了不让APP调用服务器时间不准
            log.CreateTime = DateTime.UtcNow.AddHours(8);
            // A null operator name is stored as an empty string, not as null.
            log.ManageName = username!=null?username:string.Empty;
            return DAL.CRMManager.PlayerLogAdd(log);
        }

        /// <summary>
        /// 修改玩家日志
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        public static bool Update(Model.PlayerLog log)
        {
            if (log == null || log.Guid == Guid.Empty) { return false; }
            // Maps column names to new values; only columns present in this table are changed by
            // the update.
            Hashtable ht = new Hashtable();
            // Fields still at their default value (0, Guid.Empty, empty string) are left out, so
            // Update cannot set a field to one of those values.
            if (log.LogType != 0) ht.Add(Model.ARule.PlayerLog.LogType, log.LogType);
            if (log.GuidPlayer != Guid.Empty) ht.Add(Model.ARule.PlayerLog.GuidPlayer, log.GuidPlayer);
            if (log.LogContent != string.Empty) ht.Add(Model.ARule.PlayerLog.LogContent, log.LogContent);
            if (log.Status != 0) ht.Add(Model.ARule.PlayerLog.Status, log.Status);
            return DAL.CRMManager.PlayerLogUpdate(ht, log.Guid);
        }

        /// <summary>
        /// 删除玩家日志
        /// </summary>
        /// <param name="logguid"></param>
        /// <returns></returns>
        public static bool Delete(Guid logguid)
        {
            if (logguid == Guid.Empty) { return false; }
            Hashtable ht = new Hashtable();
            // Setting Status to 0 marks the log as deleted while keeping the row. Update skips
            // Status 0, so only this method writes it.
            ht.Add(Model.ARule.PlayerLog.Status, 0);
            return DAL.CRMManager.PlayerLogUpdate(ht, logguid);
        }

        public static IList<Model.PlayerLog> LogGet(PlayerLogQuery query)
        {
            DataSet logds = new DataSet();
            // If either bound is DateTime.MinValue, the time range is dropped and the overload
            // without time filters is used.
            if (query.StartTime == DateTime.MinValue || query.EndTime == DateTime.MinValue)
                logds = DAL.CRMManager.PlayerLogListGet(query.PlayerGuid, query.PlayerType);
            else
                logds = DAL.CRMManager.PlayerLogListGet(query.PlayerGuid, query.PlayerType,query.StartTime,query.EndTime);
            // Returns null, not an empty list, when nothing matches, so callers must check for
            // null.
            if (logds == null || logds.Tables == null || logds.Tables[0].Rows.Count <= 0) return null;
            DataTable dt = logds.Tables[0];
            IList<Model.PlayerLog> logs = new List<Model.PlayerLog>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.PlayerLog log = new Model.PlayerLog();
                // The direct casts require the columns to come back as int, DateTime and Guid; a
                // database NULL becomes 0, MinValue, Empty or an empty string.
                log.LogType = dt.Rows[i]["LogType"] != DBNull.Value ? (int)dt.Rows[i]["LogType"] : 0;
                log.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                log.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                log.GuidPlayer = dt.Rows[i]["GuidPlayer"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidPlayer"] : Guid.Empty;
                log.LogContent = dt.Rows[i]["LogContent"] != DBNull.Value ? dt.Rows[i]["LogContent"].ToString() : string.Empty;
                log.ManageName = dt.Rows[i]["ManageName"] != DBNull.Value ? dt.Rows[i]["ManageName"].ToString() : string.Empty;
                log.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                logs.Add(log);
            }
            return logs;
        }
    }
}
