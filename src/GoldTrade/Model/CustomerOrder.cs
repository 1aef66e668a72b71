/*
 * Declares a flat customer order record that links a customer and a character by Guid and holds
 * product, price and payment fields.
 */
using System;

namespace Model
{
    public class CustomerOrder
    {
        public Guid CharacterGuid { get; set; }
        public string CharacterName { get; set; }
        public string CreateIp { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid CustomerGuid { get; set; }
        public string Extend1 { get; set; }
        public string Extend2 { get; set; }
        public string Extend3 { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string OrderCode { get; set; }
        public DateTime OrderTime { get; set; }
        /// <summary>
        /// OrderType is a string here, while other order records such as CRMOrderInfo type it as
        /// int.
        /// </summary>
        public string OrderType { get; set; }
        public string PayMethod { get; set; }
        public string Preferential { get; set; }
        public string ProductName { get; set; }
        public decimal ProductValue { get; set; }
        /// <summary>
        /// ProductValue and TotalPrice are decimal and start at zero.
        /// </summary>
        public decimal TotalPrice { get; set; }
        public string WebSiteMark { get; set; }
    }
}
