/*
 * Every call opens its own connection from the configured string and disposes it before returning,
 * so no connection or transaction spans two calls. Add and Update bind the model's values as @p
 * parameters. AddSQL, UpdateSQL and DeleteSQL build the same kind of statement as text, with the
 * values written in by Literal, and never run it. GetModel reads through GetList and copies the
 * first matching row onto a new model by property name.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Almetra.DAL
{
    /// <summary>
    /// Data access of the site on its SQLite database (appSettings "ConnectionString"): queries, and the
    /// rows of a table with one integer key, read into and written from the public properties of a model.
    /// </summary>
    public static class DbHelperOleDb
    {
        private static SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, IList<object> values)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < values.Count; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
                return Command(conn, sql, values).ExecuteScalar();
        }

        private static int Execute(string sql, IList<object> values)
        {
            using (SqliteConnection conn = Open())
                return Command(conn, sql, values).ExecuteNonQuery();
        }

        public static DataSet Query(string sql)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = Open())
                new SqliteDataAdapter(Command(conn, sql, new object[0])).Fill(ds, "ds");
            return ds;
        }

        /// <summary>The key after the largest one in the table (1 when it is empty).</summary>
        public static int GetMaxID(string key, string table)
        {
            object max = Scalar("select max(" + key + ") from " + table);
            // max() over an empty table gives NULL, which reads back as DBNull, so the first key
            // is 1; with keys 3 and 7 present the result is 8.
            return max == DBNull.Value ? 1 : Convert.ToInt32(max) + 1;
        }

        public static bool Exists(string table, string key, int id)
        {
            return Convert.ToInt32(Scalar("select count(1) from " + table + " where " + key + "=@p0", id)) > 0;
        }

        private static List<PropertyInfo> Columns(object model, string key)
        {
            List<PropertyInfo> columns = new List<PropertyInfo>();
            // Every public property except the one whose name equals key (a case-sensitive match)
            // becomes a column, in the order GetProperties returns them.
            foreach (PropertyInfo p in model.GetType().GetProperties())
                if (p.Name != key)
                    columns.Add(p);
            return columns;
        }

        /// <summary>A value written as a SQL literal.</summary>
        private static string Literal(object value)
        {
            // A string has each single quote doubled, so it's becomes 'it''s'; a DateTime gets a
            // fixed invariant pattern; anything else goes through invariant culture, so a decimal
            // 1.5 prints as 1.5 whatever the server culture.
            if (value == null)
                return "NULL";
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Inserts the model (its key given by the database) and returns the new key.</summary>
        public static int Add(string table, string key, object model)
        {
            List<PropertyInfo> columns = Columns(model, key);
            string[] names = new string[columns.Count], marks = new string[columns.Count];
            object[] values = new object[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                names[i] = columns[i].Name;
                marks[i] = "@p" + i;
                values[i] = columns[i].GetValue(model, null);
            }
            using (SqliteConnection conn = Open())
            {
                Command(conn, "insert into " + table + "(" + string.Join(",", names) + ") values (" + string.Join(",", marks) + ")", values).ExecuteNonQuery();
                // last_insert_rowid() belongs to the connection, so it must run on the same open
                // connection straight after the insert; it returns the rowid, which equals the key
                // when the key column is declared INTEGER PRIMARY KEY.
                return Convert.ToInt32(Command(conn, "select last_insert_rowid()", values).ExecuteScalar());
            }
        }

        /// <summary>The insert statement of the model, its values written out.</summary>
        public static string AddSQL(string table, string key, object model)
        {
            List<string> names = new List<string>(), values = new List<string>();
            foreach (PropertyInfo p in Columns(model, key))
            {
                names.Add(p.Name);
                values.Add(Literal(p.GetValue(model, null)));
            }
            return "insert into " + table + "(" + string.Join(",", names) + ") values (" + string.Join(",", values) + ")";
        }

        /// <summary>Writes every column of the model to the row with its key.</summary>
        public static void Update(string table, string key, object model)
        {
            List<string> sets = new List<string>();
            List<object> values = new List<object>();
            foreach (PropertyInfo p in Columns(model, key))
            {
                // The marker number is read from values.Count before the add, so the column at
                // position i gets @pi.
                sets.Add(p.Name + "=@p" + values.Count);
                values.Add(p.GetValue(model, null));
            }
            // The key value goes in last, so its marker number equals sets.Count: with three
            // columns written, the where clause uses @p3.
            values.Add(model.GetType().GetProperty(key).GetValue(model, null));
            Execute("update " + table + " set " + string.Join(",", sets) + " where " + key + "=@p" + sets.Count, values);
        }

        /// <summary>The update statement of the model, its values written out.</summary>
        public static string UpdateSQL(string table, string key, object model)
        {
            List<string> sets = new List<string>();
            foreach (PropertyInfo p in Columns(model, key))
                sets.Add(p.Name + "=" + Literal(p.GetValue(model, null)));
            return "update " + table + " set " + string.Join(",", sets) + " where " + key + "=" + Literal(model.GetType().GetProperty(key).GetValue(model, null));
        }

        public static void Delete(string table, string key, int id)
        {
            // The statement comes from DeleteSQL as text and runs with no parameters; the int id
            // is written out in decimal.
            Execute(DeleteSQL(table, key, id), new object[0]);
        }

        public static string DeleteSQL(string table, string key, int id)
        {
            return "delete from " + table + " where " + key + "=" + id;
        }

        /// <summary>The row with this key as a new model, null when there is none.</summary>
        public static T GetModel<T>(string table, string key, int id) where T : class, new()
        {
            DataTable rows = GetList(table, key + "=" + id).Tables[0];
            if (rows.Rows.Count == 0)
                return null;
            T model = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
                if (rows.Columns.Contains(p.Name) && rows.Rows[0][p.Name] != DBNull.Value)
                    p.SetValue(model, Convert.ChangeType(rows.Rows[0][p.Name], p.PropertyType), null);
            return model;
        }

        /// <summary>The rows of the table, those of the where clause when one is given.</summary>
        public static DataSet GetList(string table, string strWhere)
        {
            // A blank or whitespace-only strWhere reads the whole table; any other text is
            // appended after where exactly as given, and a null strWhere throws at Trim.
            return Query("select * from " + table + (strWhere.Trim() != "" ? " where " + strWhere : ""));
        }
    }
}
