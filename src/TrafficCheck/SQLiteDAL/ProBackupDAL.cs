using System.Data;
using IDAL;
using Mono.Data.Sqlite;

namespace SQLiteDAL
{
    /// <summary>
    /// 数据库备份和还原: backup gives, for each row of a table, the pieces of the insert statement
    /// that restores it (a NULL value stays NULL, for the caller to write as such)
    /// </summary>
    public class ProBackupDAL : IProBackup
    {
        public DataTable backup(string tableName)
        {
            string table = "[" + tableName.Replace("]", "]]") + "]", cols = "", pieces = "";
            foreach (DataRow col in DbHelper.Query("pragma table_info(" + table + ")").Tables[0].Rows)
            {
                string c = "[" + col["name"] + "]";
                cols += (cols == "" ? "" : ",") + c;
                pieces += (pieces == "" ? "" : ",','") + ",''''||replace(" + c + ",'''','''''')||''''";
            }
            return DbHelper.Query("select 'insert into " + table.Replace("'", "''") + "(" + cols.Replace("'", "''") + ") values('" + pieces + ",');' from " + table).Tables[0];
        }

        /// <summary>
        /// 还原: runs the statements; "1" when done, else the database's error text
        /// </summary>
        public string comeBack(string sql)
        {
            try
            {
                DbHelper.Execute(sql);
                return "1";
            }
            catch (SqliteException ex)
            {
                return ex.Message;
            }
        }
    }
}
