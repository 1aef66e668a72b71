using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database;

namespace SQLServerImp
{
    /// <summary>
    /// Builds the WHERE part of the system area's queries with its values as @p0, @p1...: terms
    /// with values, value lists as IN (...), equal-column filters from keyed tables. Sums and counts
    /// come back from SQLite as double and long; the results turn them into decimal and int, as
    /// the callers cast them.
    /// </summary>
    internal class SysSql
    {
        private readonly List<object> args = new List<object>();
        private readonly List<string> terms = new List<string>();

        /// <summary>Adds a term whose {0}, {1}... stand for the values.</summary>
        internal SysSql And(string term, params object[] values)
        {
            terms.Add(string.Format(term, Params(values)));
            return this;
        }

        /// <summary>Adds the term only when the value is set (not null, empty or DBNull).</summary>
        internal SysSql AndIf(string term, object value)
        {
            return value == null || value is DBNull || value as string == string.Empty ? this : And(term, value);
        }

        /// <summary>column IN (values), or NOT IN; a null list adds nothing, an empty one matches
        /// nothing (NOT IN: everything).</summary>
        internal SysSql In(string column, IEnumerable values, bool not = false)
        {
            return values == null ? this : AndList(column + (not ? " NOT IN ({0})" : " IN ({0})"), values, not ? "1 = 1" : "0 = 1");
        }

        /// <summary>Adds a term whose {0} stands for the list's values, or the other term when the
        /// list is empty.</summary>
        internal SysSql AndList(string term, IEnumerable values, string empty = "0 = 1")
        {
            List<object> list = new List<object>();
            foreach (object v in values) list.Add(v);
            terms.Add(list.Count == 0 ? empty : string.Format(term, string.Join(", ", Params(list.ToArray()))));
            return this;
        }

        /// <summary>One "[key] = value" term a set entry; a list value gives IN.</summary>
        internal SysSql Equal(IDictionary where)
        {
            if (where != null)
                foreach (DictionaryEntry e in where)
                {
                    if (e.Value is IEnumerable && !(e.Value is string)) In("[" + e.Key + "]", (IEnumerable)e.Value);
                    else AndIf("[" + e.Key + "] = {0}", e.Value);
                }
            return this;
        }

        /// <summary>Equal-column terms for the listed keys that the set holds, as prefix + key.</summary>
        internal SysSql Equal(IDictionary where, string prefix, params string[] keys)
        {
            Hashtable picked = new Hashtable();
            foreach (string key in keys)
                if (where != null && where.Contains(key)) picked[key] = where[key];
            foreach (DictionaryEntry e in picked)
            {
                if (e.Value is IEnumerable && !(e.Value is string)) In(prefix + e.Key, (IEnumerable)e.Value);
                else AndIf(prefix + e.Key + " = {0}", e.Value);
            }
            return this;
        }

        /// <summary>The start (StartTime, TimeStart, TimeBegin, BeginTime, st) and end (EndTime,
        /// TimeEnd, et) entries of the set bound the column.</summary>
        internal SysSql Range(string column, IDictionary where)
        {
            if (where != null)
                foreach (DictionaryEntry e in where)
                {
                    string key = e.Key.ToString().ToLower();
                    if (key == "starttime" || key == "timestart" || key == "timebegin" || key == "begintime" || key == "st") AndIf(column + " >= {0}", e.Value);
                    else if (key == "endtime" || key == "timeend" || key == "et") AndIf(column + " <= {0}", e.Value);
                }
            return this;
        }

        /// <summary>Server codes as the operators' lists hold them: lower case, and a game's code
        /// standing for all its servers. A null list adds nothing.</summary>
        internal SysSql Servers(string column, IEnumerable codes)
        {
            return codes == null || codes is string ? (codes == null ? this : Servers(column, new string[] { (string)codes }))
                : AndList("(LOWER(" + column + ") IN ({0}) OR LOWER(SUBSTR(" + column + ", 1, 3)) IN ({0}))", Lower(codes));
        }

        /// <summary>Site marks as the operators' lists hold them (lower case). A null list adds nothing.</summary>
        internal SysSql Sites(string column, IEnumerable marks)
        {
            return marks == null || marks is string ? (marks == null ? this : Sites(column, new string[] { (string)marks }))
                : AndList("LOWER(" + column + ") IN ({0})", Lower(marks));
        }

        private static List<string> Lower(IEnumerable values)
        {
            List<string> list = new List<string>();
            foreach (object v in values) list.Add(v == null ? null : v.ToString().ToLower());
            return list;
        }

        internal string Where
        {
            get { return terms.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", terms); }
        }

        internal object[] Args
        {
            get { return args.ToArray(); }
        }

        /// <summary>Runs select + WHERE + tail.</summary>
        internal DataSet Set(string select, string tail = "")
        {
            DataSet set = new DataSet();
            foreach (DataTable t in Connection.Query(select + Where + " " + tail, Args).Tables) set.Tables.Add(Typed(t));
            return set;
        }

        internal DataTable Table(string select, string tail = "")
        {
            return Set(select, tail).Tables[0];
        }

        internal int Execute(string sql)
        {
            return Connection.Execute(sql + Where, Args);
        }

        /// <summary>Sets the columns named by the keys to the values, in the rows of the filter.</summary>
        internal int Update(string table, IDictionary values)
        {
            List<string> sets = new List<string>();
            foreach (DictionaryEntry e in values) sets.Add("[" + e.Key + "] = " + Params(new object[] { e.Value })[0]);
            return sets.Count == 0 ? 0 : Connection.Execute("UPDATE " + table + " SET " + string.Join(", ", sets) + Where, Args);
        }

        private string[] Params(object[] values)
        {
            string[] names = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                names[i] = "@p" + args.Count;
                args.Add(values[i]);
            }
            return names;
        }

        /// <summary>The table with its double columns as decimal and its long columns as int.</summary>
        internal static DataTable Typed(DataTable table)
        {
            DataTable typed = table.Clone();
            foreach (DataColumn c in typed.Columns)
            {
                if (c.DataType == typeof(double)) c.DataType = typeof(decimal);
                else if (c.DataType == typeof(long)) c.DataType = typeof(int);
            }
            foreach (DataRow row in table.Rows) typed.ImportRow(row);
            typed.AcceptChanges();
            return typed;
        }
    }
}
