/*
 * Holds a flattened client order view: account, character, client, player and system user fields,
 * several prices, codes and a string of product Guids. Every property is a plain auto-property, so
 * no value is checked or derived.
 */
using System;

namespace Model
{
    public class ViewPLClientOrderInfo
    {
        /// <summary>
        /// AccountPassword is a plain string with a public getter, readable by anything that holds
        /// the object.
        /// </summary>
        public string AccountPassword { get; set; }
        public string AccountUserCode { get; set; }
        public DateTime AssignTime { get; set; }
        public int CharacterLevel { get; set; }
        public string CharacterName { get; set; }
        public string CharacterProfession { get; set; }
        /// <summary>
        /// The client, player, assign and price times are DateTime values that read as
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime ClientBeginTime { get; set; }
        public string ClientComments { get; set; }
        public DateTime ClientEndTime { get; set; }
        public string ClientIP { get; set; }
        /// <summary>
        /// ClientLimitTime is an int, unlike the DateTime times around it.
        /// </summary>
        public int ClientLimitTime { get; set; }
        public Guid ClientOrderGuid { get; set; }
        public int ClientOrderStatus { get; set; }
        public decimal ClientPrice { get; set; }
        public string ClientReport { get; set; }
        public DateTime ClientTime { get; set; }
        public string ClientUserName { get; set; }
        public string Code { get; set; }
        public string Comments { get; set; }
        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        public int Flag { get; set; }
        public string GameServerCode { get; set; }
        public string Grade { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidClient { get; set; }
        /// <summary>
        /// GuidProducts is a string rather than a Guid, so its layout is up to whatever fills it.
        /// </summary>
        public string GuidProducts { get; set; }
        public string ItemContent { get; set; }
        public DateTime LocalPriceTime { get; set; }
        public string OrderCode { get; set; }
        public string OrderContent { get; set; }
        public int OrderFlag { get; set; }
        public int OrderGrade { get; set; }
        public string OrderZone { get; set; }
        public decimal OtherPrice { get; set; }
        public string PayMethod { get; set; }
        public decimal PaymentPrice { get; set; }
        public DateTime PlayerBeginTime { get; set; }
        public DateTime PlayerEndTime { get; set; }
        public string PlayerFullname { get; set; }
        public int Status { get; set; }
        public string SysUserCode { get; set; }
        public string SysUserName { get; set; }
        /// <summary>
        /// TotalPrice is stored as given, not summed from PaymentPrice, OtherPrice or ClientPrice.
        /// </summary>
        public decimal TotalPrice { get; set; }
        public string WebSiteMark { get; set; }
    }
}
