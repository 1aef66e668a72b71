using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL
{
	/// <summary>
	/// Add / update / delete / get of one table keyed by an integer ID, whose columns are named as
	/// the model's properties; each data-access class gives its table, key and columns.
	/// </summary>
	public abstract class TableBase<T> where T : new()
	{
		protected readonly string Table, Key, Cols;

		protected TableBase(string table, string key, string cols)
		{
			Table = table;
			Key = key;
			Cols = cols;
		}

		/// <summary>Inserts the model; returns the new ID.</summary>
		public int Add(T model)
		{
			return DbHelperSQL.Insert("insert into " + Table + "(" + Cols + ") values(@" + Cols.Replace(",", ",@") + ")", model);
		}

		public int Update(T model)
		{
			string set = "";
			foreach (string c in Cols.Split(','))
				set += (set == "" ? "" : ",") + c + "=@" + c;
			return DbHelperSQL.Save("update " + Table + " set " + set + " where " + Key + "=@" + Key, model);
		}

		public int Delete(int id)
		{
			return DbHelperSQL.ExecuteSql("delete from " + Table + " where " + Key + "=@p0", id);
		}

		public T GetModel(int id)
		{
			return DbHelperSQL.GetModel<T>("select * from " + Table + " where " + Key + "=@p0", id);
		}

		/// <summary>The rows whose column equals the value.</summary>
		protected DataSet ListBy(string col, object value)
		{
			return DbHelperSQL.Query("select * from " + Table + " where " + col + "=@p0 order by " + Key, value);
		}

		protected DbDataReader ReaderBy(string col, object value)
		{
			return DbHelperSQL.ExecuteReader("select * from " + Table + " where " + col + "=@p0 order by " + Key, value);
		}
	}
}
