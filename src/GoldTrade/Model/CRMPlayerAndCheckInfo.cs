/*
 * Extends the class VisitCheckInfo with player, contact and manager fields, so one object carries
 * both sets of properties.
 */
using System;

namespace Model
{
    /// <summary>
    /// The base type is a class, not the nested enum ARule.VisitCheckInfo, which name lookup
    /// outside ARule does not reach.
    /// </summary>
    public class CRMPlayerAndCheckInfo : VisitCheckInfo
    {
        public string CharacterName { get; set; }
        public int ContactCount { get; set; }
        public string Email { get; set; }
        public string FounderName { get; set; }
        public string FullName { get; set; }
        public string GameServerCode { get; set; }
        public DateTime LastTime { get; set; }
        public string OnlineInfo { get; set; }
        public string PaypalEmail { get; set; }
        public string Phone { get; set; }
        public DateTime PlayerCreatetime { get; set; }
        /// <summary>
        /// PlayerLevel is a string here but an int in AccountPlayerInfo.
        /// </summary>
        public string PlayerLevel { get; set; }
        public Guid PlayerManageGuid { get; set; }
        public string PlayerManageName { get; set; }
        public int PlayerStatus { get; set; }
        public int PlayerType { get; set; }
        public string WebSiteMark { get; set; }
    }
}
