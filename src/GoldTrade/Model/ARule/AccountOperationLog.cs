/*
 * Adds enum AccountOperationLog to partial class ARule, with seven members valued 0 through 6 in
 * order.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum AccountOperationLog
        {
            Guid,
            AccountGuid,
            StartTime,
            EndTime,
            OperationType,
            CreateUserCode,
            CreateUserName,
        }
    }
}
