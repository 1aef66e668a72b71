/*
 * Declares storage of system parameters (Sysconfig): insert, update, delete by id and lookup by a
 * condition.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 系统缓存的数据访问
    /// </summary>
    public interface ISysconfigHelper
    {
        string insertSysconfig(Sysconfig model);
        string updateSysconfig(Sysconfig model);
        string deleteSysconfig(string id);
        DataSet getSysconfig(string sqlWhere);
    }
}
