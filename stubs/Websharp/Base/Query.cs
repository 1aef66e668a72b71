// A replacement for the outside library Websharp (Websharp.Base.Query), written from its callers.
namespace Websharp.Base
{
    /// <summary>A query on one entity that returns its rows as EntityData.</summary>
    public abstract class Query
    {
        /// <summary>Whether related entities are read too; the entities here have none.</summary>
        public bool QuerySubObjects { get; set; }

        public abstract EntityData QueryData();
    }
}
