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
            return new Sql().And("Guid = {0}", guid).Update(type.Name, values) > 0;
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
            DataSet set = new Sql().Equal(where).Query("SELECT * FROM [" + typeof(T).Name + "]");
            set.Tables[0].TableName = typeof(T).Name;
            return set;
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
