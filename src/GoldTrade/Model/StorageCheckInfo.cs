/*
 * Holds one storage check for an account part: old and real decimal values, checker, time, int
 * status and comments.
 */
using System;

namespace Model
{
    public class StorageCheckInfo
    {
        /// <summary>
        /// Stays DateTime.MinValue until a check time is set.
        /// </summary>
        public DateTime CheckTime { get; set; }
        public string CheckUser { get; set; }
        public string Comments { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUsername { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidGameAccountPart { get; set; }
        public int Status { get; set; }
        public decimal StorageOldValue { get; set; }
        public decimal StorageRealValue { get; set; }
        public string vCharacterName { get; set; }
    }
}
