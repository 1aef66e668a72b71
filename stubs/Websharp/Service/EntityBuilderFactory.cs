// A replacement for the outside library Websharp (Websharp.Service.EntityBuilderFactory), written from its callers.
using Websharp.Base;

namespace Websharp.Service
{
    public static class EntityBuilderFactory
    {
        /// <summary>The builder of an entity; entities are the tables of the property's database.</summary>
        public static EntityBuilder GetEntityBuilder(string entityTypeName, PersistenceProperty property)
        {
            return new EntityBuilder(property);
        }
    }
}
