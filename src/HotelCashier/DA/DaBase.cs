using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace DA
{
	/// <summary>
	/// The cashier's connection helper: one SQLite connection a data-access object (the front-desk
	/// database of appSettings DB_ConnQt unless another connection string is given), opened on first
	/// use and closed by Dispose. SQL takes its values as @p0, @p1... parameters.
	/// </summary>
	public class DaBase : IDisposable
	{
		private SqliteConnection conn;

		public DaBase() : this(ConfigurationManager.AppSettings["DB_ConnQt"]) {}

		public DaBase(string connectionString)
		{
			conn = new SqliteConnection(connectionString);
		}

		private SqliteCommand Command(string sql, object[] values)
		{
			if (conn.State != ConnectionState.Open) conn.Open();
			SqliteCommand cmd = conn.CreateCommand();
			cmd.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			return cmd;
		}

		/// <summary>Runs one or more selects; each fills one table of the DataSet, in order.</summary>
		public DataSet Query(string sql, params object[] values)
		{
			DataSet ds = new DataSet();
			using (SqliteCommand cmd = Command(sql, values))
				new SqliteDataAdapter(cmd).Fill(ds);
			return ds;
		}

		public int Exec(string sql, params object[] values)
		{
			using (SqliteCommand cmd = Command(sql, values))
				return cmd.ExecuteNonQuery();
		}

		public object Scalar(string sql, params object[] values)
		{
			using (SqliteCommand cmd = Command(sql, values))
				return cmd.ExecuteScalar();
		}

		/// <summary>The first value as text; "" when there is no row or it is null.</summary>
		public string Str(string sql, params object[] values)
		{
			object o = Scalar(sql, values);
			return o == null || o == DBNull.Value ? "" : Convert.ToString(o, CultureInfo.InvariantCulture);
		}

		public int Int(string sql, params object[] values)
		{
			object o = Scalar(sql, values);
			return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
		}

		public SqliteTransaction Begin()
		{
			if (conn.State != ConnectionState.Open) conn.Open();
			return conn.BeginTransaction();
		}

		/// <summary>Adds a value to a parameter list and returns its name.</summary>
		protected static string P(List<object> ps, object value)
		{
			ps.Add(value);
			return "@p" + (ps.Count - 1);
		}

		/// <summary>" AND column op @pN" when the value is given, else "".</summary>
		protected static string And(List<object> ps, string column, string op, string value)
		{
			if (value == null || value.Trim().Length == 0) return "";
			return " AND " + column + " " + op + " " + P(ps, op == "LIKE" ? "%" + value.Trim() + "%" : value.Trim());
		}

		/// <summary>"(@pN,@pN+1...)" for a comma list; "('')" for an empty one.</summary>
		protected static string In(List<object> ps, string list)
		{
			List<string> names = new List<string>();
			foreach (string s in Split(list)) names.Add(P(ps, s));
			return names.Count == 0 ? "('')" : "(" + string.Join(",", names.ToArray()) + ")";
		}

		protected static string[] Split(string list)
		{
			List<string> items = new List<string>();
			foreach (string s in (list ?? "").Split(',', ';', '|'))
				if (s.Trim().Length > 0) items.Add(s.Trim());
			return items.ToArray();
		}

		protected static double Num(string s)
		{
			double d;
			return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		/// <summary>Total row count in table 0 and the page (pageNum from 1) in table 1.</summary>
		protected DataSet Page(string from, string select, List<object> ps, string pageNum, string pageRows, string extraSql)
		{
			int rows = (int)Num(pageRows), page = Math.Max(1, (int)Num(pageNum));
			string limit = rows > 0 ? " LIMIT " + rows + " OFFSET " + (page - 1) * rows : "";
			return Query("SELECT count(*) AS Total " + from + ";SELECT " + select + " " + from + limit + ";" + extraSql, ps.ToArray());
		}

		public void Dispose()
		{
			conn.Dispose();
		}
	}
}
