using System;
using System.Collections;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace Midefen.DAL
{
	/// <summary>
	/// The part's connection helper: runs SQL with positional parameters (@p0, @p1...) on the
	/// database named by appSettings "ConnectionString". Its connections know inlist(list, value):
	/// true when the comma-separated list is empty or holds the value (the pages pass their
	/// district, station, device, object and level choices as such lists), and inrange(time,
	/// begin, end), where an empty bound is open.
	/// </summary>
	internal static class DbHelper
	{
		static DbHelper()
		{
			SqliteFunction.RegisterFunction(typeof(InList));
			SqliteFunction.RegisterFunction(typeof(InRange));
		}

		private static SqliteConnection Open()
		{
			SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
			conn.Open();
			return conn;
		}

		private static SqliteCommand Command(SqliteConnection conn, string sql, object[] values)
		{
			SqliteCommand cmd = new SqliteCommand(sql, conn);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			return cmd;
		}

		public static DataSet Query(string sql, params object[] values)
		{
			DataSet ds = new DataSet();
			using (SqliteConnection conn = Open())
				new SqliteDataAdapter(Command(conn, sql, values)).Fill(ds);
			return ds;
		}

		/// <summary>The rows of a query as DataRowViews (columns by name, bindable).</summary>
		public static ArrayList List(string sql, params object[] values)
		{
			return new ArrayList(Query(sql, values).Tables[0].DefaultView);
		}

		/// <summary>Runs a statement; returns the rows it changed.</summary>
		public static int Execute(string sql, params object[] values)
		{
			using (SqliteConnection conn = Open())
				return Command(conn, sql, values).ExecuteNonQuery();
		}

		public static object Scalar(string sql, params object[] values)
		{
			using (SqliteConnection conn = Open())
				return Command(conn, sql, values).ExecuteScalar();
		}

		/// <summary>A table, view or procedure name that the caller gives, quoted for SQL.</summary>
		public static string Name(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}

		/// <summary>The length of the "yyyy-MM-dd HH" prefix of a time that a period ("year", "month", "hour", else day) keeps.</summary>
		public static int PeriodLength(string dateType)
		{
			return dateType == "year" ? 4 : dateType == "month" ? 7 : dateType == "hour" ? 13 : 10;
		}

		[SqliteFunction(Name = "inlist", Arguments = 2, FuncType = FunctionType.Scalar)]
		private class InList : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				string list = Convert.ToString(args[0]).Trim();
				return list == "" || Array.IndexOf(list.Split(','), Convert.ToString(args[1])) >= 0;
			}
		}

		[SqliteFunction(Name = "inrange", Arguments = 3, FuncType = FunctionType.Scalar)]
		private class InRange : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				string t = Convert.ToString(args[0]), b = Convert.ToString(args[1]), e = Convert.ToString(args[2]);
				return (b == "" || string.CompareOrdinal(t, b) >= 0) && (e == "" || string.CompareOrdinal(t, e) <= 0);
			}
		}
	}
}
