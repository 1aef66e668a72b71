using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace DAL.Database.SqlServe
{
    /// <summary>
    /// Builds the WHERE clause of the data access's statements, its values sent as @p0, @p1...
    /// parameters, and runs them. A term's {0}, {1}... stand for its values; a list value makes an
    /// IN list (an empty list matches nothing); null, DBNull and empty values add no term. Filter
    /// tables are keyed by column names or ARule members. Also the typing of SQLite's computed
    /// columns and the paging that the data access shares.
    /// </summary>
    internal class Sql
    {
        private readonly List<string> terms = new List<string>();
        private readonly List<object> args;

        internal Sql() : this(new List<object>()) { }

        /// <summary>The values follow those that the caller's own SQL has put in args.</summary>
        internal Sql(List<object> args)
        {
            this.args = args;
        }

        /// <summary>Adds a term whose {0}, {1}... stand for the values.</summary>
        internal Sql And(string term, params object[] values)
        {
            terms.Add(string.Format(term, values.Select(Param).ToArray()));
            return this;
        }

        /// <summary>
        /// Adds the term when the value is set; a list value turns "= {0}" into "IN ({0})". Text
        /// " = {0}" and " IN ({0})" compare without case, as SQL Server does.
        /// </summary>
        internal Sql AndIf(string term, object value)
        {
            if (value == null || value is DBNull || value as string == string.Empty) return this;
            if (Text(value) && !term.Contains(" COLLATE ")) term = term.Replace(" = {0}", " COLLATE NOCASE = {0}").Replace(" IN ({0})", " COLLATE NOCASE IN ({0})");
            IEnumerable list = value is string ? null : value as IEnumerable;
            return list == null ? And(term, value) : List(term.Replace("= {0}", "IN ({0})"), list);
        }

        /// <summary>Adds a term whose {0} stands for the list's values, or the other term when the list is empty.</summary>
        internal Sql List(string term, IEnumerable values, string empty = "0 = 1")
        {
            string[] names = values.Cast<object>().Select(Param).ToArray();
            terms.Add(names.Length == 0 ? empty : string.Format(term, string.Join(", ", names)));
            return this;
        }

        /// <summary>column IN (values), or NOT IN, text compared without case; a null list adds nothing.</summary>
        internal Sql In(string column, IEnumerable values, bool not = false)
        {
            return values == null ? this : List(column + (Text(values) ? " COLLATE NOCASE" : "") + (not ? " NOT IN ({0})" : " IN ({0})"), values, not ? "1 = 1" : "0 = 1");
        }

        /// <summary>Whether the value is text, or a list of text.</summary>
        private static bool Text(object value)
        {
            IEnumerable list = value is string ? null : value as IEnumerable;
            return list == null ? value is string : list.Cast<object>().Any() && list.Cast<object>().All(v => v is string);
        }

        /// <summary>
        /// column op value, text compared without case as SQL Server does; a list (not a string)
        /// gives IN (...), and an empty one, as a null or empty value, adds no term.
        /// </summary>
        internal Sql Add(string column, string op, object value)
        {
            IEnumerable list = value is string ? null : value as IEnumerable;
            if (list != null && !list.Cast<object>().Any()) return this;
            bool text = list == null ? value is string && op != "LIKE" : list.Cast<object>().All(v => v is string);
            return AndIf(column + (text ? " COLLATE NOCASE " : " ") + op + " {0}", value);
        }

        /// <summary>column LIKE %value%; a null or empty value adds no term.</summary>
        internal Sql Like(string column, object value)
        {
            return value == null || value.ToString() == string.Empty ? this : And(column + " LIKE {0}", "%" + value + "%");
        }

        /// <summary>
        /// A term a set entry: the one that the pairs (key, term) give its key (case aside), else
        /// "[key] = {0}"; a key paired with null adds none.
        /// </summary>
        internal Sql Equal(IDictionary where, params string[] pairs)
        {
            if (where != null)
                foreach (DictionaryEntry e in where)
                {
                    int i = 0;
                    while (i + 1 < pairs.Length && !string.Equals(pairs[i], e.Key.ToString(), StringComparison.OrdinalIgnoreCase)) i += 2;
                    if (i + 1 >= pairs.Length) AndIf("[" + e.Key + "] = {0}", e.Value);
                    else if (pairs[i + 1] != null) AndIf(pairs[i + 1], e.Value);
                }
            return this;
        }

        /// <summary>Equal terms for the listed keys that the set holds.</summary>
        internal Sql Pick(IDictionary where, params string[] keys)
        {
            Hashtable picked = new Hashtable();
            foreach (string key in keys)
                if (where != null && where.Contains(key)) picked[key] = where[key];
            return Equal(picked);
        }

        /// <summary>The start (StartTime, TimeStart, TimeBegin, BeginTime, st) and end (EndTime,
        /// TimeEnd, et) entries of the set bound the column.</summary>
        internal Sql Range(string column, IDictionary where)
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
        internal Sql Servers(string column, IEnumerable codes)
        {
            return codes == null || codes is string ? (codes == null ? this : Servers(column, new string[] { (string)codes }))
                : List("(LOWER(" + column + ") IN ({0}) OR LOWER(SUBSTR(" + column + ", 1, 3)) IN ({0}))", Lower(codes));
        }

        /// <summary>Site marks as the operators' lists hold them (lower case). A null list adds nothing.</summary>
        internal Sql Sites(string column, IEnumerable marks)
        {
            return marks == null || marks is string ? (marks == null ? this : Sites(column, new string[] { (string)marks }))
                : List("LOWER(" + column + ") IN ({0})", Lower(marks));
        }

        private static List<string> Lower(IEnumerable values)
        {
            List<string> list = new List<string>();
            foreach (object v in values) list.Add(v == null ? null : v.ToString().ToLower());
            return list;
        }

        /// <summary>The parameter name of a value (one used outside the WHERE clause, too).</summary>
        internal string Param(object value)
        {
            args.Add(value);
            return "@p" + (args.Count - 1);
        }

        internal string Where
        {
            get { return terms.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", terms); }
        }

        /// <summary>Runs select + WHERE + tail.</summary>
        internal DataSet Query(string select, string tail = "")
        {
            return Connection.Query(select + Where + " " + tail, args.ToArray());
        }

        /// <summary>Query, its sums and counts typed as the callers cast them (see Typed).</summary>
        internal DataSet Set(string select, string tail = "")
        {
            DataSet set = Query(select, tail);
            foreach (DataTable t in set.Tables) Typed(t);
            return set;
        }

        internal DataTable Table(string select, string tail = "")
        {
            return Set(select, tail).Tables[0];
        }

        internal int Execute(string statement)
        {
            return Connection.Execute(statement + Where, args.ToArray());
        }

        /// <summary>Sets the columns named by the keys to the values, in the rows of the terms.</summary>
        internal int Update(string table, IDictionary values)
        {
            List<string> sets = new List<string>();
            foreach (DictionaryEntry e in values) sets.Add("[" + e.Key + "] = " + Param(e.Value));
            return sets.Count == 0 ? 0 : Execute("UPDATE [" + table + "] SET " + string.Join(", ", sets));
        }

        /// <summary>
        /// One page (index from 0; size 0: every row) of "select from" with the terms, and the
        /// number of all the rows that match.
        /// </summary>
        internal DataSet Page(string select, string from, string order, int size, int index, out int records)
        {
            records = Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) " + from + Where, args.ToArray()));
            return Query(select + " " + from, "ORDER BY " + order + Limit(size, index));
        }

        internal static int Pages(int records, int size)
        {
            return size > 0 ? (records + size - 1) / size : (records > 0 ? 1 : 0);
        }

        /// <summary>" LIMIT ... OFFSET ..." for a page (from 0); no size: every row.</summary>
        internal static string Limit(int size, int index)
        {
            return size <= 0 ? string.Empty : " LIMIT " + size + " OFFSET " + Math.Max(index, 0) * size;
        }

        /// <summary>
        /// Turns the named columns of the table to the type, in place (SQLite hands computed columns
        /// back as long, double or text); with no column named, every double column turns decimal
        /// and every long column int.
        /// </summary>
        internal static DataTable Typed(DataTable table, Type type, params string[] columns)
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

        internal static DataTable Typed(DataTable table)
        {
            foreach (DataColumn c in table.Columns.Cast<DataColumn>().ToArray())
                if (c.DataType == typeof(double)) Typed(table, typeof(decimal), c.ColumnName);
                else if (c.DataType == typeof(long)) Typed(table, typeof(int), c.ColumnName);
            return table;
        }

        /// <summary>The values keyed by column: a key that the pairs (key, column) name is renamed (case aside).</summary>
        internal static Hashtable Columns(IDictionary values, params string[] renames)
        {
            Hashtable columns = new Hashtable();
            foreach (DictionaryEntry e in values)
            {
                string column = e.Key.ToString();
                for (int i = 0; i + 1 < renames.Length; i += 2)
                    if (string.Equals(renames[i], column, StringComparison.OrdinalIgnoreCase)) { column = renames[i + 1]; break; }
                columns[column] = e.Value;
            }
            return columns;
        }

        /// <summary>The values of a list of quoted SQL literals such as 'a','b''c'.</summary>
        internal static string[] Literals(object list)
        {
            return Regex.Matches(list + string.Empty, "'((?:[^']|'')*)'").Cast<Match>().Select(m => m.Groups[1].Value.Replace("''", "'")).ToArray();
        }

        /// <summary>The trimmed parts of "1,2,3", or the items of a list, as text.</summary>
        internal static string[] Split(object value)
        {
            IEnumerable list = value as string == null ? value as IEnumerable : null;
            return (list != null ? list.Cast<object>().Select(v => v + string.Empty) : (value + string.Empty).Split(','))
                .Select(s => s.Trim()).Where(s => s != string.Empty).ToArray();
        }
    }
}
