/*
 * A CD key type: its Guid key, short code and display name.
 */
using System;

namespace Model
{
    public class WebSiteCDKType
    {
        public Guid Guid { get; set; }
        public string TypeCode { get; set; }
        public string TypeName { get; set; }
    }
}
