/*
 * Runs the business layer's SQL Server-style statements on a SQLite database. Each call opens its
 * own connection and rewrites the SQL through SqlServerSyntax.ToSqlite. It then fills a DataSet or
 * runs the statement, and closes the connection before returning. The static constructor registers
 * C# versions of SQL Server functions before any connection opens. Paging is done by wrapping the
 * caller's SQL in a row_number query, and SqlHelper reuses the same pieces to count rows.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Mono.Data.Sqlite;

namespace DAL
{
    /// <summary>
    /// Data access of the hospital information layer: runs the BLL's SQL on the HIS database,
    /// a SQLite file named by appSettings "ConnectionString".
    /// </summary>
    public class CBase
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string strConn = ConfigurationManager.AppSettings["ConnectionString"];

        static CBase()
        {
            // Runs once before CBase is first used, so connections opened here or through
            // SqlHelper find the registered functions.
            SqlServerFunctions.Register();
        }

        /// <summary>
        /// 打开连接（连接字符串为空时用 strConn）
        /// </summary>
        internal static SqliteConnection Open(string connString)
        {
            // Only null falls back to the configured string; an empty string is passed on as it
            // is.
            SqliteConnection conn = new SqliteConnection(connString ?? strConn);
            conn.Open();
            return conn;
        }

        internal static SqliteCommand Command(SqliteConnection conn, string sql)
        {
            SqliteCommand cmd = conn.CreateCommand();
            // Every statement, including the paging SQL, is rewritten before SQLite sees it.
            cmd.CommandText = SqlServerSyntax.ToSqlite(sql);
            return cmd;
        }

        /// <summary>
        /// 执行查询，返回DataSet
        /// </summary>
        public static DataSet myDataSet(string sql)
        {
            using (SqliteConnection conn = Open(null))
            using (SqliteCommand cmd = Command(conn, sql))
            {
                DataSet ds = new DataSet();
                new SqliteDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }

        public static DataSet myDataSet1(string sql)
        {
            return myDataSet(sql);
        }

        /// <summary>
        /// 执行查询，返回DataTable
        /// </summary>
        public static DataTable myDataTable(string sql)
        {
            // Tables[0] needs the statement to return a result set; one that returns none throws
            // here.
            return myDataSet(sql).Tables[0];
        }

        /// <summary>
        /// 执行查询，返回DataView
        /// </summary>
        public static DataView myDataView(string sql)
        {
            return myDataTable(sql).DefaultView;
        }

        /// <summary>
        /// 返回数据记录数
        /// </summary>
        public static int isHavaData(string sql)
        {
            // Counts by loading the whole result into a table, not with COUNT.
            return myDataTable(sql).Rows.Count;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的行数
        /// </summary>
        public static int ExecuteNonQuery(string sql)
        {
            using (SqliteConnection conn = Open(null))
            using (SqliteCommand cmd = Command(conn, sql))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询，返回DataReader（读入DataTable后即关闭连接，未关闭的DataReader不锁数据库）
        /// </summary>
        public static IDataReader ExecuteReader(string sql)
        {
            return myDataTable(sql).CreateDataReader();
        }

        /// <summary>
        /// 分页存储过程：Proc_GetOnePageData 取 @SQL 按 @Order @OrderType 排序后自 @RowIndex 起的 @RecordCount 行
        /// </summary>
        public static DataTable GetCommonPageList(string procName, SqlParameter[] paras)
        {
            // Only the paging procedure is implemented. Any other name throws ArgumentException.
            if (procName != "Proc_GetOnePageData")
                throw new ArgumentException("Could not find stored procedure '" + procName + "'.");
            // RowIndex counts skipped rows. For example, RowIndex 20 with RecordCount 10 keeps
            // tempRowNumber 21 to 30.
            using (SqliteConnection conn = Open(null))
            using (SqliteCommand cmd = Command(conn, "select * from (" + RowNumberSql(paras) + ") where tempRowNumber > @RowIndex and tempRowNumber <= @RowIndex + @RecordCount order by tempRowNumber"))
            {
                // Only RowIndex and RecordCount become parameters. @SQL, @Order and @OrderType are
                // written into the text by RowNumberSql.
                cmd.Parameters.AddWithValue("@RowIndex", Param(paras, "@RowIndex"));
                cmd.Parameters.AddWithValue("@RecordCount", Param(paras, "@RecordCount"));
                DataTable dt = new DataTable();
                new SqliteDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// 分页语句 @SQL 中的 tempRowNumber 为按 @Order @OrderType 排序的行号
        /// </summary>
        internal static string RowNumberSql(SqlParameter[] paras)
        {
            string sql = Convert.ToString(Param(paras, "@SQL"));
            // Replaces the exact text ",tempRowNumber" with a row_number column. For example,
            // "select a,tempRowNumber from t" with Order id and OrderType desc becomes "select
            // a,row_number() over (order by id desc) as tempRowNumber from t". Without that exact
            // text no column is made and the outer tempRowNumber filter has nothing to refer to.
            return sql.Replace(",tempRowNumber", ",row_number() over (order by " + Param(paras, "@Order") + " " + Param(paras, "@OrderType") + ") as tempRowNumber");
        }

        private static object Param(SqlParameter[] paras, string name)
        {
            // Matches the name exactly, including the @, and returns the first match.
            foreach (SqlParameter p in paras)
            {
                if (p.ParameterName == name) return p.Value;
            }
            throw new ArgumentException("Parameter '" + name + "' was not supplied.");
        }
    }
}
