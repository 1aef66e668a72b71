// A replacement for the outside library Websharp (the persistence settings), written from its callers.
namespace Websharp.Base
{
    /// <summary>Where the data lives: the SQLite connection string and the stored procedures of the application.</summary>
    public class PersistenceProperty
    {
        private readonly string connectionString;
        private readonly IProcedureProvider procedures;

        public PersistenceProperty(string connectionString, IProcedureProvider procedures)
        {
            this.connectionString = connectionString;
            this.procedures = procedures;
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        public IProcedureProvider Procedures
        {
            get { return procedures; }
        }
    }
}
