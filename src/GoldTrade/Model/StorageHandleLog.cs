/*
 * Holds one handling log entry with out value, time range, status, lock and order fields, plus a
 * nested enum of names.
 */
using System;

namespace Model
{
    public class StorageHandleLog
    {
        /// <summary>
        /// Values run 0 to 12 in declaration order; most names match properties below, but OrderST,
        /// OrderET and StatusList match none.
        /// </summary>
        public enum Value
        {
            StartTime,
            EndTime,
            OutValue,
            UserName,
            Status,
            CreateUserName,
            CreateUserCode,
            OrderCode,
            OrderST,
            OrderET,
            StatusList,
            LockUserCode,
            LockUserName,
        }
        public DateTime CreateTime { get; set; }
        public string CreateUserCode { get; set; }
        public string CreateUserName { get; set; }
        /// <summary>
        /// StartTime and EndTime both default to DateTime.MinValue, so an unset range reads as zero
        /// length at that value.
        /// </summary>
        public DateTime EndTime { get; set; }
        public Guid Guid { get; set; }
        public string LockUserCode { get; set; }
        public string LockUserName { get; set; }
        public string OrderCode { get; set; }
        public Guid OrderGuid { get; set; }
        public DateTime OrderTime { get; set; }
        public decimal OutValue { get; set; }
        public DateTime StartTime { get; set; }
        public int Status { get; set; }
        public string UserName { get; set; }
    }
}
