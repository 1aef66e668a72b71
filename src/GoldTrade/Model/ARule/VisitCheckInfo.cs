/*
 * Adds a nested ARule enum of seven members, Checked through Type, valued 0 to 6 by position.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum VisitCheckInfo
        {
            Checked,
            CheckerName,
            CheckIime,
            Status,
            StartTime,
            EndTime,
            Type,
        }
    }
}
