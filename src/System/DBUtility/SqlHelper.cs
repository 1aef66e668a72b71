using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Mono.Data.Sqlite;

namespace DBUtility
{
    /// <summary>
    /// Runs the program's SQL. Data sets and statements run on its SQLite database (appSettings
    /// "ConnectionString"), the SqlParameters handed in becoming SQLite parameters of the same name.
    /// ExecuteReader's connection stays open for the reader until Dispose.
    /// </summary>
    public static class SqlHelper
    {
        private static SqliteConnection readerConnection;

        private static SqliteCommand Command(SqliteConnection conn, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = commandText;
            cmd.CommandType = commandType;
            if (commandParameters != null)
                foreach (SqlParameter p in commandParameters)
                {
                    object value = p.Value == null || (p.Value is INullable && ((INullable)p.Value).IsNull) ? DBNull.Value : p.Value;
                    cmd.Parameters.AddWithValue(p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName, value);
                }
            return cmd;
        }

        private static SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            conn.Open();
            return conn;
        }

        public static DataSet ExecuteDataset(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = Open())
                new SqliteDataAdapter(Command(conn, commandType, commandText, commandParameters)).Fill(ds);
            return ds;
        }

        public static int ExecuteNonQuery(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqliteConnection conn = Open())
                return Command(conn, commandType, commandText, commandParameters).ExecuteNonQuery();
        }

        /// <summary>A reader on the database, open until the next reader or Dispose.</summary>
        public static IDataReader ExecuteReader(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            Dispose();
            readerConnection = Open();
            return Command(readerConnection, commandType, commandText, commandParameters).ExecuteReader();
        }

        /// <summary>Closes the connection of the last reader.</summary>
        public static void Dispose()
        {
            if (readerConnection != null)
                readerConnection.Dispose();
            readerConnection = null;
        }
    }
}
