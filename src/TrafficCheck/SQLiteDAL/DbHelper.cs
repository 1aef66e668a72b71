using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace SQLiteDAL
{
    /// <summary>
    /// The part's connection helper: runs SQL with positional parameters (@p0, @p1...) on the
    /// database named by appSettings "ConnectionString". Changes made for a user are written to
    /// the user log (TB_YHRZGL) and answer "1" (done), "0" (no row matched) or the database's
    /// error text.
    /// </summary>
    internal static class DbHelper
    {
        private static T Run<T>(string sql, object[] values, Func<SqliteCommand, T> run)
        {
            using (SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                return run(cmd);
            }
        }

        public static DataSet Query(string sql, params object[] values)
        {
            return Run(sql, values, c =>
            {
                DataSet ds = new DataSet();
                new SqliteDataAdapter(c).Fill(ds, "ds");
                return ds;
            });
        }

        public static object Scalar(string sql, params object[] values)
        {
            return Run(sql, values, c => c.ExecuteScalar());
        }

        public static int Execute(string sql, params object[] values)
        {
            return Run(sql, values, c => c.ExecuteNonQuery());
        }

        /// <summary>Runs a change; when it is done for a user, logs it (type rzlx, content the values).</summary>
        public static string Change(string currentUser, string rzlx, string sql, params object[] values)
        {
            try
            {
                if (Execute(sql, values) == 0)
                    return "0";
            }
            catch (SqliteException ex)
            {
                return ex.Message;
            }
            if (currentUser != null)
                Log(currentUser, rzlx, string.Join(",", Array.ConvertAll(values, v => Convert.ToString(v))));
            return "1";
        }

        private static void Log(string currentUser, string rzlx, string rznr)
        {
            Execute("insert into TB_YHRZGL(YHM,RZLX,RZNR,CZSJ) values(@p0,@p1,@p2,@p3)", currentUser, rzlx, rznr, Now());
        }

        public static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>" where " and the caller's SQL condition, or nothing when it is empty.</summary>
        public static string Where(string sqlWhere)
        {
            return string.IsNullOrEmpty(sqlWhere) ? "" : " where " + sqlWhere;
        }

        /// <summary>The SQL test that a column's value is in the comma-separated list given as parameter @pN.</summary>
        public static string InList(string column, int n)
        {
            return "','||@p" + n + "||',' like '%,'||" + column + "||',%'";
        }

        /// <summary>An insert of the key and other columns (@p0... in that order) that updates the other columns when the key is there.</summary>
        public static string Upsert(string table, string keys, string cols)
        {
            string[] all = (keys + "," + cols).Split(',');
            string values = "", set = "";
            for (int i = 0; i < all.Length; i++)
                values += (i == 0 ? "" : ",") + "@p" + i;
            foreach (string c in cols.Split(','))
                set += (set == "" ? "" : ",") + c + "=excluded." + c;
            return "insert into " + table + "(" + keys + "," + cols + ") values(" + values + ") on conflict(" + keys + ") do update set " + set;
        }

        /// <summary>One page of a query: num rows a page, page currentNum counted from 1.</summary>
        public static string Page(string num, string currentNum)
        {
            return " limit " + int.Parse(num) + " offset " + (int.Parse(currentNum) - 1) * int.Parse(num);
        }
    }
}
