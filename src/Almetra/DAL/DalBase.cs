/*
 * Each subclass fixes a table and a key column here, and every call is forwarded to the
 * DbHelperOleDb method of the same task with that pair.
 */
using System.Data;

namespace Almetra.DAL
{
    /// <summary>The rows of one table with an integer key, read into and written from the model T.</summary>
    public abstract class DalBase<T> where T : class, new()
    {
        /// <summary>
        /// Set once by the constructor. key must also be the exact name of a property of T, because
        /// Update reads the key value by this name and Add leaves that property out of the insert.
        /// </summary>
        private readonly string table, key;

        protected DalBase(string table, string key)
        {
            this.table = table;
            this.key = key;
        }

        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID(key, table);
        }

        public bool Exists(int id)
        {
            return DbHelperOleDb.Exists(table, key, id);
        }

        public int Add(T model)
        {
            return DbHelperOleDb.Add(table, key, model);
        }

        public string AddSQL(T model)
        {
            return DbHelperOleDb.AddSQL(table, key, model);
        }

        public void Update(T model)
        {
            DbHelperOleDb.Update(table, key, model);
        }

        public string UpdateSQL(T model)
        {
            return DbHelperOleDb.UpdateSQL(table, key, model);
        }

        public void Delete(int id)
        {
            DbHelperOleDb.Delete(table, key, id);
        }

        public string DeleteSQL(int id)
        {
            return DbHelperOleDb.DeleteSQL(table, key, id);
        }

        /// <summary>
        /// Yields null when no row carries this key.
        /// </summary>
        public T GetModel(int id)
        {
            return DbHelperOleDb.GetModel<T>(table, key, id);
        }

        public DataSet GetList(string strWhere)
        {
            return DbHelperOleDb.GetList(table, strWhere);
        }
    }
}
