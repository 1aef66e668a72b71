/*
 * Maps sale-order notes between Model.SaleOrderNote and the data layer reached through
 * SQLServerImp.SaleOrderOperation.Value. Adds and deletes pass straight through. Edits build a
 * Hashtable of column values keyed by ARule.SaleOrderNote names and send it with the note's Guid.
 * The list read copies each returned row into a new note and swaps database nulls for defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using System.Collections;

namespace BLL.Sys
{
    public class GoldSaleOrderNote
    {
        /// <summary>
        /// 新增提示信息
        /// </summary>
        /// <param name="noteinfo"></param>
        /// <returns></returns>
        public static bool NoteAdd(Model.SaleOrderNote noteinfo)
        {
            return SQLServerImp.SaleOrderOperation.Value.InsertSaleOrderNote(noteinfo);
        }

        /// <summary>
        /// 编辑提示信息
        /// </summary>
        /// <param name="noteinfo"></param>
        /// <returns></returns>
        public static bool NoteEdit(Model.SaleOrderNote noteinfo)
        {
            // A null note returns false before any data-layer call, so the caller gets a failure
            // flag instead of an exception.
            if (noteinfo == null)
                return false;

            // Only type, name and content are written. The Guid is passed separately as the row
            // key and is never changed by an edit.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.SaleOrderNote.NoteType, noteinfo.NoteType);
            ht.Add(ARule.SaleOrderNote.NoteName, noteinfo.NoteName);
            ht.Add(ARule.SaleOrderNote.NoteContent, noteinfo.NoteContent);

            return SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderNote(ht, noteinfo.Guid);
        }

        /// <summary>
        /// 删除提示信息
        /// </summary>
        /// <param name="noteguid"></param>
        /// <returns></returns>
        public static bool NoteDelete(Guid noteguid)
        {
            return SQLServerImp.SaleOrderOperation.Value.DeleteSaleOrderNote(noteguid);
        }

        /// <summary>
        /// 获取提示信息列表
        /// </summary>
        /// <returns></returns>
        public static IList<Model.SaleOrderNote> GetNoteList()
        {
            IList<Model.SaleOrderNote> infolist = new List<Model.SaleOrderNote>();

            // The Hashtable is left empty, so no filter conditions are passed with the query.
            Hashtable ht = new Hashtable();

            DataSet ds = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderNoteList(ht);

            // A null result, or one with no tables, yields an empty list rather than null.
            if (ds == null || ds.Tables.Count <= 0)
                return infolist;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.SaleOrderNote note = new Model.SaleOrderNote();

                // Null columns fall back to Guid.Empty, an empty string or 0.
                note.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                note.NoteContent = dt.Rows[i]["NoteContent"] != DBNull.Value ? dt.Rows[i]["NoteContent"].ToString() : "";
                note.NoteName = dt.Rows[i]["NoteName"] != DBNull.Value ? dt.Rows[i]["NoteName"].ToString() : "";
                note.NoteType = dt.Rows[i]["NoteType"] != DBNull.Value ? (int)dt.Rows[i]["NoteType"] : 0;

                infolist.Add(note);
            }

            // Every row has been copied into a new note before the table and set are disposed, so
            // the returned list does not depend on them.
            dt.Dispose();

            ds.Dispose();

            return infolist;
        }
    }
}
