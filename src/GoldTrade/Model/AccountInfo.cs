/*
 * Declares a settable account record whose second constructor passes itself and a DataRow to
 * Table.Fill, while the parameterless constructor leaves every property at its default so callers
 * can set the values one by one. Until set, strings are null, decimals zero, Guids Guid.Empty and
 * DateTimes DateTime.MinValue.
 */
using System;
using System.Data;
using DAL.Database.SqlServe;

namespace Model
{
    public class AccountInfo
    {
        public AccountInfo()
        {
        }
        /// <summary>
        /// Anything Table.Fill returns is discarded here, unlike CustomerInfo.GetModel, which
        /// returns Fill's result.
        /// </summary>
        public AccountInfo(DataRow row)
        {
            Table.Fill(this, row);
        }

        public string AccountDescription { get; set; }
        public int AccountFromType { get; set; }
        public int AccountIndex { get; set; }
        public string AccountName { get; set; }
        public int AccountSaleType { get; set; }
        public int AccountType { get; set; }
        public DateTime ConversionTime { get; set; }
        public decimal CostPrice { get; set; }
        public Guid CountryGuid { get; set; }
        public DateTime CreateInTime { get; set; }
        public DateTime CreateOutTime { get; set; }
        public decimal Discount { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string ID { get; set; }
        public string IamgeUrl { get; set; }
        public decimal Integral { get; set; }
        /// <summary>
        /// KeyGuidList and PropertyGuidList are single strings, not typed collections of Guids.
        /// </summary>
        public string KeyGuidList { get; set; }
        public string OperateName { get; set; }
        public string Password { get; set; }
        public string PropertyGuidList { get; set; }
        public string RealID { get; set; }
        public string Remark { get; set; }
        public int RoleLevel { get; set; }
        public string RoleName { get; set; }
        public decimal SalePrice { get; set; }
        public int SaleWhere { get; set; }
        public int Status { get; set; }
        public decimal StockPay { get; set; }
        public decimal StockPrice { get; set; }
        public string WebSiteGuid { get; set; }
    }
}
