/*
 * Maintains sites in DDXX with unlogged changes, since a null user goes to DbHelper.Change; the
 * string results are "1", "0" or the error text.
 */
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 地点信息 (DDXX)
    /// </summary>
    public class DDXXDAL : IDDXXHelper
    {
        public string insertDDXX(Ddxx model)
        {
            return DbHelper.Change(null, null, "insert into DDXX(DDBH,DDMC,DEPTID) values(@p0,@p1,@p2)", model.DDBH, model.DDMC, model.DEPTID);
        }

        public string updateDDXX(Ddxx model)
        {
            return DbHelper.Change(null, null, "update DDXX set DDBH=@p1,DDMC=@p2,DEPTID=@p3 where ID=@p0", model.ID, model.DDBH, model.DDMC, model.DEPTID);
        }

        public string deleteDDXX(string ID)
        {
            // ID goes in as text; "0" comes back when no site has it.
            return DbHelper.Change(null, null, "delete from DDXX where ID=@p0", ID);
        }

        public DataSet getDDXX(string strWhere)
        {
            // The raw condition is appended only when non-empty, and sites come back in DDBH
            // order.
            return DbHelper.Query("select * from DDXX" + DbHelper.Where(strWhere) + " order by DDBH");
        }
    }
}
