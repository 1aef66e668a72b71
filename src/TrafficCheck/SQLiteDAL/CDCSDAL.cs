/*
 * Writes and reads lane speed parameters in CDCS; changes pass a null user, so DbHelper.Change
 * writes no log and answers "1", "0" or the database's error text.
 */
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 车道参数 (CDCS)
    /// </summary>
    public class CDCSDAL : ICDCSHelper
    {
        public string insertCDCS(Cdcs cdcs)
        {
            return DbHelper.Change(null, null, "insert into CDCS(CDID,XCXS,DCXS,ZDXS,BZ) values(@p0,@p1,@p2,@p3,@p4)", cdcs.CDID, cdcs.XCXS, cdcs.DCXS, cdcs.ZDXS, cdcs.BZ);
        }

        public string updateCDCS(Cdcs cdcs)
        {
            // ID goes first as @p0 though the where clause uses it last; the values must keep
            // DbHelper's positional order.
            return DbHelper.Change(null, null, "update CDCS set CDID=@p1,XCXS=@p2,DCXS=@p3,ZDXS=@p4,BZ=@p5 where ID=@p0", cdcs.ID, cdcs.CDID, cdcs.XCXS, cdcs.DCXS, cdcs.ZDXS, cdcs.BZ);
        }

        /// <summary>
        /// 只更新限速
        /// </summary>
        public string updateShortCDCS(Cdcs model)
        {
            return DbHelper.Change(null, null, "update CDCS set XCXS=@p1,DCXS=@p2,ZDXS=@p3 where ID=@p0", model.ID, model.XCXS, model.DCXS, model.ZDXS);
        }

        public string deleteCDCS(string id)
        {
            return DbHelper.Change(null, null, "delete from CDCS where ID=@p0", id);
        }

        public DataSet getCDCS(string sqlWhere)
        {
            // sqlWhere is pasted into the SQL as it stands; an empty or null one lists every row.
            return DbHelper.Query("select * from CDCS" + DbHelper.Where(sqlWhere));
        }
    }
}
