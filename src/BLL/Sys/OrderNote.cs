/*
 * Manages common order notes through SQLServerImp.SaleOrderOperation: it adds, updates and deletes
 * single notes, and lists notes by one type or by several types. The write methods are static and
 * only check that a note or Guid is given before passing it to the data layer. The single-type
 * lookup is an instance method, reached through the lazily created Value instance. Both list
 * methods skip rows that have no Guid and map the rest into SaleOrderNote models.
 */
using System;
using System.Collections.Generic;
using static Model.ARule;
using System.Collections;
using DALFactory;
using System.Data;

using Entity;
using static Arguments.Named;
using Arguments.Errors;

namespace BLL.Sys
{
    /// <summary>
    /// 公共订单备注
    /// </summary>
    [Serializable]
    public class OrderNote : IBusiness.RemotingObject, IBusiness.Sys.IOrderNote
    {

        /// <summary>
        /// Holds the shared instance. It is created the first time Value is read and then reused.
        /// </summary>
        private static OrderNote _Value;

        /// <summary>
        /// 默认实例
        /// </summary>
        public static OrderNote Value
        {
            get
            {
                if (_Value == null)
                    _Value = new OrderNote();
                return _Value;
            }
        }

        /// <summary>
        /// 添加公共备注
        /// </summary>
        /// <param name="noteinfo"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool OrderNoteAdd(Model.SaleOrderNote noteinfo, SysUser operateuser)
        {
            // The note must already carry a non-empty Guid, because none is generated here. A
            // missing note or an empty Guid returns false without any database call.
            if (noteinfo == null || noteinfo.Guid == Guid.Empty)
                return false;
            return SQLServerImp.SaleOrderOperation.Value.InsertSaleOrderNote(noteinfo);
        }
        /// <summary>
        /// 修改公共备注
        /// </summary>
        /// <param name="noteinfo"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool OrderNoteUpdate(Model.SaleOrderNote noteinfo, SysUser operateuser)
        {
            if (noteinfo == null || noteinfo.Guid == Guid.Empty)
                return false;
            Hashtable parameter = new Hashtable();
            // Only NoteType and NoteContent go into the update. NoteName and the other fields are
            // not sent.
            parameter.Add(SaleOrderNote.NoteType, noteinfo.NoteType);
            parameter.Add(SaleOrderNote.NoteContent, noteinfo.NoteContent);
            return SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderNote(parameter, noteinfo.Guid);

        }
        /// <summary>
        /// 删除公共备注
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool OrderNoteDelete(Guid guid, SysUser operateuser)
        {
            // Guid.Empty is refused before any database call.
            if (guid == Guid.Empty)
                return false;
            return SQLServerImp.SaleOrderOperation.Value.DeleteSaleOrderNote(guid);
        }

        /// <summary>
        /// 获取公共备注
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IList<Model.SaleOrderNote> OrderNoteListGet(SysOrderNoteType type)
        {
            Hashtable parameter = new Hashtable();
            // The type enum is put into the filter as its int value.
            parameter.Add(SaleOrderNote.NoteType, (int)type);
            DataSet ds = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderNoteList(parameter);
            // Returns null when no table comes back, but an empty list when the table has no rows,
            // so callers must handle both.
            if (ds == null || ds.Tables.Count <= 0)
                return null;
            DataTable dt = ds.Tables[0];
            IList<Model.SaleOrderNote> noteinfo = new List<Model.SaleOrderNote>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows with a null Guid are skipped, so the Guid.Empty fallback in the next
                // assignment never applies.
                if (dt.Rows[i]["Guid"] == System.DBNull.Value)
                    continue;
                Model.SaleOrderNote m_Activity = new Model.SaleOrderNote();
                m_Activity.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)(dt.Rows[i]["Guid"]) : Guid.Empty;
                m_Activity.NoteContent = dt.Rows[i]["NoteContent"] != System.DBNull.Value ? dt.Rows[i]["NoteContent"].ToString() : string.Empty;
                m_Activity.NoteType = dt.Rows[i]["NoteType"] != System.DBNull.Value ? (int)(dt.Rows[i]["NoteType"]) : 0;
                m_Activity.NoteName = dt.Rows[i]["NoteName"] != System.DBNull.Value ? dt.Rows[i]["NoteName"].ToString() : string.Empty;
                noteinfo.Add(m_Activity);

            }
            // Notes keep the order in which the data layer returned the rows.
            return noteinfo;
        }

        /// <summary>
        /// 获取指定类型订单备注
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static IList<Model.SaleOrderNote> OrderNoteListByTypeGet(int[] type)
        {
            // An empty array returns null without running a query.
            if (type.Length <= 0)
                return null;
           
            // The whole type array goes to the data layer in a single query.
            DataSet ds = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderNoteListByType(type);
            if (ds == null || ds.Tables.Count <= 0)
                return null;
            DataTable dt = ds.Tables[0];
            IList<Model.SaleOrderNote> noteinfo = new List<Model.SaleOrderNote>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Uses the same skip rule and field mapping as OrderNoteListGet.
                if (dt.Rows[i]["Guid"] == System.DBNull.Value)
                    continue;
                Model.SaleOrderNote m_Activity = new Model.SaleOrderNote();
                m_Activity.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)(dt.Rows[i]["Guid"]) : Guid.Empty;
                m_Activity.NoteContent = dt.Rows[i]["NoteContent"] != System.DBNull.Value ? dt.Rows[i]["NoteContent"].ToString() : string.Empty;
                m_Activity.NoteType = dt.Rows[i]["NoteType"] != System.DBNull.Value ? (int)(dt.Rows[i]["NoteType"]) : 0;
                m_Activity.NoteName = dt.Rows[i]["NoteName"] != System.DBNull.Value ? dt.Rows[i]["NoteName"].ToString() : string.Empty;
                noteinfo.Add(m_Activity);

            }
            return noteinfo;
        }

    }
}
