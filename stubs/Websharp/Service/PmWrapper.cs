// A replacement for the outside library Websharp (Websharp.Service.PmWrapper), written from its callers.
using Websharp.Base;

namespace Websharp.Service
{
    /// <summary>The persistence manager of a persistence property.</summary>
    public class PmWrapper : PersistenceManager
    {
        public PmWrapper(PersistenceProperty property)
            : base(property)
        {
        }

        public override Query NewQuery(string entityTypeName, string filter)
        {
            return new CommonQueryImp(DataAccess, entityTypeName, filter);
        }
    }
}
