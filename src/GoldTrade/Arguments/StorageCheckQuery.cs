/*
 * Storage check criteria. StorageState is text, and unset times default to DateTime.MinValue.
 */
using System;

namespace Arguments
{
    public class StorageCheckQuery
    {
        public string CreateUser { get; set; }
        public string GameServerCode { get; set; }
        public string StorageState { get; set; }
        public DateTime TimeEnd { get; set; }
        public DateTime TimeStart { get; set; }
    }
}
