/*
 * The same fields as PLGameConfig plus a decimal PriceRate: level price, level type and LoseHour
 * for a game on a site.
 */
using System;

namespace Model
{
    public class PLLevelConfig
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public decimal LevelPrice { get; set; }
        public int LevelType { get; set; }
        public int LoseHour { get; set; }
        public decimal PriceRate { get; set; }
        public string WebSiteMark { get; set; }
    }
}
