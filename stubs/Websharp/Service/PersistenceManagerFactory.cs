// A replacement for the outside library Websharp (Websharp.Service.PersistenceManagerFactory), written from its callers.
using Websharp.Base;

namespace Websharp.Service
{
    public class PersistenceManagerFactory
    {
        private static readonly PersistenceManagerFactory instance = new PersistenceManagerFactory();

        public static PersistenceManagerFactory Instance()
        {
            return instance;
        }

        /// <summary>A persistence manager on the configured database.</summary>
        public PersistenceManager CreatePersistenceManager()
        {
            return new PmWrapper(ApplicationConfiguration.DefaultPersistenceProperty);
        }
    }
}
