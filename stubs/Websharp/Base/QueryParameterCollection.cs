// A replacement for the outside library Websharp (Websharp.Base.QueryParameterCollection), written from its callers.
using System;
using System.Collections.Generic;

namespace Websharp.Base
{
    /// <summary>
    /// The named parameters of a query or stored procedure call ("@name", value).
    /// Names are matched without case, as SQL Server does.
    /// </summary>
    public class QueryParameterCollection
    {
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        public void Add(string name, object value)
        {
            items.Add(new KeyValuePair<string, object>(name, value));
        }

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>The value given for a name, or null when the name was not given.</summary>
        public object this[string name]
        {
            get
            {
                foreach (KeyValuePair<string, object> item in items)
                {
                    if (string.Equals(item.Key.TrimStart('@'), name.TrimStart('@'), StringComparison.OrdinalIgnoreCase))
                        return item.Value;
                }
                return null;
            }
        }
    }
}
