using System;
using System.Data;
using System.Reflection;

namespace EVLALIO.SQLiteDAL
{
	/// <summary>
	/// The data access of one table keyed by K (an integer ID the database gives, or a string the
	/// caller gives), whose columns are named as the model's properties.
	/// </summary>
	public abstract class AccessBase<T, K> where T : new()
	{
		protected readonly string Table, Key, Cols;

		protected AccessBase(string table, string key, string cols)
		{
			Table = table;
			Key = key;
			Cols = cols;
		}

		/// <summary>Inserts the model (with its key when the caller gives keys); returns the row's ID.</summary>
		protected int Insert(T model)
		{
			string cols = typeof(K) == typeof(string) ? Key + "," + Cols : Cols;
			return Convert.ToInt32(DbHelperSQL.Save("insert into " + Table + "(" + cols + ") values(@" + cols.Replace(",", ",@") + ");select last_insert_rowid()", model));
		}

		public bool Exists(K key)
		{
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from " + Table + " where " + Key + "=@p0", key)) > 0;
		}

		public void Update(T model)
		{
			string set = "";
			foreach (string c in Cols.Split(','))
				set += (set == "" ? "" : ",") + c + "=@" + c;
			DbHelperSQL.Save("update " + Table + " set " + set + " where " + Key + "=@" + Key, model);
		}

		public void Delete(K key)
		{
			DbHelperSQL.ExecuteSql("delete from " + Table + " where " + Key + "=@p0", key);
		}

		/// <summary>The row as a model, or null.</summary>
		public T GetModel(K key)
		{
			DataTable dt = DbHelperSQL.Query("select * from " + Table + " where " + Key + "=@p0", key).Tables[0];
			if (dt.Rows.Count == 0)
				return default(T);
			T model = new T();
			foreach (DataColumn col in dt.Columns)
			{
				PropertyInfo p = typeof(T).GetProperty(col.ColumnName);
				if (p != null && dt.Rows[0][col] != DBNull.Value)
					p.SetValue(model, Convert.ChangeType(dt.Rows[0][col], p.PropertyType), null);
			}
			return model;
		}

		public DataSet GetList()
		{
			return DbHelperSQL.Query("select * from " + Table + " order by " + Key);
		}

		/// <summary>A page of the rows that strWhere (SQL, may be empty) keeps; PageIndex counts from 1.</summary>
		public DataSet GetList(int PageSize, int PageIndex, string strWhere)
		{
			return DbHelperSQL.Query("select * from " + Table + (string.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere) +
				" order by " + Key + " limit @p0 offset @p1", PageSize, (PageIndex - 1) * PageSize);
		}
	}

	/// <summary>
	/// A table keyed by an integer ID that the database gives.
	/// </summary>
	public abstract class IntKeyAccess<T> : AccessBase<T, int> where T : new()
	{
		protected IntKeyAccess(string table, string cols) : base(table, "id", cols)
		{}

		/// <summary>The highest ID, 0 when there is none.</summary>
		public int GetMaxId()
		{
			return Convert.ToInt32(DbHelperSQL.GetSingle("select ifnull(max(id),0) from " + Table));
		}

		/// <summary>Inserts the model; returns its new ID.</summary>
		public int Add(T model)
		{
			return Insert(model);
		}
	}
}
