// A replacement for the outside library Websharp (Websharp.Base.DataAccess), written from its callers.
// It runs the callers' SQL and stored procedures on SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Websharp.Base
{
    /// <summary>
    /// Database access on one connection. A call made while the connection is closed opens it and
    /// closes it again; Open and Close keep it open across calls.
    /// </summary>
    public class DataAccess
    {
        private static readonly Regex ParameterName = new Regex(@"'[^']*'|@\w+");
        private readonly PersistenceProperty property;
        private readonly SqliteConnection connection;

        static DataAccess()
        {
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
        }

        public DataAccess(PersistenceProperty property)
        {
            this.property = property;
            connection = new SqliteConnection(property.ConnectionString);
        }

        public IDbConnection DbConnection
        {
            get { return connection; }
        }

        public bool IsClosed
        {
            get { return connection.State == ConnectionState.Closed; }
        }

        public void Open()
        {
            if (IsClosed)
                connection.Open();
        }

        public void Close()
        {
            connection.Close();
        }

        public DataSet ExecuteDataset(string sql)
        {
            return ExecuteDataset(CommandType.Text, sql, null);
        }

        public DataSet ExecuteDataset(CommandType commandType, string commandText, QueryParameterCollection parameters)
        {
            DataSet ds = new DataSet();
            Run(commandType, commandText, parameters, delegate(SqliteCommand cmd)
            {
                new SqliteDataAdapter(cmd).Fill(ds);
                return null;
            });
            return WithSqlServerIntegers(ds);
        }

        public DataSet ExecuteDataset(string commandText, CommandType commandType, QueryParameterCollection parameters)
        {
            return ExecuteDataset(commandType, commandText, parameters);
        }

        public int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(CommandType.Text, sql, null);
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText, QueryParameterCollection parameters)
        {
            return (int)Run(commandType, commandText, parameters, delegate(SqliteCommand cmd) { return cmd.ExecuteNonQuery(); });
        }

        public object ExecuteScalar(CommandType commandType, string commandText, QueryParameterCollection parameters)
        {
            return Run(commandType, commandText, parameters, delegate(SqliteCommand cmd) { return cmd.ExecuteScalar(); });
        }

        /// <summary>The reader needs the connection, so it is left open; the caller closes it.</summary>
        public IDataReader ExecuteReader(string sql)
        {
            Open();
            return CreateCommand(CommandType.Text, sql, null).ExecuteReader();
        }

        private object Run(CommandType commandType, string commandText, QueryParameterCollection parameters, Func<SqliteCommand, object> action)
        {
            bool opened = IsClosed;
            Open();
            try
            {
                using (SqliteCommand cmd = CreateCommand(commandType, commandText, parameters))
                {
                    return action(cmd);
                }
            }
            finally
            {
                if (opened)
                    Close();
            }
        }

        /// <summary>
        /// A stored procedure runs the statements that the application's procedure provider gives for it;
        /// other text is Transact-SQL and is turned into SQLite's dialect first.
        /// Every @name in the statements is bound from the parameters, without case; a missing one is NULL.
        /// </summary>
        private SqliteCommand CreateCommand(CommandType commandType, string commandText, QueryParameterCollection parameters)
        {
            string sql;
            if (commandType == CommandType.StoredProcedure)
            {
                if (property.Procedures == null)
                    throw new InvalidOperationException("No stored procedures are configured for '" + commandText + "'.");
                sql = property.Procedures.GetProcedureText(commandText, parameters ?? new QueryParameterCollection());
                if (sql == null)
                    throw new DataException("Could not find stored procedure '" + commandText + "'.");
            }
            else
            {
                sql = TransactSql.ToSqlite(commandText);
            }

            SqliteCommand cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            List<string> bound = new List<string>();
            foreach (Match m in ParameterName.Matches(sql))
            {
                if (m.Value[0] != '@' || bound.Contains(m.Value))
                    continue;
                bound.Add(m.Value);
                object value = parameters == null ? null : parameters[m.Value];
                cmd.Parameters.Add(new SqliteParameter(m.Value, value ?? DBNull.Value));
            }
            return cmd;
        }

        /// <summary>
        /// SQLite gives Int64 for computed integer columns (count, max...) where SQL Server gives int;
        /// such columns become Int32 when every value fits.
        /// </summary>
        private static DataSet WithSqlServerIntegers(DataSet ds)
        {
            DataSet result = new DataSet();
            foreach (DataTable table in ds.Tables)
            {
                DataTable copy = table.Clone();
                foreach (DataColumn column in copy.Columns)
                {
                    if (column.DataType == typeof(long) && FitsInt(table, column.Ordinal))
                        column.DataType = typeof(int);
                }
                foreach (DataRow row in table.Rows)
                    copy.Rows.Add(row.ItemArray);
                copy.AcceptChanges();
                result.Tables.Add(copy);
            }
            return result;
        }

        private static bool FitsInt(DataTable table, int ordinal)
        {
            foreach (DataRow row in table.Rows)
            {
                if (!row.IsNull(ordinal) && ((long)row[ordinal] < int.MinValue || (long)row[ordinal] > int.MaxValue))
                    return false;
            }
            return true;
        }
    }
}
