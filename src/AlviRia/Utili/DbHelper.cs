using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace AlviRia.Utili
{
	/// <summary>
	/// Connection helper of the data model: opens the database named by the appSettings key
	/// "ConnectionString" and runs parameterised SQL (@p0, @p1...) in one transaction per instance,
	/// kept by Commit and rolled back on Dispose otherwise.
	/// </summary>
	public class DbHelper : IDisposable
	{
		private SqliteConnection conn;
		private SqliteTransaction tran;

		public DbHelper()
		{
			conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
			conn.Open();
			tran = conn.BeginTransaction();
		}

		private SqliteCommand Command(string sql, object[] values)
		{
			SqliteCommand cmd = conn.CreateCommand();
			cmd.Transaction = tran;
			cmd.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
			{
				object v = values[i];
				if (v is decimal) v = Convert.ToDouble(v);
				else if (v is DateTime) v = ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
				cmd.Parameters.AddWithValue("@p" + i, v ?? DBNull.Value);
			}
			return cmd;
		}

		public DataSet Query(string sql, params object[] values)
		{
			DataSet ds = new DataSet();
			using (SqliteCommand cmd = Command(sql, values))
			using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
			{
				da.Fill(ds);
			}
			return ds;
		}

		public int Exec(string sql, params object[] values)
		{
			using (SqliteCommand cmd = Command(sql, values))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>The first column of the first row as a number; 0 when there is no row or it is null.</summary>
		public decimal Number(string sql, params object[] values)
		{
			object o;
			using (SqliteCommand cmd = Command(sql, values))
			{
				o = cmd.ExecuteScalar();
			}
			return o == null || o == DBNull.Value ? 0 : Convert.ToDecimal(o, CultureInfo.InvariantCulture);
		}

		/// <summary>The first column of the first row as text; null when there is no row.</summary>
		public string Text(string sql, params object[] values)
		{
			using (SqliteCommand cmd = Command(sql, values))
			{
				object o = cmd.ExecuteScalar();
				return o == null || o == DBNull.Value ? null : Convert.ToString(o, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>Key of the row the last INSERT added.</summary>
		public decimal LastId()
		{
			return Number("SELECT last_insert_rowid()");
		}

		public void Commit()
		{
			tran.Commit();
			tran = null;
		}

		public void Dispose()
		{
			if (tran != null) tran.Rollback();
			conn.Close();
		}

		/// <summary>Runs one query in its own connection.</summary>
		public static DataSet Select(string sql, params object[] values)
		{
			using (DbHelper db = new DbHelper())
			{
				return db.Query(sql, values);
			}
		}

		/// <summary>A date given as text (any form DateTime.Parse reads) as yyyy-MM-dd.</summary>
		public static string Day(string date)
		{
			return DateTime.Parse(date).ToString("yyyy-MM-dd");
		}

		/// <summary>The day after a date given as text, as yyyy-MM-dd: the open end of a date range.</summary>
		public static string DayAfter(string date)
		{
			return DateTime.Parse(date).Date.AddDays(1).ToString("yyyy-MM-dd");
		}

		/// <summary>A time given as text as yyyy-MM-dd HH:mm:ss.</summary>
		public static string Time(string time)
		{
			return DateTime.Parse(time).ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
}
