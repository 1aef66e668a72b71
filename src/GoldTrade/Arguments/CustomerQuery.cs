/*
 * Settable values with no logic; strings start null, PageIndex, PageSize and UserLevel 0, and the
 * four times DateTime.MinValue.
 */
using System;

namespace Arguments
{
    public class CustomerQuery
    {
        public string CharacterName { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CreateUser { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// EndCreateTime pairs with StartCreateTime and EndOrderTime with StartOrderTime; nothing
        /// here orders either pair.
        /// </summary>
        public DateTime EndCreateTime { get; set; }
        public DateTime EndOrderTime { get; set; }
        /// <summary>
        /// Extend1 to Extend3 are free strings with no meaning fixed in this class.
        /// </summary>
        public string Extend1 { get; set; }
        public string Extend2 { get; set; }
        public string Extend3 { get; set; }
        public string FullName { get; set; }
        public string GameServerCode { get; set; }
        public string OrderCode { get; set; }
        /// <summary>
        /// A string here, whereas AccountStockOrderQuery stores OrderType as an int.
        /// </summary>
        public string OrderType { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string PayEmail { get; set; }
        public DateTime StartCreateTime { get; set; }
        public DateTime StartOrderTime { get; set; }
        public int UserLevel { get; set; }
        public string WebSiteMark { get; set; }
    }
}
