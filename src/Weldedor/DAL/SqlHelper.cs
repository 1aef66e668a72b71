using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace Weldedor.DAL
{
    /// <summary>SQL on the site's SQLite database; values go as @p0, @p1...</summary>
    public static class SqlHelper
    {
        /// <summary>The database, from appSettings "ConnectionString" when the class is first used.</summary>
        public static string connectionString = ConfigurationManager.AppSettings["ConnectionString"];

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] values)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        private static SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(connectionString);
            conn.Open();
            return conn;
        }

        public static int Execute(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
                return Command(conn, sql, values).ExecuteNonQuery();
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
                return Command(conn, sql, values).ExecuteScalar();
        }

        public static DataSet Set(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = Open())
                new SqliteDataAdapter(Command(conn, sql, values)).Fill(ds);
            return ds;
        }

        public static DataTable Table(string sql, params object[] values)
        {
            return Set(sql, values).Tables[0];
        }

        /// <summary>The row as a new model: each property takes the column of its name (null row, null model).</summary>
        public static T Fill<T>(DataRow row) where T : class, new()
        {
            if (row == null)
                return null;
            T model = new T();
            foreach (System.Reflection.PropertyInfo p in typeof(T).GetProperties())
                if (row.Table.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value)
                    p.SetValue(model, Convert.ChangeType(row[p.Name], p.PropertyType), null);
            return model;
        }

        /// <summary>The first row of the query, null when there is none.</summary>
        public static DataRow Row(string sql, params object[] values)
        {
            DataTable table = Table(sql, values);
            return table.Rows.Count == 0 ? null : table.Rows[0];
        }

        /// <summary>A list of ids ("3" or "3,5,8") checked to be numbers, for an "in (...)" clause.</summary>
        public static string Ids(string ids)
        {
            string[] list = ids.Split(',');
            for (int i = 0; i < list.Length; i++)
                list[i] = long.Parse(list[i].Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            return string.Join(",", list);
        }

        /// <summary>" where " and the clause, or nothing when it is empty.</summary>
        public static string Where(string str)
        {
            return string.IsNullOrEmpty(str) ? "" : " where " + str;
        }
    }
}
