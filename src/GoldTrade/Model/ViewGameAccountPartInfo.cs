/*
 * Holds a flattened view of a game account part: account and character names, statuses, disable
 * details, storage value and average price.
 */
using System;

namespace Model
{
    public class ViewGameAccountPartInfo
    {
        public string AccountName { get; set; }
        public int AccountStatus { get; set; }
        public string CharacterName { get; set; }
        public string Comments { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUserName { get; set; }
        public string DisableReason { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue when no disable time is set.
        /// </summary>
        public DateTime DisableTime { get; set; }
        public string DisableUsername { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidGameAccount { get; set; }
        /// <summary>
        /// An int rather than a bool, so values other than 0 and 1 are accepted.
        /// </summary>
        public int IsB2B { get; set; }
        public int PartStatus { get; set; }
        public decimal StoragePriceAvg { get; set; }
        public decimal StorageValue { get; set; }
    }
}
