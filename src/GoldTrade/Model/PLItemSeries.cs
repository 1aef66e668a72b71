/*
 * A series of items for a game and site: name, description, integer index, status and type, and a
 * Guid.
 */
using System;

namespace Model
{
    public class PLItemSeries
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public string SeriesDescribe { get; set; }
        public int SeriesIndex { get; set; }
        public string SeriesName { get; set; }
        public int SeriesStatus { get; set; }
        public int SeriesType { get; set; }
        public string WebSiteMark { get; set; }
    }
}
