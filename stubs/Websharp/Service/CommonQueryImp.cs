// A replacement for the outside library Websharp (Websharp.Service.CommonQueryImp), written from its callers.
using Websharp.Base;

namespace Websharp.Service
{
    /// <summary>
    /// A query by filter: the entity's rows where the filter (an SQL condition, possibly with
    /// "order by" or "union" after it) holds; all rows when the filter is empty.
    /// </summary>
    public class CommonQueryImp : Query
    {
        private readonly DataAccess dataAccess;
        private readonly string entityTypeName;
        private readonly string filter;

        public CommonQueryImp(DataAccess dataAccess, string entityTypeName, string filter)
        {
            this.dataAccess = dataAccess;
            this.entityTypeName = entityTypeName;
            this.filter = filter;
        }

        public override EntityData QueryData()
        {
            string sql = "select * from " + entityTypeName;
            if (filter != null && filter.Trim().Length > 0)
                sql += " where " + filter;
            return new EntityData(entityTypeName, dataAccess.ExecuteDataset(sql).Tables[0].Copy());
        }
    }
}
