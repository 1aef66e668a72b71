using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 系统版本 (SYSVER), newest first
    /// </summary>
    public class SysverDAL : ISysverHelper
    {
        public DataSet getSysver()
        {
            return DbHelper.Query("select * from SYSVER order by GXSJ desc");
        }
    }
}
