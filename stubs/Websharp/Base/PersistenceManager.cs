// A replacement for the outside library Websharp (Websharp.Base.PersistenceManager), written from its callers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Websharp.Base
{
    /// <summary>
    /// Reads and writes entities: an entity is a table of the same name, keyed by its primary key columns.
    /// </summary>
    public abstract class PersistenceManager : IDisposable
    {
        private readonly DataAccess dataAccess;

        protected PersistenceManager(PersistenceProperty property)
        {
            dataAccess = new DataAccess(property);
        }

        protected internal DataAccess DataAccess
        {
            get { return dataAccess; }
        }

        public abstract Query NewQuery(string entityTypeName, string filter);

        /// <summary>The entity's row whose (first) key column holds the key; no row when none does.</summary>
        public EntityData FindEntityDataByPrimaryKey(object key, string entityTypeName)
        {
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("@key", key);
            string sql = "select * from " + entityTypeName + " where " + KeyColumns(entityTypeName)[0] + "=@key";
            return new EntityData(entityTypeName, dataAccess.ExecuteDataset(CommandType.Text, sql, parameters).Tables[0].Copy());
        }

        /// <summary>Inserts every row of the entity data.</summary>
        public void PersistNewObject(EntityData entity)
        {
            foreach (DataRow row in entity.Tables[0].Rows)
            {
                StringBuilder names = new StringBuilder();
                StringBuilder values = new StringBuilder();
                QueryParameterCollection parameters = new QueryParameterCollection();
                foreach (DataColumn column in row.Table.Columns)
                {
                    if (row.IsNull(column))
                        continue;
                    names.Append(names.Length == 0 ? "" : ",").Append(column.ColumnName);
                    values.Append(values.Length == 0 ? "" : ",").Append("@p").Append(column.Ordinal);
                    parameters.Add("@p" + column.Ordinal, row[column]);
                }
                dataAccess.ExecuteNonQuery(CommandType.Text, "insert into " + entity.EntityTypeName + " (" + names + ") values (" + values + ")", parameters);
            }
        }

        /// <summary>Deletes the stored rows that have the key values of the entity data's rows.</summary>
        public void DeleteObject(EntityData entity)
        {
            List<string> keys = KeyColumns(entity.EntityTypeName);
            foreach (DataRow row in entity.Tables[0].Rows)
            {
                StringBuilder where = new StringBuilder();
                QueryParameterCollection parameters = new QueryParameterCollection();
                for (int i = 0; i < keys.Count; i++)
                {
                    where.Append(i == 0 ? "" : " and ").Append(keys[i]).Append("=@k").Append(i);
                    parameters.Add("@k" + i, row[keys[i]]);
                }
                dataAccess.ExecuteNonQuery(CommandType.Text, "delete from " + entity.EntityTypeName + " where " + where, parameters);
            }
        }

        public void Close()
        {
            dataAccess.Close();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>The primary key columns of the entity's table, in key order (all columns when it has none).</summary>
        private List<string> KeyColumns(string entityTypeName)
        {
            DataTable info = dataAccess.ExecuteDataset("pragma table_info(" + entityTypeName + ")").Tables[0];
            SortedList<long, string> keys = new SortedList<long, string>();
            List<string> all = new List<string>();
            foreach (DataRow column in info.Rows)
            {
                all.Add(column["name"].ToString());
                if (Convert.ToInt64(column["pk"]) > 0)
                    keys.Add(Convert.ToInt64(column["pk"]), column["name"].ToString());
            }
            return keys.Count > 0 ? new List<string>(keys.Values) : all;
        }
    }
}
