/*
 * Declares a table backup returning a DataTable and a restore from a SQL string.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 数据库备份和还原的数据访问
    /// </summary>
    public interface IProBackup
    {
        DataTable backup(string tableName);
        string comeBack(string sql);
    }
}
