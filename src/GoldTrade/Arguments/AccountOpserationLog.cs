/*
 * Settable values only, with no checks: nothing keeps BeginTime before EndTime, and unset times
 * read DateTime.MinValue.
 */
using System;

namespace Arguments
{
    public class AccountOpserationLog
    {
        public Guid AccountGuid { get; set; }
        public DateTime BeginTime { get; set; }
        public string CreateUserCode { get; set; }
        public string CreateUserName { get; set; }
        public DateTime EndTime { get; set; }
        public Guid Guid { get; set; }
        public int OperationType { get; set; }
    }
}
