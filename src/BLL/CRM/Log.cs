/*
 * Manages contact log records of CRM players through the data-access CRMManager: Add stamps and
 * stores a new record, Update and Delete send column-to-value Hashtables for an existing record,
 * and LogGet and LogListGet read records back. After a successful insert the static
 * AddLogCompleted event fires with the player's Guid, and the static constructor wires
 * Player.ContactCountAdd to it before any Add can run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Arguments.CRM;
using static BLL.DAL;
using Entity;
using IBusiness.CRM;
using Model;

namespace BLL.CRM
{
    public class Log
    {
        public delegate void OperationCompletedEventHandler(Guid playerguid);
        public static event OperationCompletedEventHandler AddLogCompleted;

        /// <summary>
        /// Runs once before the first use of Log, so the Player handler is attached before the
        /// first Add can raise the event.
        /// </summary>
        static Log()
        {
            AddLogCompleted += Player.ContactCountAdd;
        }


        /// <summary>
        /// Returns false without writing when the log is null, has an empty Guid, or names a player
        /// that CRMManager.PlayerInfoGet cannot find, so the caller must set the record's Guid
        /// before calling.
        /// </summary>
        public static bool Add(Model.ContactLog log, SysUser user)
        {
            if (log == null || log.Guid == Guid.Empty)
            {
                return false;
            }

            PlayerInfo player = CRMManager.PlayerInfoGet(log.GuidPlayer);

            if (player == null)
            {
                return false;
            }

            // The creation time is UTC shifted forward by eight hours, e.g. 02:00 UTC is stored as
            // 10:00.
            log.CreateTime = DateTime.UtcNow.AddHours(8);
            // A null user stores an empty manager name.
            log.ManageName = user == null ? string.Empty : ((Model.UserSystemInfo)user).Username;
            bool result = CRMManager.ContactLogAdd(log);

            // The event gets the Guid of the player that was looked up, and it fires before the
            // attached PlayerInfo is saved.
            if (result && AddLogCompleted != null)
                AddLogCompleted.Invoke(player.Guid);

            if (!result)
            {
                return false;
            }

            //更新CRM游戏帐号
            if (log.PlayerInfo != null && log.PlayerInfo.Guid != Guid.Empty)
                Player.PlayerUpdate(log.PlayerInfo);

            return result;
        }

        /// <summary>
        /// Builds a partial update in which only a non-empty string, a non-empty Guid or a non-zero
        /// Status is sent, so a Status of 0 is never written here; Delete is the path that sets it.
        /// </summary>
        public static bool Update(Model.ContactLog log)
        {
            if (log == null || log.Guid == Guid.Empty)
            {
                return false;
            }
            Hashtable hashtable = new Hashtable();
            if (log.ContactType != string.Empty)
                hashtable.Add(Model.ARule.ContactLog.ContactType, log.ContactType);
            if (log.GuidPlayer != Guid.Empty)
                hashtable.Add(Model.ARule.ContactLog.GuidPlayer, log.GuidPlayer);
            if (log.LogContent != string.Empty)
                hashtable.Add(Model.ARule.ContactLog.LogContent, log.LogContent);
            if (log.Status != 0)
                hashtable.Add(Model.ARule.ContactLog.Status, log.Status);
            return CRMManager.ContactLogUpdate(hashtable, log.Guid);
        }

        /// <summary>
        /// Deletes softly by setting Status to 0 on the record instead of removing the row.
        /// </summary>
        public static bool Delete(Guid logguid)
        {
            if (logguid == Guid.Empty)
            {
                return false;
            }
            Hashtable hashtable = new Hashtable();
            hashtable.Add(Model.ARule.ContactLog.Status, 0);
            return CRMManager.ContactLogUpdate(hashtable, logguid);
        }

        public static Model.ContactLog LogGet(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                return null;
            }
            return CRMManager.ContactLogGet(guid);
        }

        /// <summary>
        /// Adds the player and status filters only when they are non-empty or non-zero; with
        /// neither, an empty Hashtable is sent.
        /// </summary>
        public static IList<Model.ContactLog> LogListGet(LogQuery query)
        {
            Hashtable hashtable = new Hashtable();
            if (query.PlayerGuid != Guid.Empty)
                hashtable.Add(Model.ARule.ContactLog.GuidPlayer, query.PlayerGuid);
            if (query.Status != 0)
                hashtable.Add(Model.ARule.ContactLog.Status, query.Status);
            DataSet ds = CRMManager.ContactLogListGet(hashtable);
            // No rows gives null, not an empty list, so callers must test for null.
            if (ds == null || ds.Tables == null || ds.Tables[0].Rows.Count <= 0)
                return null;

            DataTable dtLog = ds.Tables[0];
            IList<Model.ContactLog> list = new List<Model.ContactLog>();

            for (int i = 0; i < dtLog.Rows.Count; i++)
            {
                Model.ContactLog log = new Model.ContactLog();

                log.ContactType = dtLog.Rows[i]["ContactType"] != DBNull.Value ? dtLog.Rows[i]["ContactType"].ToString() : string.Empty;
                // Each DBNull column falls back to an empty string, DateTime.MinValue, Guid.Empty
                // or 0.
                log.CreateTime = dtLog.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dtLog.Rows[i]["CreateTime"] : DateTime.MinValue;
                log.Guid = dtLog.Rows[i]["Guid"] != DBNull.Value ? (Guid)dtLog.Rows[i]["Guid"] : Guid.Empty;
                log.GuidPlayer = dtLog.Rows[i]["GuidPlayer"] != DBNull.Value ? (Guid)dtLog.Rows[i]["GuidPlayer"] : Guid.Empty;
                log.LogContent = dtLog.Rows[i]["LogContent"] != DBNull.Value ? dtLog.Rows[i]["LogContent"].ToString() : string.Empty;
                log.ManageName = dtLog.Rows[i]["ManageName"] != DBNull.Value ? dtLog.Rows[i]["ManageName"].ToString() : string.Empty;
                log.Status = dtLog.Rows[i]["Status"] != DBNull.Value ? (int)dtLog.Rows[i]["Status"] : 0;
                list.Add(log);
            }

            return list;
        }
    }
}
