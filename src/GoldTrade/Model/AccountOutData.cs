/*
 * Declares a settable record of four decimal prices, creation and use times, the ints FromWhere
 * and SaleWhere, and text fields.
 */
using System;

namespace Model
{
    public class AccountOutData
    {
        public decimal ADPrice { get; set; }
        public decimal CBPrice { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUser { get; set; }
        public int FromWhere { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public decimal OtherPrice { get; set; }
        public decimal RefundPrice { get; set; }
        public string Remark { get; set; }
        public int SaleWhere { get; set; }
        /// <summary>
        /// UseTime and CreateTime start at DateTime.MinValue, which is how an unset time reads.
        /// </summary>
        public DateTime UseTime { get; set; }
    }
}
