using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using DAL.Database;

namespace SQLServerImp
{
    /// <summary>
    /// A WHERE clause of the CRM data access built from the filters a caller set, its values sent
    /// as @p0, @p1... parameters; and the conversions its queries share.
    /// </summary>
    internal class CRMSql
    {
        private readonly List<string> terms = new List<string>();
        private readonly List<object> args = new List<object>();

        /// <summary>
        /// Adds a term whose {0}, {1}... stand for the given values.
        /// </summary>
        public CRMSql Where(string term, params object[] values)
        {
            terms.Add(string.Format(term, values.Select(Param).ToArray()));
            return this;
        }

        /// <summary>
        /// column IN (values); an empty list matches nothing.
        /// </summary>
        public CRMSql In(string column, IEnumerable values)
        {
            string[] names = values.Cast<object>().Select(Param).ToArray();
            terms.Add(names.Length == 0 ? "0 = 1" : column + " IN (" + string.Join(", ", names) + ")");
            return this;
        }

        public DataSet Query(string select, string tail)
        {
            return Connection.Query(select + (terms.Count > 0 ? " WHERE " + string.Join(" AND ", terms) : "") + " " + tail, args.ToArray());
        }

        /// <summary>
        /// A DELETE or UPDATE of the rows the terms find.
        /// </summary>
        public int Execute(string statement)
        {
            return Connection.Execute(statement + " WHERE " + string.Join(" AND ", terms), args.ToArray());
        }

        /// <summary>
        /// Sets the columns (keys) to the values in the rows the terms find.
        /// </summary>
        public int Update(string table, IDictionary columns)
        {
            if (columns.Count == 0) return 0;
            List<string> sets = new List<string>();
            foreach (DictionaryEntry e in columns) sets.Add("[" + e.Key + "] = " + Param(e.Value));
            return Execute("UPDATE [" + table + "] SET " + string.Join(", ", sets));
        }

        /// <summary>
        /// The parameter name of a value used outside the WHERE clause.
        /// </summary>
        public string Param(object value)
        {
            args.Add(value);
            return "@p" + (args.Count - 1);
        }

        /// <summary>
        /// Terms from a rule table (Model.ARule keys): StartTime and EndTime bound the time column
        /// (DateTime.MinValue: no bound), the other keys are columns of the prefixed table.
        /// </summary>
        public static CRMSql Filter(IDictionary where, string prefix, string time)
        {
            CRMSql q = new CRMSql();
            foreach (DictionaryEntry e in where)
            {
                string key = e.Key.ToString();
                if (key != "StartTime" && key != "EndTime")
                    q.Where(prefix + "[" + key + "] = {0}", e.Value);
                else if (!DateTime.MinValue.Equals(e.Value))
                    q.Where(prefix + time + (key == "StartTime" ? " >= {0}" : " <= {0}"), e.Value);
            }
            return q;
        }

        /// <summary>
        /// Terms of the CRM order reports: keys orderstart, orderend, orderstatus, and crmguid,
        /// the manager, whose term is given; the prefix names the order table.
        /// </summary>
        public static CRMSql Report(IDictionary<string, object> dic, string prefix, string manager)
        {
            CRMSql q = new CRMSql();
            object v;
            if (dic == null) return q;
            if (dic.TryGetValue("orderstart", out v) && v != null) q.Where(prefix + ".CreateTime >= {0}", System.Convert.ToDateTime(v));
            if (dic.TryGetValue("orderend", out v) && v != null) q.Where(prefix + ".CreateTime <= {0}", System.Convert.ToDateTime(v));
            if (dic.TryGetValue("orderstatus", out v) && v + string.Empty != string.Empty) q.In(prefix + ".Status", Ints(v));
            if (dic.TryGetValue("crmguid", out v) && v + string.Empty != string.Empty) q.Where(manager, new Guid(v.ToString()));
            return q;
        }

        /// <summary>
        /// The values of a list of quoted SQL literals such as 'a','b''c'.
        /// </summary>
        public static string[] Literals(object list)
        {
            return Regex.Matches(list + string.Empty, "'((?:[^']|'')*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("''", "'")).ToArray();
        }

        /// <summary>
        /// Status codes given as one number, a comma-separated text or a list.
        /// </summary>
        public static int[] Ints(object value)
        {
            IEnumerable list = value as string == null ? value as IEnumerable : null;
            return (list != null ? list.Cast<object>().Select(v => v + string.Empty) : (value + string.Empty).Split(','))
                .Where(v => v.Trim() != string.Empty).Select(v => int.Parse(v.Trim())).ToArray();
        }

        /// <summary>
        /// " LIMIT ... OFFSET ..." for a 1-based page; no page size means every row.
        /// </summary>
        public static string Page(int index, int size)
        {
            return size <= 0 ? string.Empty : " LIMIT " + size + " OFFSET " + (Math.Max(index, 1) - 1) * size;
        }

        /// <summary>
        /// A copy of the table whose computed columns (counts, sums, MIN/MAX of times) take the
        /// types callers read them as; given as name, type pairs.
        /// </summary>
        public static DataTable Retype(DataTable source, params object[] columns)
        {
            DataTable table = source.Clone();
            for (int i = 0; i < columns.Length; i += 2) table.Columns[(string)columns[i]].DataType = (Type)columns[i + 1];
            foreach (DataRow row in source.Rows) table.Rows.Add(row.ItemArray);
            return table;
        }

        public static DataSet Set(params DataTable[] tables)
        {
            DataSet set = new DataSet();
            foreach (DataTable table in tables)
            {
                DataTable own = table.DataSet == null ? table : table.Copy();
                own.TableName = "Table" + set.Tables.Count;
                set.Tables.Add(own);
            }
            return set;
        }

        /// <summary>
        /// The values keyed by column: keys named otherwise in the callers' rules are renamed.
        /// </summary>
        public static Hashtable Columns(IDictionary values, IDictionary<string, string> names)
        {
            Hashtable columns = new Hashtable();
            foreach (DictionaryEntry e in values)
            {
                string key = e.Key.ToString();
                columns[names.ContainsKey(key) ? names[key] : key] = e.Value;
            }
            return columns;
        }
    }
}
