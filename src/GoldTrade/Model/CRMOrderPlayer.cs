/*
 * Bundles an order Guid with a PlayerInfo and a VisitCheckInfo, both of which are null until set.
 */
using System;

namespace Model
{
    public class CRMOrderPlayer
    {
        public Guid OrderGuid { get; set; }
        public PlayerInfo PInfo { get; set; }
        public VisitCheckInfo VisitInfo { get; set; }
    }
}
