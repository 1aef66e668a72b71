using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL.Database;

namespace SQLServerImp
{
    /// <summary>
    /// SQL pieces shared by the sale-side data access. The BLL hands over hashtables keyed by
    /// ARule / Value enum members; a term maps such a key to SQL where {0} stands for the value
    /// (a list value becomes "@p1, @p2, ..."). Keys without a term are taken as column names.
    /// Null and empty values add no filter.
    /// </summary>
    internal static class SaleSql
    {
        public static string Where(IDictionary filter, List<object> args, params string[] terms)
        {
            List<string> parts = new List<string>();
            if (filter != null)
                foreach (DictionaryEntry e in filter)
                {
                    if (e.Value == null || e.Value as string == string.Empty) continue;
                    string key = e.Key.ToString();
                    string term = null;
                    bool known = false;
                    for (int i = 0; i + 1 < terms.Length; i += 2)
                        if (string.Equals(terms[i], key, StringComparison.OrdinalIgnoreCase)) { term = terms[i + 1]; known = true; break; }
                    if (known && term == null) continue;
                    IEnumerable list = e.Value is string ? null : e.Value as IEnumerable;
                    if (term == null) term = "[" + key + "]" + (list != null ? " IN ({0})" : " = {0}");
                    List<string> names = new List<string>();
                    foreach (object v in list ?? new object[] { e.Value })
                    {
                        names.Add("@p" + args.Count);
                        args.Add(v);
                    }
                    parts.Add(names.Count == 0 ? "0 = 1" : string.Format(term, string.Join(", ", names)));
                }
            return parts.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", parts);
        }

        /// <summary>
        /// Updates the row of the table by its Guid; renames map a key to the column it names.
        /// </summary>
        public static bool Update(string table, IDictionary values, Guid guid, params string[] renames)
        {
            List<object> args = new List<object>();
            List<string> sets = new List<string>();
            foreach (DictionaryEntry e in values)
            {
                string column = e.Key.ToString();
                for (int i = 0; i + 1 < renames.Length; i += 2)
                    if (string.Equals(renames[i], column, StringComparison.OrdinalIgnoreCase)) { column = renames[i + 1]; break; }
                sets.Add("[" + column + "] = @p" + args.Count);
                args.Add(e.Value);
            }
            if (sets.Count == 0) return false;
            args.Add(guid);
            return Connection.Execute("UPDATE [" + table + "] SET " + string.Join(", ", sets) + " WHERE Guid = @p" + (args.Count - 1), args.ToArray()) > 0;
        }

        /// <summary>
        /// Runs "SELECT columns FROM ... ORDER BY ..." for one page (index from 0; a size of 0
        /// gives all rows) and reports the number of rows and of pages.
        /// </summary>
        public static DataSet Page(string columns, string from, string order, List<object> args, int pageSize, int pageIndex, out int recordcount, out int pagecount)
        {
            recordcount = Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) " + from, args.ToArray()));
            pagecount = pageSize > 0 ? (recordcount + pageSize - 1) / pageSize : (recordcount > 0 ? 1 : 0);
            string sql = "SELECT " + columns + " " + from + " ORDER BY " + order;
            if (pageSize > 0) sql += " LIMIT " + pageSize + " OFFSET " + (Math.Max(pageIndex, 0) * pageSize);
            return Connection.Query(sql, args.ToArray());
        }

        public static DataTable Table(string sql, List<object> args)
        {
            return Connection.Query(sql, args.ToArray()).Tables[0];
        }

        /// <summary>
        /// SQLite gives computed columns the type of their value (Int64, Double); the readers
        /// cast them to the types named here.
        /// </summary>
        public static DataTable Typed(DataTable table, Type type, params string[] columns)
        {
            foreach (string name in columns)
            {
                DataColumn old = table.Columns[name];
                if (old == null || old.DataType == type) continue;
                DataColumn column = new DataColumn(name + "\u0001", type);
                table.Columns.Add(column);
                foreach (DataRow row in table.Rows)
                    if (!row.IsNull(old)) row[column] = Convert.ChangeType(row[old], type);
                int ordinal = old.Ordinal;
                table.Columns.Remove(old);
                column.ColumnName = name;
                column.SetOrdinal(ordinal);
            }
            table.AcceptChanges();
            return table;
        }

        /// <summary>Splits "1,2,3" into its trimmed parts.</summary>
        public static string[] Split(object value)
        {
            return value == null ? new string[0] : value.ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
        }
    }
}
