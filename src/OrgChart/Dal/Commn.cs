using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Mono.Data.Sqlite;
using Model;

namespace Dal
{
    /// <summary>
    /// The connection to the part's database that the Bll lookups run their own SQL on, and the
    /// entity reading/writing of the services: each private field of an entity is the column of
    /// the same name, as the Bll lookups fill them.
    /// </summary>
    public class Commn : IDisposable
    {
        private SqliteConnection con;

        public SqliteConnection getcon()
        {
            con = DBHelper.Open();
            return con;
        }

        public void Dispose()
        {
            if (con != null)
                con.Dispose();
        }

        private static FieldInfo[] Fields(Type type)
        {
            return type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>The rows of the table (all, or the one with this id) as entities.</summary>
        public static List<T> Search<T>(string table, int? id) where T : new()
        {
            DataTable rows = id == null ? DBHelper.GetDataTable("select * from " + table)
                : DBHelper.GetDataTable("select * from " + table + " where id = @p0", id);
            List<T> list = new List<T>();
            foreach (DataRow row in rows.Rows)
            {
                T el = new T();
                foreach (FieldInfo f in Fields(typeof(T)))
                    if (!Convert.IsDBNull(row[f.Name]))
                        f.SetValue(el, Convert.ChangeType(row[f.Name], f.FieldType));
                list.Add(el);
            }
            return list;
        }

        /// <summary>Inserts the entity (增加) or updates its row by id (修改); returns the rows changed.</summary>
        public static int NonSearch(string table, object el, des type)
        {
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            foreach (FieldInfo f in Fields(el.GetType()))
                if (f.Name != "id")
                {
                    names.Add(f.Name);
                    values.Add(f.GetValue(el));
                }
            string[] sets = new string[names.Count];
            for (int i = 0; i < sets.Length; i++)
                sets[i] = type == des.增加 ? "@p" + i : names[i] + " = @p" + i;
            if (type == des.增加)
                return DBHelper.ExecuteCommand("insert into " + table + " (" + string.Join(", ", names) + ") values (" + string.Join(", ", sets) + ")", values.ToArray());
            values.Add(el.GetType().GetField("id", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(el));
            return DBHelper.ExecuteCommand("update " + table + " set " + string.Join(", ", sets) + " where id = @p" + names.Count, values.ToArray());
        }
    }
}
