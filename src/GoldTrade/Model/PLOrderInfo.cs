/*
 * One order: its code, site, game server and zone; the player's account code and password,
 * character name, level and profession; contact details (email, phone, full name, client IP); the
 * payment method and decimal total price; the play window from PlayerBeginTime to PlayerEndTime;
 * the client Guid and system user it links to; and its content and comments. Status and OrderGrade
 * are integers.
 */
using System;

namespace Model
{
    public class PLOrderInfo
    {
        public string AccountPassword { get; set; }
        public string AccountUserCode { get; set; }
        public int CharacterLevel { get; set; }
        public string CharacterName { get; set; }
        public string CharacterProfession { get; set; }
        public string ClientIP { get; set; }
        public string Code { get; set; }
        public string Comments { get; set; }
        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        public int Flag { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidClient { get; set; }
        public string OrderContent { get; set; }
        /// <summary>
        /// Kept apart from Flag above; both are plain integers with no link in this class.
        /// </summary>
        public int OrderFlag { get; set; }
        public int OrderGrade { get; set; }
        public string OrderZone { get; set; }
        public string PayMethod { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime PlayerBeginTime { get; set; }
        public DateTime PlayerEndTime { get; set; }
        public string PlayerFullname { get; set; }
        public int Status { get; set; }
        public string SysUserCode { get; set; }
        public string SysUserName { get; set; }
        public decimal TotalPrice { get; set; }
        public string WebSiteMark { get; set; }
    }
}
