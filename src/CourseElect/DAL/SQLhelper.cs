using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DAL
{
    /// <summary>
    /// Data helper of the course-selection layer over its SQLite database (appSettings "ConnectionString").
    /// The int argument of each call is the CommandType of the statement (1 = Text).
    /// </summary>
    public class SQLhelper
    {
        private SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            conn.Open();
            return conn;
        }

        private SqliteCommand Command(SqliteConnection conn, string sql, int type)
        {
            SqliteCommand cmd = conn.CreateCommand();
            // T-SQL allows "delete T where ..."; SQLite needs "delete from T"
            cmd.CommandText = Regex.Replace(sql, @"^\s*delete\s+(?!from\s)", "delete from ", RegexOptions.IgnoreCase);
            // a date written as Convert.ToString(DateTime) is stored as 'yyyy-MM-dd HH:mm:ss', so that it sorts as a date
            // (SQL Server's datetime columns parsed it)
            cmd.CommandText = Regex.Replace(cmd.CommandText, "'(?:[^']|'')*'", m => DateTime.TryParseExact(m.Value.Trim('\''), "G", CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date)
                ? "'" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'" : m.Value);
            cmd.CommandType = (CommandType)type;
            return cmd;
        }

        private int Execute(string sql, int type)
        {
            using (SqliteConnection conn = Open())
                return Command(conn, sql, type).ExecuteNonQuery();
        }

        public int Insert(string sql, int type)
        {
            return Execute(sql, type);
        }

        public int Update(string sql, int type)
        {
            return Execute(sql, type);
        }

        public int Delete(string sql, int type)
        {
            return Execute(sql, type);
        }

        /// <summary>Inserts one row: fields[i] takes values[i].</summary>
        public int Insert(string table, string[] fields, string[] values)
        {
            using (SqliteConnection conn = Open())
            {
                SqliteCommand cmd = Command(conn, "", 1);
                string[] names = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    names[i] = "@p" + i;
                    cmd.Parameters.AddWithValue(names[i], values[i]);
                }
                cmd.CommandText = "insert into [" + table + "] ([" + string.Join("],[", fields) + "]) values (" + string.Join(",", names) + ")";
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Sets fields[i] to values[i] on the rows of the where clause; true when a row changed.</summary>
        public bool UpdateData(string table, string[] fields, string[] values, string where)
        {
            using (SqliteConnection conn = Open())
            {
                SqliteCommand cmd = Command(conn, "", 1);
                string[] sets = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    sets[i] = "[" + fields[i] + "]=@p" + i;
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                cmd.CommandText = "update [" + table + "] set " + string.Join(",", sets) + " where " + where;
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>The first value of the first row as an int; 0 when there is no row.</summary>
        public int GetCount(string sql, int type)
        {
            using (SqliteConnection conn = Open())
            {
                object value = Command(conn, sql, type).ExecuteScalar();
                return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
            }
        }

        /// <summary>The first value of the first row.</summary>
        public object GetObject(string sql, int type)
        {
            using (SqliteConnection conn = Open())
                return Command(conn, sql, type).ExecuteScalar();
        }

        /// <summary>The first row as a new object of the named model class (null when there is no row).</summary>
        public object GetObject(string sql, int type, string className)
        {
            DataTable table = GetDataSet(sql, type).Tables[0];
            if (table.Rows.Count == 0)
                return null;
            Type model = Type.GetType(className, true);
            object obj = Activator.CreateInstance(model);
            foreach (DataColumn col in table.Columns)
            {
                PropertyInfo prop = model.GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                object value = table.Rows[0][col];
                if (prop != null && value != DBNull.Value)
                    prop.SetValue(obj, Convert.ChangeType(value, prop.PropertyType), null);
            }
            return obj;
        }

        public DataSet GetDataSet(string sql, int type)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = Open())
                new SqliteDataAdapter(Command(conn, sql, type)).Fill(ds);
            return ds;
        }

        /// <summary>One page (CurrentPageIndex from 0) of the rows.</summary>
        public DataSet GetDataSet(int PageSize, int CurrentPageIndex, string sql, int type)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = Open())
                new SqliteDataAdapter(Command(conn, sql, type)).Fill(ds, PageSize * CurrentPageIndex, PageSize, "Table");
            return ds;
        }
    }
}
