// A replacement for the outside library Websharp (Websharp.Service.DataAccessFactory), written from its callers.
using Websharp.Base;

namespace Websharp.Service
{
    public static class DataAccessFactory
    {
        /// <summary>Database access for the property's database; every database here is SQLite.</summary>
        public static DataAccess CreateDataAccess(PersistenceProperty property, PersistenceManager manager)
        {
            return new DataAccess(property);
        }
    }
}
