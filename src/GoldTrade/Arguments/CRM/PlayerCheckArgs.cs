/*
 * Settable values; VisitCheckId starts at 0 and PlayerGuid at Guid.Empty until a caller sets them.
 */
using System;

namespace Arguments.CRM
{
    public class PlayerCheckArgs
    {
        public string ManagerName { get; set; }
        public Guid PlayerGuid { get; set; }
        public string Remark { get; set; }
        public int VisitCheckId { get; set; }
    }
}
