using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace DAL.Database.SqlServe
{
    /// <summary>
    /// Maps a model class to the table of the same name, one column per public property. Rows are
    /// found by the Guid column. Column sets for updates and filters come as dictionaries whose keys
    /// are column names, or enum members (Model.ARule) named as the columns.
    /// </summary>
    public static class Table
    {
        public static bool Insert(object model)
        {
            PropertyInfo[] columns = Columns(model.GetType());
            string sql = "INSERT INTO [" + model.GetType().Name + "] ([" + string.Join("], [", columns.Select(c => c.Name))
                + "]) VALUES (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
            return Connection.Execute(sql, columns.Select(c => c.GetValue(model, null)).ToArray()) > 0;
        }

        public static bool Update(object model)
        {
            PropertyInfo[] columns = Columns(model.GetType()).Where(c => c.Name != "Guid").ToArray();
            Hashtable values = new Hashtable();
            foreach (PropertyInfo c in columns) values[c.Name] = c.GetValue(model, null);
            return Update(model.GetType(), values, (Guid)model.GetType().GetProperty("Guid").GetValue(model, null));
        }

        public static bool Update<T>(IDictionary values, Guid guid)
        {
            return Update(typeof(T), values, guid);
        }

        private static bool Update(Type type, IDictionary values, Guid guid)
        {
            if (values.Count == 0) return false;
            List<object> args = new List<object>();
            List<string> sets = new List<string>();
            foreach (DictionaryEntry e in values)
            {
                sets.Add("[" + e.Key + "] = @p" + args.Count);
                args.Add(e.Value);
            }
            args.Add(guid);
            return Connection.Execute("UPDATE [" + type.Name + "] SET " + string.Join(", ", sets) + " WHERE Guid = @p" + (args.Count - 1), args.ToArray()) > 0;
        }

        public static bool Delete<T>(Guid guid)
        {
            return Connection.Execute("DELETE FROM [" + typeof(T).Name + "] WHERE Guid = @p0", guid) > 0;
        }

        public static T Select<T>(Guid guid) where T : new()
        {
            DataTable table = Connection.Query("SELECT * FROM [" + typeof(T).Name + "] WHERE Guid = @p0", guid).Tables[0];
            return table.Rows.Count == 0 ? default(T) : Fill(new T(), table.Rows[0]);
        }

        /// <summary>
        /// Rows of T's table whose columns equal the given values (or one of them, for a list of
        /// values); null or empty values are left out of the filter.
        /// </summary>
        public static DataSet List<T>(IDictionary where)
        {
            List<object> args = new List<object>();
            List<string> terms = new List<string>();
            if (where != null)
                foreach (DictionaryEntry e in where)
                {
                    if (e.Value == null || e.Value as string == string.Empty) continue;
                    if (e.Value is IEnumerable && !(e.Value is string))
                    {
                        terms.Add(In("[" + e.Key + "]", (IEnumerable)e.Value, args));
                        continue;
                    }
                    terms.Add("[" + e.Key + "] = @p" + args.Count);
                    args.Add(e.Value);
                }
            string sql = "SELECT * FROM [" + typeof(T).Name + "]" + (terms.Count > 0 ? " WHERE " + string.Join(" AND ", terms) : "");
            DataSet set = Connection.Query(sql, args.ToArray());
            set.Tables[0].TableName = typeof(T).Name;
            return set;
        }

        /// <summary>
        /// "column IN (@pN, ...)" for the values, which are appended to args; no values match no row.
        /// </summary>
        public static string In(string column, IEnumerable values, List<object> args)
        {
            List<string> names = new List<string>();
            foreach (object value in values)
            {
                names.Add("@p" + args.Count);
                args.Add(value);
            }
            return names.Count == 0 ? "0 = 1" : column + " IN (" + string.Join(", ", names) + ")";
        }

        /// <summary>
        /// A copy of the table whose named columns hold decimals (SQLite hands sums and other
        /// computed columns back as double or long).
        /// </summary>
        public static DataTable Decimal(DataTable table, params string[] columns)
        {
            DataTable typed = table.Clone();
            foreach (string column in columns) typed.Columns[column].DataType = typeof(decimal);
            foreach (DataRow row in table.Rows) typed.ImportRow(row);
            return typed;
        }

        public static List<T> Rows<T>(DataTable table) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in table.Rows) list.Add(Fill(new T(), row));
            return list;
        }

        public static T Fill<T>(T model, DataRow row)
        {
            foreach (PropertyInfo c in Columns(model.GetType()))
            {
                if (!row.Table.Columns.Contains(c.Name) || row.IsNull(c.Name)) continue;
                object value = row[c.Name];
                Type type = Nullable.GetUnderlyingType(c.PropertyType) ?? c.PropertyType;
                if (type == typeof(Guid)) value = value is Guid ? value : (value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString()));
                else if (type.IsEnum) value = Enum.ToObject(type, Convert.ToInt32(value));
                else value = Convert.ChangeType(value, type);
                c.SetValue(model, value, null);
            }
            return model;
        }

        /// <summary>
        /// Copies the column values of source into the same-named properties of target.
        /// </summary>
        public static void Copy(object source, object target)
        {
            foreach (PropertyInfo c in Columns(source.GetType()))
            {
                PropertyInfo t = target.GetType().GetProperty(c.Name);
                if (t != null && t.CanWrite && t.PropertyType.IsAssignableFrom(c.PropertyType))
                    t.SetValue(target, c.GetValue(source, null), null);
            }
        }

        private static PropertyInfo[] Columns(Type type)
        {
            return type.GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsColumn(p.PropertyType)).ToArray();
        }

        private static bool IsColumn(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(byte[]);
        }
    }
}
