/*
 * A customer record for a site and game server: contact details (full name, email, phone, payment
 * email, contact and IM strings), the character's name, level and profession, who created the
 * record and which manager it belongs to (ManageGuid, ManageName, AssignTime), demands and
 * remarks, and times for creation, last contact and last purchase.
 */
using System;

namespace Model
{
    public class PlayerInfo
    {
        public string ADFrom { get; set; }
        public DateTime AssignTime { get; set; }
        public int CharLevel { get; set; }
        public string CharacterName { get; set; }
        public int ContactCount { get; set; }
        public DateTime Createtime { get; set; }
        public string Email { get; set; }
        public string FounderName { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// GKXFXG through GMZBCPQK are used as named; only GMZBCPJE is a decimal, and the others
        /// are strings.
        /// </summary>
        public string GKXFXG { get; set; }
        public string GKXGPD { get; set; }
        public string GMZBCP { get; set; }
        public decimal GMZBCPJE { get; set; }
        public string GMZBCPQK { get; set; }
        public string GameProfession { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string ItemDemand { get; set; }
        public DateTime LastBuyTime { get; set; }
        public string LastCoupon { get; set; }
        public DateTime LastTime { get; set; }
        public Guid ManageGuid { get; set; }
        public string ManageName { get; set; }
        public string OnlineInfo { get; set; }
        public string OtherDemand { get; set; }
        public string PaypalEmail { get; set; }
        public string Phone { get; set; }
        public string PlayerContact { get; set; }
        public string PlayerIM { get; set; }
        /// <summary>
        /// PlayerLevel is text, while CharLevel and PlayerType are integers.
        /// </summary>
        public string PlayerLevel { get; set; }
        public int PlayerType { get; set; }
        public string PromotionType { get; set; }
        public string Remark { get; set; }
        public string Saler { get; set; }
        public int Status { get; set; }
        public int TaskDay { get; set; }
        public int VisitCheckId { get; set; }
        public string WebSiteMark { get; set; }
    }
}
