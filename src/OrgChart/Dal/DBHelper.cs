using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace Dal
{
    /// <summary>SQL on the part's SQLite database (appSettings "ConnectionString").</summary>
    public static class DBHelper
    {
        private static SqliteCommand Command(SqliteConnection con, string sql, object[] values)
        {
            SqliteCommand comm = con.CreateCommand();
            comm.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                comm.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return comm;
        }

        internal static SqliteConnection Open()
        {
            SqliteConnection con = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            con.Open();
            return con;
        }

        /// <summary>Runs a statement (values as @p0, @p1...) and returns the rows it changed.</summary>
        public static int ExecuteCommand(string sql, params object[] values)
        {
            using (SqliteConnection con = Open())
                return Command(con, sql, values).ExecuteNonQuery();
        }

        /// <summary>The rows of a query (values as @p0, @p1...).</summary>
        public static DataTable GetDataTable(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (SqliteConnection con = Open())
                new SqliteDataAdapter(Command(con, sql, values)).Fill(table);
            return table;
        }
    }
}
