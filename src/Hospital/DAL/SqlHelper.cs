using System;
using System.Data;
using System.Data.SqlClient;
using Mono.Data.Sqlite;

namespace DAL
{
    /// <summary>
    /// SQL helper of the HIS data layer: runs the stored procedures that the BLL names, on the SQLite database.
    /// </summary>
    public class SqlHelper
    {
        /// <summary>
        /// 执行存储过程，返回DataSet。Proc_GetTotalNumber：@SQL 的记录总数
        /// </summary>
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            if (commandType != CommandType.StoredProcedure || commandText != "Proc_GetTotalNumber")
                throw new ArgumentException("Could not find stored procedure '" + commandText + "'.");
            using (SqliteConnection conn = CBase.Open(connectionString))
            using (SqliteCommand cmd = CBase.Command(conn, "select count(*) from (" + CBase.RowNumberSql(commandParameters) + ")"))
            {
                DataSet ds = new DataSet();
                new SqliteDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }
    }
}
