/*
 * Level pricing for a game on one site: a decimal level price, an integer level type and LoseHour.
 */
using System;

namespace Model
{
    public class PLGameConfig
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public decimal LevelPrice { get; set; }
        public int LevelType { get; set; }
        public int LoseHour { get; set; }
        public string WebSiteMark { get; set; }
    }
}
