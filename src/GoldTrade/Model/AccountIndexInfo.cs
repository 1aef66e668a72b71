/*
 * Declares a class of three Guid properties, an int index and a game code string; all of them are
 * settable and start at their defaults.
 */
using System;

namespace Model
{
    public class AccountIndexInfo
    {
        public Guid AccountGuid { get; set; }
        public int AccountIndex { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public Guid WebSiteGuid { get; set; }
    }
}
