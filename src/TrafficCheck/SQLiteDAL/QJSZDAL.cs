/*
 * Inserts, updates, deletes and lists QJSZ rows through DbHelper, binding each value to a
 * positional @pN parameter.
 */
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 区间设置 (QJSZ)
    /// </summary>
    public class QJSZDAL : IQJSZHelper
    {
        public string insertQJSZ(QJSZ model)
        {
            return DbHelper.Change(null, null, "insert into QJSZ(QDDID,ZDDID,JL,XS) values(@p0,@p1,@p2,@p3)", model.QDDID, model.ZDDID, model.JL, model.XS);
        }

        public string updateQJSZ(QJSZ model)
        {
            // model.ID comes first so that it binds @p0, the key in the where clause.
            return DbHelper.Change(null, null, "update QJSZ set QDDID=@p1,ZDDID=@p2,JL=@p3,XS=@p4 where ID=@p0", model.ID, model.QDDID, model.ZDDID, model.JL, model.XS);
        }

        public string deleteQJSZ(string id)
        {
            return DbHelper.Change(null, null, "delete from QJSZ where ID=@p0", id);
        }

        public DataSet getQJSZ(string sqlWhere)
        {
            // No order by is given, so rows come back in whatever order SQLite returns them.
            return DbHelper.Query("select * from QJSZ" + DbHelper.Where(sqlWhere));
        }
    }
}
