/*
 * Holds a sale order's customer, pricing, promotion, lock and status fields as settable properties
 * with no checks, alongside two nested enums. Nothing here links the enums to the int properties,
 * so callers must cast or compare themselves.
 */
using System;

namespace Model
{
    public class SaleOrderInfo
    {
        /// <summary>
        /// Members take 0 to 4 in declaration order, so inserting or reordering members shifts the
        /// number any stored int status maps to.
        /// </summary>
        public enum SaleOrderStatus
        {
            已录入,
            已提交表单,
            RMB充值_正在发送,
            WOW点卡_正在处理,
            游戏金币_正在发送,
        }
        /// <summary>
        /// Valued 0 to 2 in declaration order; GameServerCode and WebSiteMark share names with
        /// properties below.
        /// </summary>
        public enum Member
        {
            GameServerCode,
            WebSiteMark,
            OrderTime,
        }
        public string Address { get; set; }
        public int AdvertiseType { get; set; }
        public decimal BonusValue { get; set; }
        public string BrowserLanguage { get; set; }
        public string CharacterName { get; set; }
        public string Code { get; set; }
        public string Comments { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string CouponCode { get; set; }
        public string CreateIP { get; set; }
        /// <summary>
        /// Value types here default rather than go null: an unset DateTime holds DateTime.MinValue
        /// and an unset Guid holds Guid.Empty.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        public string Evaluation { get; set; }
        public int ExtendFlags { get; set; }
        public string ExtendStatus { get; set; }
        public int Flag { get; set; }
        public string FromUrl { get; set; }
        public string Fullname { get; set; }
        public int GCOrderID { get; set; }
        public string GameServerCode { get; set; }
        public int GameServerID { get; set; }
        public decimal GivenValue { get; set; }
        public Guid Guid { get; set; }
        public string IntroducerEmail { get; set; }
        public DateTime LocalPriceTime { get; set; }
        public int LockStatus { get; set; }
        public string LockUserCode { get; set; }
        public string LockUserName { get; set; }
        public string OnlineInfo { get; set; }
        public int OrderCheckStatus { get; set; }
        public decimal OrderRate { get; set; }
        public string OrderRateName { get; set; }
        public int OrderType { get; set; }
        public string OriginMType { get; set; }
        public decimal OriginTotalPrice { get; set; }
        public decimal OriginalPrice { get; set; }
        public string PayMethod { get; set; }
        public string PhoneOne { get; set; }
        public string PhoneTwo { get; set; }
        public DateTime PlanTime { get; set; }
        public Guid PromotionGuid { get; set; }
        public int PromotionType { get; set; }
        public string RelationShip { get; set; }
        public decimal ResendGivenValue { get; set; }
        /// <summary>
        /// Decimal here, while SynchroGoldOrderOutStorageUpdate.ResendNumber is an int, so moving a
        /// value between them needs an explicit cast that drops any fraction.
        /// </summary>
        public decimal ResendNumber { get; set; }
        public int ResendStatus { get; set; }
        public decimal SaleTotalPrice { get; set; }
        public decimal SaleTotalValue { get; set; }
        /// <summary>
        /// A plain int, so it accepts values outside SaleOrderStatus; casting that enum gives 0 to
        /// 4.
        /// </summary>
        public int Status { get; set; }
        public int TranStates { get; set; }
        public string WebSiteMark { get; set; }
    }
}
