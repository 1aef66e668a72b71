/*
 * Manages lane rows in CDXX; changes go unlogged through DbHelper.Change with a null user, and
 * each getter appends the caller's raw condition through DbHelper.Where.
 */
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 车道信息 (CDXX)
    /// </summary>
    public class CDXXDAL : ICDXXHelper
    {
        public string insertCDXX(Cdxx cdxx)
        {
            return DbHelper.Change(null, null, "insert into CDXX(DDID,CDBH,CDMC,XSFX) values(@p0,@p1,@p2,@p3)", cdxx.DDID, cdxx.CDBH, cdxx.CDMC, cdxx.XSFX);
        }

        public string updateCDXX(Cdxx cdxx)
        {
            return DbHelper.Change(null, null, "update CDXX set DDID=@p1,CDBH=@p2,CDMC=@p3,XSFX=@p4 where ID=@p0", cdxx.ID, cdxx.DDID, cdxx.CDBH, cdxx.CDMC, cdxx.XSFX);
        }

        public string deleteCDXX(string id)
        {
            return DbHelper.Change(null, null, "delete from CDXX where ID=@p0", id);
        }

        /// <summary>
        /// 车道及其地点名称 (the condition may name CDXX's columns and DDMC)
        /// </summary>
        public DataSet getCDXX(string sqlWhere)
        {
            // The subquery adds the site name, so the condition may test DDMC; a lane whose DDID
            // matches no site keeps its row with a null DDMC.
            return DbHelper.Query("select * from (select c.*,d.DDMC from CDXX c left join DDXX d on d.ID=c.DDID)" + DbHelper.Where(sqlWhere) + " order by DDID,CDBH");
        }

        public DataSet getName(string sqlWhere)
        {
            return DbHelper.Query("select ID,CDMC from CDXX" + DbHelper.Where(sqlWhere) + " order by CDBH");
        }

        public DataSet getXSFX(string sqlWhere)
        {
            // distinct lists each direction once across the matching lanes, so five lanes split
            // between two directions give two rows.
            return DbHelper.Query("select distinct XSFX from CDXX" + DbHelper.Where(sqlWhere));
        }
    }
}
