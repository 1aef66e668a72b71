/*
 * Adds, updates, deletes and queries reminder records through DAL.SysBase, guarding writes against
 * missing identity. The three write methods reject a null model or an empty Guid by returning
 * false before any DAL call, and otherwise return the DAL's own bool. RemindGet reads the first
 * table of the returned DataSet and maps each row into a Model.SysRemindInfo, replacing DBNull
 * with fixed defaults. The class keeps no state, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace BLL.Sys
{
    /// <summary>
    /// 提醒功能
    /// </summary>
    public class Remind
    {
        /// <summary>
        /// 提醒 -- 添加提醒
        /// </summary>
        /// <param name="m_SysRemindInfo">SysRemindInfo</param>
        /// <returns></returns>
        public static bool RemindAdd(Model.SysRemindInfo m_SysRemindInfo)
        {
            // Both checks short-circuit: a null model is tested first, so the Guid property is
            // never read on null, and nothing reaches the database.
            if (m_SysRemindInfo == null || m_SysRemindInfo.Guid == Guid.Empty)
                return false;
            else
                return DAL.SysBase.InsertSysRemindInfo(m_SysRemindInfo);
        }

        /// <summary>
        /// 提醒 -- 更新提醒
        /// </summary>
        /// <param name="m_SysRemindInfo">SysRemindInfo</param>
        /// <returns></returns>
        public static bool RemindUpdate(Model.SysRemindInfo m_SysRemindInfo)
        {
            if (m_SysRemindInfo == null || m_SysRemindInfo.Guid == Guid.Empty)
                return false;
            else
                return DAL.SysBase.UpdateSysRemindInfo(m_SysRemindInfo);
        }

        /// <summary>
        /// 提醒 -- 删除提醒
        /// </summary>
        /// <param name="m_Guid">提醒GUID</param>
        /// <returns></returns>
        public static bool RemindDelete(Guid m_Guid)
        {
            // An empty Guid returns false without calling the DAL.
            if (m_Guid == Guid.Empty)
                return false;
            else
                return DAL.SysBase.DeleteSysRemindInfo(m_Guid);
        }

        /// <summary>
        /// 提醒 -- 提醒查询
        /// </summary>
        /// <param name="ht">HashTable</param>
        /// <returns>IList&lt; SysRemindInfo* &gt;</returns>
        public static IList<Model.SysRemindInfo> RemindGet(Hashtable ht)
        {
            DataSet _ds = DAL.SysBase.SelectSysRemindInfoList(ht);

            // Null means the query gave no DataSet or no tables; a table with zero rows yields an
            // empty list instead, so callers must tell null apart from empty.
            if (_ds == null || _ds.Tables.Count == 0)
                return null;

            // Only the first table is read; any further tables in the DataSet are ignored.
            DataTable _dt = _ds.Tables[0];
            IList<Model.SysRemindInfo> _ilsr = new List<Model.SysRemindInfo>();

            for (int k = 0; k < _dt.Rows.Count; k++)
            {
                Model.SysRemindInfo m_SysRemindInfo = new Model.SysRemindInfo();
                // Each value is unboxed with a direct cast, so the column must hold exactly
                // DateTime, Guid or int; for example a long in RemindType would throw
                // InvalidCastException. A missing column name makes the DataRow indexer throw
                // ArgumentException.
                m_SysRemindInfo.RemindCreateTime       = _dt.Rows[k]["RemindCreateTime"]      != DBNull.Value ? (DateTime)_dt.Rows[k]["RemindCreateTime"] : DateTime.MinValue;
                m_SysRemindInfo.Guid                   = _dt.Rows[k]["Guid"]                  != DBNull.Value ? (Guid)_dt.Rows[k]["Guid"] : System.Guid.Empty;
                // String columns use ToString, so any non-null type is accepted here, unlike the
                // cast columns.
                m_SysRemindInfo.RemindDescription      = _dt.Rows[k]["RemindDescription"]     != DBNull.Value ? _dt.Rows[k]["RemindDescription"].ToString() : "";
                m_SysRemindInfo.RemindTime             = _dt.Rows[k]["RemindTime"]            != DBNull.Value ? (DateTime)_dt.Rows[k]["RemindTime"] : DateTime.MinValue;
                m_SysRemindInfo.RemindType             = _dt.Rows[k]["RemindType"]            != DBNull.Value ? (int)_dt.Rows[k]["RemindType"] : 0;
                m_SysRemindInfo.TargetCode             = _dt.Rows[k]["TargetCode"]            != DBNull.Value ? _dt.Rows[k]["TargetCode"].ToString() : "";
                m_SysRemindInfo.TargetDeptGuid         = _dt.Rows[k]["TargetDeptGuid"]        != DBNull.Value ? (Guid)_dt.Rows[k]["TargetDeptGuid"] : Guid.Empty;
                m_SysRemindInfo.TargetGuid             = _dt.Rows[k]["TargetGuid"]            != DBNull.Value ? (Guid)_dt.Rows[k]["TargetGuid"] : Guid.Empty;
                m_SysRemindInfo.Status                 = _dt.Rows[k]["Status"]                != DBNull.Value ? (int)_dt.Rows[k]["Status"] : 0;
                m_SysRemindInfo.UserName               = _dt.Rows[k]["UserName"]              != DBNull.Value ? _dt.Rows[k]["UserName"].ToString() : "";

                // For RemindType 6 the reminder's user Guid is taken from TargetDeptGuid; e.g.
                // TargetDeptGuid G gives RemindUserGuid G, and if that column was DBNull the user
                // Guid becomes Guid.Empty. Other types leave RemindUserGuid at the model's
                // default.
                if (m_SysRemindInfo.RemindType == 6)
                    m_SysRemindInfo.RemindUserGuid = m_SysRemindInfo.TargetDeptGuid;

                _ilsr.Add(m_SysRemindInfo);
            }

            // Rows keep the order the DAL returned them in.
            return _ilsr;
        }
    }
}
