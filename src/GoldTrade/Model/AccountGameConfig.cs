/*
 * Declares a settable record in which the strings start null, Guid starts as Guid.Empty and the
 * int fields start at zero.
 */
using System;

namespace Model
{
    public class AccountGameConfig
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public int Potence { get; set; }
        public int ShowType { get; set; }
        public int Type { get; set; }
        public int TypeIndex { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// WebSiteGuid is typed as a string here, unlike the Guid-typed WebSiteGuid in
        /// AccountIndexInfo.
        /// </summary>
        public string WebSiteGuid { get; set; }
    }
}
