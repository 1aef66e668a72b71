using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace MelmeRix.SQLServerDAL
{
	/// <summary>
	/// The part's connection helper: runs SQL on the database named by appSettings "ConnectionString".
	/// Values are bound by position (@p0, @p1...) or, for a model, by property name (@EmpName...).
	/// </summary>
	internal static class DbHelperSQL
	{
		private static SqliteCommand Command(string sql, object model, object[] values)
		{
			SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
			conn.Open();
			SqliteCommand cmd = new SqliteCommand(sql, conn);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			if (model != null)
				foreach (Match m in Regex.Matches(sql, @"@(\w+)"))
					if (!cmd.Parameters.Contains(m.Value))
						cmd.Parameters.AddWithValue(m.Value, model.GetType().GetProperty(m.Groups[1].Value).GetValue(model, null) ?? DBNull.Value);
			return cmd;
		}

		private static object Run(SqliteCommand cmd, bool scalar)
		{
			using (cmd.Connection)
			using (cmd)
			{
				object obj = scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
				return obj == DBNull.Value ? null : obj;
			}
		}

		/// <summary>Runs a statement; returns the rows it changed.</summary>
		public static int ExecuteSql(string sql, params object[] values)
		{
			return (int)Run(Command(sql, null, values), false);
		}

		/// <summary>Runs a statement whose @Names are the model's properties; returns the rows it changed.</summary>
		public static int Save(string sql, object model, params object[] values)
		{
			return (int)Run(Command(sql, model, values), false);
		}

		/// <summary>Runs an insert whose @Names are the model's properties; returns the new row's ID.</summary>
		public static int Insert(string sql, object model, params object[] values)
		{
			return Convert.ToInt32(Run(Command(sql + ";select last_insert_rowid()", model, values), true));
		}

		/// <summary>The first value of the first row, or null.</summary>
		public static object GetSingle(string sql, params object[] values)
		{
			return Run(Command(sql, null, values), true);
		}

		public static DataSet Query(string sql, params object[] values)
		{
			DataSet ds = new DataSet();
			using (SqliteCommand cmd = Command(sql, null, values))
			using (cmd.Connection)
				new SqliteDataAdapter(cmd).Fill(ds, "ds");
			return ds;
		}

		/// <summary>An open reader; closing it closes its connection.</summary>
		public static DbDataReader ExecuteReader(string sql, params object[] values)
		{
			return Command(sql, null, values).ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>The first row as a model whose properties are named as the columns, or null.</summary>
		public static T GetModel<T>(string sql, params object[] values) where T : new()
		{
			DataTable dt = Query(sql, values).Tables[0];
			if (dt.Rows.Count == 0)
				return default(T);
			T model = new T();
			foreach (DataColumn col in dt.Columns)
			{
				PropertyInfo p = typeof(T).GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (p != null && dt.Rows[0][col] != DBNull.Value)
					p.SetValue(model, Convert.ChangeType(dt.Rows[0][col], p.PropertyType), null);
			}
			return model;
		}

		/// <summary>A page of "select * from table where strWhere order by orderBy", PageIndex counted from 1.</summary>
		public static DataSet GetPage(string table, string orderBy, int PageSize, int PageIndex, string strWhere)
		{
			string sql = "select * from " + table + (strWhere != null && strWhere.Trim() != "" ? " where " + strWhere : "") + " order by " + orderBy + " limit @p0 offset @p1";
			return Query(sql, PageSize, (PageIndex - 1) * PageSize);
		}
	}
}
