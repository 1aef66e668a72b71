/*
 * Plain data holder for one game: its code, coin mark and unit, three name forms, an integer
 * index, an integer status and a Guid, with no logic of its own.
 */
using System;

namespace Model
{
    public class GameInfo
    {
        public string Code { get; set; }
        public string GameCoinMark { get; set; }
        public string GameCoinUnit { get; set; }
        public int GameIndex { get; set; }
        public string GameNameMain { get; set; }
        public string GameNameMicro { get; set; }
        public string GameNameOther { get; set; }
        public int GameStatus { get; set; }
        public Guid Guid { get; set; }
    }
}
