/*
 * Declares a part of a game account, linked to its parent by GuidGameAccount and placed by an int
 * Index, with its storage value and average price held as decimals.
 */
using System;

namespace Model
{
    public class GameAccountPartInfo
    {
        public string AccountEmail { get; set; }
        public string CharacterName { get; set; }
        public string Comments { get; set; }
        public string DisableReason { get; set; }
        public DateTime DisableTime { get; set; }
        public string DisableUsercode { get; set; }
        public string DisableUsername { get; set; }
        public int FormType { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidGameAccount { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// IsB2B is an int, not a bool, so values other than 0 and 1 also fit.
        /// </summary>
        public int IsB2B { get; set; }
        public int PartStatus { get; set; }
        public decimal StoragePriceAvg { get; set; }
        public decimal StorageValue { get; set; }
    }
}
