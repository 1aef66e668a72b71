// A replacement for the outside library Websharp (Websharp.Service.ApplicationConfiguration), written from its callers.
using System;
using System.Configuration;
using Websharp.Base;

namespace Websharp.Service
{
    /// <summary>
    /// The persistence settings from the application's config (appSettings):
    /// "Websharp.ConnectionString", the SQLite connection string, and "Websharp.Procedures",
    /// the assembly-qualified name of the application's IProcedureProvider.
    /// </summary>
    public static class ApplicationConfiguration
    {
        public static PersistenceProperty DefaultPersistenceProperty
        {
            get
            {
                string connectionString = ConfigurationManager.AppSettings["Websharp.ConnectionString"];
                if (connectionString == null)
                    throw new ConfigurationErrorsException("appSettings has no Websharp.ConnectionString.");
                string procedures = ConfigurationManager.AppSettings["Websharp.Procedures"];
                return new PersistenceProperty(connectionString,
                    procedures == null ? null : (IProcedureProvider)Activator.CreateInstance(Type.GetType(procedures, true)));
            }
        }
    }
}
