/*
 * Inserts, updates, deletes and lists SYSCONFIG rows through DbHelper; these writes pass null for
 * the user and the action text.
 */
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 系统缓存参数 (SYSCONFIG)
    /// </summary>
    public class SysconfigDAL : ISysconfigHelper
    {
        public string insertSysconfig(Sysconfig model)
        {
            return DbHelper.Change(null, null, "insert into SYSCONFIG(CSMC,CSZ,BZ) values(@p0,@p1,@p2)", model.CSMC, model.CSZ, model.BZ);
        }

        public string updateSysconfig(Sysconfig model)
        {
            // model.ID binds @p0, the key in the where clause, so a row's ID is never changed
            // here.
            return DbHelper.Change(null, null, "update SYSCONFIG set CSMC=@p1,CSZ=@p2,BZ=@p3 where ID=@p0", model.ID, model.CSMC, model.CSZ, model.BZ);
        }

        public string deleteSysconfig(string id)
        {
            return DbHelper.Change(null, null, "delete from SYSCONFIG where ID=@p0", id);
        }

        public DataSet getSysconfig(string sqlWhere)
        {
            // Rows come back unordered.
            return DbHelper.Query("select * from SYSCONFIG" + DbHelper.Where(sqlWhere));
        }
    }
}
