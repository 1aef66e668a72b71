/*
 * Settable values; times start DateTime.MinValue and PlayerGuid Guid.Empty, none checked.
 */
using System;

namespace Arguments.CRM
{
    public class PlayerLogQuery
    {
        public DateTime EndTime { get; set; }
        public Guid PlayerGuid { get; set; }
        public int PlayerType { get; set; }
        public DateTime StartTime { get; set; }
    }
}
