/*
 * Data holder that pairs a game (codes, coin mark and unit, names, summary, index, status) with a
 * site's listing of it (WebSiteMark, SiteTypeStatus). It has no logic.
 */
using System;

namespace Model
{
    public class ViewSiteGameInfo
    {
        public string GameCode { get; set; }
        public string GameCoinMark { get; set; }
        public string GameCoinUnit { get; set; }
        public Guid GameGuid { get; set; }
        public int GameIndex { get; set; }
        public string GameNameMain { get; set; }
        public string GameNameMicro { get; set; }
        public string GameNameOther { get; set; }
        public int GameStatus { get; set; }
        public string GameSummary { get; set; }
        public Guid Guid { get; set; }
        public int SiteTypeStatus { get; set; }
        public string WebSiteMark { get; set; }
    }
}
