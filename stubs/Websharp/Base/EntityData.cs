// A replacement for the outside library Websharp (Websharp.Base.EntityData), written from its callers.
using System.Data;

namespace Websharp.Base
{
    /// <summary>The rows of one entity (a table of the same name) in Tables[0].</summary>
    public class EntityData : DataSet
    {
        private readonly string entityTypeName;

        public EntityData(string entityTypeName, DataTable rows)
        {
            this.entityTypeName = entityTypeName;
            rows.TableName = entityTypeName;
            Tables.Add(rows);
        }

        public string EntityTypeName
        {
            get { return entityTypeName; }
        }
    }
}
