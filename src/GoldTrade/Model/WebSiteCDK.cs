/*
 * A priced CD key entry of a game on a site. Its type is held as a Guid key.
 */
using System;

namespace Model
{
    public class WebSiteCDK
    {
        public string CDKName { get; set; }
        public decimal CDKPrice { get; set; }
        public Guid CDKTYPE { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public string WebSiteMark { get; set; }
    }
}
