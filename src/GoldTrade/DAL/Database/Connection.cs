/*
 * Opens connections to the SQLite database named in the configuration and runs parameterized
 * statements. Execute, Scalar and Query each open a new connection, build the command through
 * Command, and dispose both before returning. No connection outlives a call. Values bind by
 * position as @p0, @p1 and so on; enums are sent as their int value and null as DBNull.
 */
using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace DAL.Database
{
    /// <summary>
    /// The platform's database: the SQLite file named by the "PickGold" connection string.
    /// Values are passed as @p0, @p1... parameters.
    /// </summary>
    public static class Connection
    {
        public const string Name = "PickGold";

        /// <summary>
        /// Throws ConfigurationErrorsException when the setting is absent. The caller owns the
        /// opened connection and must dispose it.
        /// </summary>
        public static SqliteConnection Open()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[Name];
            if (setting == null)
                throw new ConfigurationErrorsException("connection string '" + Name + "' is not set");
            SqliteConnection connection = new SqliteConnection(setting.ConnectionString);
            connection.Open();
            return connection;
        }

        public static int Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first column of the first row, as ExecuteScalar does.
        /// </summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
                return command.ExecuteScalar();
        }

        public static DataSet Query(string sql, params object[] values)
        {
            // The DataSet is created outside the using blocks, so it stays usable after the
            // connection and adapter close.
            DataSet set = new DataSet();
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
                adapter.Fill(set);
            return set;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            // Parameter i is named @p + i, so the SQL's @p0 takes values[0], @p1 takes values[1],
            // and so on.
            for (int i = 0; i < values.Length; i++)
            {
                object value = values[i];
                // Enums are stored as their number, so LockStatus.Locked is sent as 1.
                if (value is Enum) value = Convert.ToInt32(value);
                command.Parameters.Add(new SqliteParameter("@p" + i, value ?? DBNull.Value));
            }
            return command;
        }
    }
}
