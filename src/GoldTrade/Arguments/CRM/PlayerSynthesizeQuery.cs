/*
 * Holds only a start and end time, unchecked for order.
 */
using System;

namespace Arguments.CRM
{
    public class PlayerSynthesizeQuery
    {
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
    }
}
