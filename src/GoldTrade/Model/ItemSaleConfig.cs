/*
 * Item sale setup for a game on one site: game code, name and summary, and a State held as text.
 */
using System;

namespace Model
{
    public class ItemSaleConfig
    {
        public string GameCode { get; set; }
        public string GameName { get; set; }
        public string GameSummary { get; set; }
        public Guid Guid { get; set; }
        public string State { get; set; }
        public string WebSiteMark { get; set; }
    }
}
