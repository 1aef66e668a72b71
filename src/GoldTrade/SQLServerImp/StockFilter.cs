using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database;

namespace SQLServerImp
{
    /// <summary>
    /// The WHERE clause of the stock, storage and peer-site queries, built from a filter table whose
    /// keys are column names or ARule members. A key named in the term pairs is written as its SQL
    /// term, "{0}" standing for the value; any other key as "[key] = value". A list value becomes an
    /// IN test (an empty list matches nothing); null values and empty strings add no term.
    /// </summary>
    internal sealed class StockFilter
    {
        private readonly List<string> terms = new List<string>();
        private readonly List<object> values = new List<object>();

        public StockFilter(IDictionary where, params string[] termpairs)
        {
            if (where == null) return;
            foreach (DictionaryEntry e in where)
            {
                int i = Array.IndexOf(termpairs, e.Key.ToString());
                Add(i >= 0 && i % 2 == 0 ? termpairs[i + 1] : "[" + e.Key + "] = {0}", e.Value);
            }
        }

        public StockFilter Add(string term, object value)
        {
            if (value == null || value as string == string.Empty) return this;
            IEnumerable list = value is string ? null : value as IEnumerable;
            List<string> names = new List<string>();
            foreach (object v in list ?? new object[] { value })
            {
                names.Add("@p" + values.Count);
                values.Add(v);
            }
            if (list != null) term = term.Replace("= {0}", "IN ({0})");
            terms.Add(names.Count == 0 ? "1 = 0" : string.Format(term, string.Join(", ", names)));
            return this;
        }

        /// <summary>
        /// A parameter for a value used outside the WHERE clause (an UPDATE's SET list).
        /// </summary>
        public string Param(object value)
        {
            values.Add(value);
            return "@p" + (values.Count - 1);
        }

        public string Where
        {
            get { return terms.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", terms); }
        }

        public DataSet Query(string select, string tail)
        {
            return Connection.Query(select + Where + " " + tail, values.ToArray());
        }

        public int Execute(string statement)
        {
            return Connection.Execute(statement + Where, values.ToArray());
        }

        /// <summary>
        /// SQLite gives computed columns no declared type; this retypes the named columns as decimal,
        /// the type the callers cast them to.
        /// </summary>
        public static DataTable Decimal(DataTable table, params string[] columns)
        {
            DataTable typed = table.Clone();
            foreach (string c in columns) typed.Columns[c].DataType = typeof(decimal);
            foreach (DataRow row in table.Rows) typed.ImportRow(row);
            return typed;
        }
    }
}
