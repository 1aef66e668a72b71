/*
 * Business logic for CRM task configurations. Each method checks its input, delegates storage to
 * CRMManager, and maps results into TaskInfo objects or into a level-to-color lookup. Add, Update
 * and Delete share one pattern: validate the GUID, write through CRMManager, and only on success
 * record a Model.PlayerLog entry (LogType 3, Status 1, empty player GUID) through
 * BLL.PlayerLog.Add with the acting user's name. Timestamps are UTC shifted by eight hours. The
 * list and color reads return null, not an empty collection, when no rows come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.CRM;
using Model;
using Arguments.CRM;
using static BLL.DAL;
using System.Data;
using System.Collections;
using Entity;

namespace BLL.CRM
{
    public class Task
    {
        /// <summary>
        /// The caller must supply a non-empty Guid, because none is generated here. CreateTime and
        /// ManageName are overwritten, so any values the caller set for them are discarded. The
        /// return value is CRMManager's result; the log write does not change it.
        /// </summary>
        public static bool Add(TaskInfo info,SysUser user)
        {
            if (info == null || info.Guid == Guid.Empty)
            {
                return false;
            }
             
            // Fixed UTC+8 clock, used for every timestamp in this class.
            info.CreateTime = DateTime.UtcNow.AddHours(8); ;
            info.ManageName = user != null ?user.Username : string.Empty;

            bool isSuccess = CRMManager.TaskInfoAdd(info);
            if (isSuccess)
            {
                //日志存储
                Model.PlayerLog loginfo = new Model.PlayerLog();
                loginfo.Guid = Guid.NewGuid();
                loginfo.GuidPlayer = Guid.Empty;
                loginfo.LogContent = "计划配置添加。用户等级：" + info.PlayerLevel;
                loginfo.LogType = 3;
                loginfo.ManageName = user != null ? user.Username : string.Empty;
                loginfo.CreateTime = DateTime.UtcNow.AddHours(8);
                loginfo.Status = 1;
                // The manage name set above is reused here, so a null user is logged with an
                // empty name.
                BLL.PlayerLog.Add(loginfo, loginfo.ManageName);
            }
            return isSuccess;

        }

        /// <summary>
        /// Partial update: only fields holding a non-default value go into the column table sent to
        /// CRMManager.TaskInfoUpdate. As a result this method cannot set Comment, PlayerLevel or
        /// TaskColor to an empty string, nor ContactCyc, Status or TaskType to 0. For example,
        /// passing Status = 0 leaves the stored Status unchanged.
        /// </summary>
        public static bool Update(TaskInfo info,SysUser user)
        {
            if (info == null || info.Guid == Guid.Empty)
            {
                return false;
            }

            Hashtable hTable = new Hashtable();
            if (info.Comment != string.Empty)
            {
                hTable.Add(ARule.TaskInfo.Comment, info.Comment);
            }
            if (info.ContactCyc != 0)
            {
                hTable.Add(ARule.TaskInfo.ContactCyc, info.ContactCyc);
            }
            if (info.PlayerLevel != string.Empty)
            {
                hTable.Add(ARule.TaskInfo.PlayerLevel, info.PlayerLevel);
            }
            if (info.Status != 0)
            {
                hTable.Add(ARule.TaskInfo.Status, info.Status);
            }
            if (info.TaskType != 0)
            {
                hTable.Add(ARule.TaskInfo.TaskType, info.TaskType);
            }
            if (info.TaskColor != string.Empty)
            {
                hTable.Add(ARule.TaskInfo.TaskColor, info.TaskColor);
            }

            bool isSuccess = CRMManager.TaskInfoUpdate(hTable, (Guid)info.Guid);
            if (isSuccess)
            {
                //日志存储
                Model.PlayerLog loginfo = new Model.PlayerLog();
                loginfo.Guid = Guid.NewGuid();
                loginfo.GuidPlayer = Guid.Empty;
                loginfo.LogContent = "计划配置修改。对应GUID：" + info.Guid.ToString();
                loginfo.LogType = 3;
                loginfo.ManageName = user != null ? user.Username : string.Empty; 
                loginfo.CreateTime = DateTime.UtcNow.AddHours(8);
                loginfo.Status = 1;
                BLL.PlayerLog.Add(loginfo, loginfo.ManageName);
            }
            return isSuccess;
        }

        /// <summary>
        /// Deletes by GUID; an empty GUID returns false without touching storage. The log entry
        /// records the deleted GUID.
        /// </summary>
        public static bool Delete(Guid guid,SysUser user)
        {
            if (guid == Guid.Empty)
            {
                return false;
            }

            bool isSuccess = CRMManager.TaskInfoDelete(guid);
            if (isSuccess)
            {
                //日志存储
                Model.PlayerLog loginfo = new Model.PlayerLog();
                loginfo.Guid = Guid.NewGuid();
                loginfo.GuidPlayer = Guid.Empty;
                loginfo.LogContent = "计划配置删除。对应GUID：" + guid.ToString();
                loginfo.LogType = 3;
                loginfo.ManageName = user != null ? user.Username : string.Empty; 
                loginfo.CreateTime = DateTime.UtcNow.AddHours(8);
                loginfo.Status = 1;
                BLL.PlayerLog.Add(loginfo, loginfo.ManageName);
            }
            return isSuccess;
        }

        /// <summary>
        /// Returns null for an empty GUID without a lookup; otherwise returns whatever
        /// CRMManager.TaskInfoGet returns.
        /// </summary>
        public static TaskInfo TaskGet(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                return null;
            }

            return CRMManager.TaskInfoGet(guid);
        }

        /// <summary>
        /// Builds a filter table from the query, loads the matching rows and copies each into a new
        /// TaskInfo. query must not be null.
        /// </summary>
        public static IList<TaskInfo> TaskListGet(TaskQuery query)
        {
            Hashtable htTable = new Hashtable();

            // The date range applies only when both ends are set; a query with only StartTime set
            // is not filtered by date at all.
            if (query.EndTime != DateTime.MinValue && query.StartTime != DateTime.MinValue)
            {
                htTable.Add(ARule.TaskInfo.StartTime, query.StartTime);
                htTable.Add(ARule.TaskInfo.EndTime, query.EndTime);
            }

            if (query.ManageName != null && query.ManageName != string.Empty)
            {
                htTable.Add(ARule.TaskInfo.ManageName, query.ManageName);
            }

            if (query.PlayerLevel != null && query.PlayerLevel != string.Empty)
            {
                htTable.Add(ARule.TaskInfo.PlayerLevel, query.PlayerLevel);    
            }

            // A Status of 0 means no status filter.
            if (query.Status != 0)
            {
                htTable.Add(ARule.TaskInfo.Status, query.Status);  
            }
             

            DataSet ds = CRMManager.TaskInfoListGet(htTable);
            // Both a missing DataSet and a first table with no rows yield null.
            if (ds == null || ds.Tables == null || ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }

            DataTable dt = ds.Tables[0];
            IList<TaskInfo> list = new List<TaskInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                TaskInfo info = new TaskInfo();
                // Each nullable column falls back to a default: empty string for text, 0 for
                // numbers, DateTime.MinValue for dates and Guid.Empty for the Guid. Non-null
                // values are cast directly, so the stored column types must match the casts.
                info.Comment = dt.Rows[i]["Comment"] != DBNull.Value ? dt.Rows[i]["Comment"].ToString() : string.Empty; 
                info.ContactCyc = dt.Rows[i]["ContactCyc"] != DBNull.Value ? (int)dt.Rows[i]["ContactCyc"] : 0;
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.ManageName = dt.Rows[i]["ManageName"] != DBNull.Value ? dt.Rows[i]["ManageName"].ToString() : string.Empty;
                info.PlayerLevel = dt.Rows[i]["PlayerLevel"] != DBNull.Value ? dt.Rows[i]["PlayerLevel"].ToString() : string.Empty;
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.TaskType = dt.Rows[i]["TaskType"] != DBNull.Value ? (int)dt.Rows[i]["TaskType"] : 0;
                info.TaskColor = dt.Rows[i]["TaskColor"] != DBNull.Value ? dt.Rows[i]["TaskColor"].ToString() : string.Empty;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Builds a PlayerLevel-to-color map from CRMManager.ColorGet. Rows with an empty or null
        /// level, or a null or zero TaskColor, are skipped. For a repeated level the first row
        /// wins: rows (A, 3), (A, 5), (B, 0) give {A: 3}. Returns null when there are no rows.
        /// </summary>
        public static Dictionary<string,int> ColorGet()
        {
            DataSet ds = CRMManager.ColorGet();
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) 
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            Dictionary<string, int> list = new Dictionary<string, int>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string playerLevel = dt.Rows[i]["PlayerLevel"] != DBNull.Value ? dt.Rows[i]["PlayerLevel"].ToString() : string.Empty;
                if (playerLevel == string.Empty)
                {
                    continue;
                }

                // TaskColor is read as text and parsed, so a non-numeric value makes int.Parse
                // throw.
                int color = dt.Rows[i]["TaskColor"] != DBNull.Value ? int.Parse(dt.Rows[i]["TaskColor"].ToString()) : 0;
                if (color == 0 )
                {
                    continue;
                }

                if (!list.ContainsKey(playerLevel))
                {
                    list.Add(playerLevel, color);
                }
                
            }
            return list;
        }
    }
}
