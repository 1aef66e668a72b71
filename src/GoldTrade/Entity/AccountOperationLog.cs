/*
 * One log entry for an operation on an account: which account, who did it and when, the operation
 * type code and the text logged.
 */
using System;

namespace Entity
{
    public class AccountOperationLog
    {
        public Guid AccountGuid { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUserCode { get; set; }
        public string CreateUserName { get; set; }
        public Guid Guid { get; set; }
        public string LogContent { get; set; }
        public int OperationType { get; set; }
        public string Remark { get; set; }
    }
}
