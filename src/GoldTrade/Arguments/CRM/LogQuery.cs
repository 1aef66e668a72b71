/*
 * The constructor stores the Guid and the enum as int: CRMStatus.CRM gives Status 1.
 */
using System;

namespace Arguments.CRM
{
    public class LogQuery
    {
        public LogQuery(Guid Guid, CRMStatus CRM)
        {
            PlayerGuid = Guid;
            Status = (int)CRM;
        }

        public Guid PlayerGuid { get; set; }
        public int Status { get; set; }
    }
}
