// A replacement for the outside library Websharp (Websharp.Service.EntityBuilder), written from its callers.
using System.Data;
using Websharp.Base;

namespace Websharp.Service
{
    /// <summary>Builds an empty entity with the columns of its table, ready to take new rows.</summary>
    public class EntityBuilder
    {
        private readonly PersistenceProperty property;

        public EntityBuilder(PersistenceProperty property)
        {
            this.property = property;
        }

        public EntityData BuildEnity(string entityTypeName)
        {
            DataTable rows = new DataAccess(property).ExecuteDataset("select * from " + entityTypeName + " where 0=1").Tables[0];
            return new EntityData(entityTypeName, rows.Copy());
        }
    }
}
