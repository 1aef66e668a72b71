using System;
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace EVLALIO.SQLiteDAL
{
	/// <summary>
	/// The part's connection helper: runs SQL on the database named by appSettings "ConnectionString",
	/// with values bound by position (@p0, @p1...) or, for a model, by property name (@name...).
	/// </summary>
	internal static class DbHelperSQL
	{
		private static object Run(string sql, object model, object[] values, Func<SqliteCommand, object> run)
		{
			using (SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]))
			using (SqliteCommand cmd = new SqliteCommand(sql, conn))
			{
				conn.Open();
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
				if (model != null)
					foreach (Match m in Regex.Matches(sql, @"@([a-zA-Z]\w*)"))
						if (!cmd.Parameters.Contains(m.Value))
							cmd.Parameters.AddWithValue(m.Value, model.GetType().GetProperty(m.Groups[1].Value).GetValue(model, null) ?? DBNull.Value);
				return run(cmd);
			}
		}

		/// <summary>Runs statements whose @names are the model's properties; returns the first value they select, if any.</summary>
		public static object Save(string sql, object model)
		{
			return Run(sql, model, new object[0], c => c.ExecuteScalar());
		}

		public static int ExecuteSql(string sql, params object[] values)
		{
			return (int)Run(sql, null, values, c => c.ExecuteNonQuery());
		}

		public static object GetSingle(string sql, params object[] values)
		{
			return Run(sql, null, values, c => c.ExecuteScalar());
		}

		public static DataSet Query(string sql, params object[] values)
		{
			return (DataSet)Run(sql, null, values, c =>
			{
				DataSet ds = new DataSet();
				new SqliteDataAdapter(c).Fill(ds, "ds");
				return ds;
			});
		}
	}
}
