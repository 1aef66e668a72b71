using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using AlviRia.Utili;

namespace AlviRia.Common
{
	/// <summary>
	/// Maps table rows to the data model's *Info classes and back: each public property stands for
	/// the column of the same name.
	/// </summary>
	public class InfoMapper
	{
		/// <summary>Fills info from the first row of ds; false (info untouched) when there is none.</summary>
		public static bool Fill(object info, DataSet ds)
		{
			if (ds.Tables[0].Rows.Count == 0) return false;
			Fill(info, ds.Tables[0].Rows[0]);
			return true;
		}

		public static void Fill(object info, DataRow row)
		{
			foreach (DataColumn col in row.Table.Columns)
			{
				PropertyInfo p = info.GetType().GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				object v = row[col];
				if (p == null || v == DBNull.Value) continue;
				if (p.PropertyType == typeof(DateTime))
					p.SetValue(info, v is DateTime ? v : DateTime.Parse(v.ToString(), CultureInfo.InvariantCulture), null);
				else
					p.SetValue(info, Convert.ChangeType(v, p.PropertyType, CultureInfo.InvariantCulture), null);
			}
		}

		/// <summary>One new info object of the given type per row.</summary>
		public static ArrayList ToList(Type infoType, DataSet ds)
		{
			ArrayList list = new ArrayList();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				object info = Activator.CreateInstance(infoType);
				Fill(info, row);
				list.Add(info);
			}
			return list;
		}

		/// <summary>Inserts every property of info as a column of table.</summary>
		public static void Insert(DbHelper db, string table, object info)
		{
			PropertyInfo[] props = info.GetType().GetProperties();
			StringBuilder cols = new StringBuilder();
			StringBuilder pars = new StringBuilder();
			object[] values = new object[props.Length];
			for (int i = 0; i < props.Length; i++)
			{
				cols.Append(i == 0 ? "" : ",").Append(props[i].Name);
				pars.Append(i == 0 ? "" : ",").Append("@p").Append(i);
				values[i] = props[i].GetValue(info, null);
			}
			db.Exec("INSERT INTO " + table + " (" + cols + ") VALUES (" + pars + ")", values);
		}

		/// <summary>Writes every property of info but the key to the row whose key column matches.</summary>
		public static int Update(DbHelper db, string table, object info, string key)
		{
			PropertyInfo[] props = info.GetType().GetProperties();
			StringBuilder set = new StringBuilder();
			object[] values = new object[props.Length];
			int n = 0;
			foreach (PropertyInfo p in props)
			{
				if (p.Name == key) continue;
				set.Append(n == 0 ? "" : ",").Append(p.Name).Append("=@p").Append(n);
				values[n++] = p.GetValue(info, null);
			}
			values[n] = info.GetType().GetProperty(key).GetValue(info, null);
			return db.Exec("UPDATE " + table + " SET " + set + " WHERE " + key + "=@p" + n, values);
		}
	}
}
