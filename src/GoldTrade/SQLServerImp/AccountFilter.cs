using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL.Database;

namespace SQLServerImp
{
    /// <summary>
    /// The WHERE clause and its @p0, @p1... values for the searches of the account, customer and
    /// item data access, and the paging of their results.
    /// </summary>
    internal class AccountFilter
    {
        private readonly List<string> terms = new List<string>();
        private readonly List<object> values = new List<object>();

        /// <summary>
        /// column op value. A null or empty value adds no term; a list (not a string) gives
        /// column IN (...). Text is compared without case, as SQL Server does.
        /// </summary>
        public AccountFilter Add(string column, string op, object value)
        {
            if (value == null || value as string == string.Empty)
                return this;
            if (value is string || !(value is IEnumerable))
                return Term(column + (value is string && op != "LIKE" ? " COLLATE NOCASE " : " ") + op + " {0}", value);
            object[] list = ((IEnumerable)value).Cast<object>().ToArray();
            if (list.Length == 0)
                return this;
            terms.Add(column + (list.All(v => v is string) ? " COLLATE NOCASE" : string.Empty) + " IN (" + string.Join(", ", list.Select(Name)) + ")");
            return this;
        }

        public AccountFilter Like(string column, object value)
        {
            return value == null || value.ToString() == string.Empty ? this : Term(column + " LIKE {0}", "%" + value + "%");
        }

        /// <summary>A term whose {0}, {1}... stand for the given values.</summary>
        public AccountFilter Term(string sql, params object[] args)
        {
            terms.Add(string.Format(sql, args.Select(Name).ToArray()));
            return this;
        }

        private string Name(object value)
        {
            values.Add(value);
            return "@p" + (values.Count - 1);
        }

        public override string ToString()
        {
            return terms.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", terms);
        }

        public int Execute(string statement)
        {
            return Connection.Execute(statement + this, values.ToArray());
        }

        public DataSet Query(string select, string tail)
        {
            return Connection.Query(select + this + tail, values.ToArray());
        }

        /// <summary>
        /// One page of the rows (pageIndex from 1; a pageSize of 0 or less gives every row) and the
        /// count of all the rows that match.
        /// </summary>
        public DataSet Page(string select, string from, string orderBy, int pageSize, int pageIndex, out int total)
        {
            total = Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) " + from + this, values.ToArray()));
            string limit = pageSize > 0 ? " LIMIT " + pageSize + " OFFSET " + (Math.Max(pageIndex, 1) - 1) * pageSize : string.Empty;
            return Connection.Query(select + " " + from + this + " ORDER BY " + orderBy + limit, values.ToArray());
        }

        public static int PageCount(int total, int pageSize)
        {
            return pageSize > 0 ? (total + pageSize - 1) / pageSize : (total > 0 ? 1 : 0);
        }

        /// <summary>
        /// Equality terms for the entries whose key is a column of the model; the keys "StartTime"
        /// and "EndTime" bound timeColumn.
        /// </summary>
        public static AccountFilter Columns(Type model, string alias, IDictionary<string, object> values, string timeColumn)
        {
            AccountFilter filter = new AccountFilter();
            if (values == null)
                return filter;
            foreach (KeyValuePair<string, object> e in values)
            {
                if (e.Key == "StartTime")
                    filter.Add(alias + timeColumn, ">=", e.Value);
                else if (e.Key == "EndTime")
                    filter.Add(alias + timeColumn, "<=", e.Value);
                else if (model.GetProperty(e.Key) != null)
                    filter.Add(alias + "[" + e.Key + "]", "=", e.Value);
            }
            return filter;
        }
    }
}
