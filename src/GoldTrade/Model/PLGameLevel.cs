/*
 * A level band from LevelBegin to LevelEnd for a game, profession Guid and site, with a decimal
 * price and time.
 */
using System;

namespace Model
{
    public class PLGameLevel
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidProfession { get; set; }
        public int LevelBegin { get; set; }
        public int LevelEnd { get; set; }
        public decimal LevelLPrice { get; set; }
        public decimal LevelTime { get; set; }
        public string WebSiteMark { get; set; }
    }
}
