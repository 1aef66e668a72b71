/*
 * Broad set of settable filter values with no behaviour; strings, lists and arrays start null,
 * numbers 0, DateTimes DateTime.MinValue and CountryGuid Guid.Empty, and no property is derived
 * from another.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class AccountQuery
    {
        public string AccountDesciption { get; set; }
        public int AccountFromType { get; set; }
        /// <summary>
        /// An array, like Status, so its length is fixed once assigned, unlike the List properties
        /// beside it.
        /// </summary>
        public int[] AccountSaleType { get; set; }
        public int AccountType { get; set; }
        public Guid CountryGuid { get; set; }
        /// <summary>
        /// Each creation start and end pair is stored independently; no code here checks that start
        /// precedes end.
        /// </summary>
        public DateTime CreateInTimeEnd { get; set; }
        public DateTime CreateInTimeStart { get; set; }
        public DateTime CreateOutTimeEnd { get; set; }
        public DateTime CreateOutTimeStart { get; set; }
        public string Description { get; set; }
        public List<decimal> Discount { get; set; }
        public int EndLevel { get; set; }
        public int EndPrice { get; set; }
        public string GameCode { get; set; }
        public string GameServerCode { get; set; }
        public string ID { get; set; }
        public int Level { get; set; }
        public string OperateName { get; set; }
        /// <summary>
        /// Paging values start at 0 and are not range-checked here, and RecordCount is just another
        /// settable int.
        /// </summary>
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public List<string> Properties { get; set; }
        public List<string> PropertyList { get; set; }
        public string Race { get; set; }
        public string RealID { get; set; }
        public int RecordCount { get; set; }
        public string RoleName { get; set; }
        public int SaleWhere { get; set; }
        public string SortBy { get; set; }
        public int StartLevel { get; set; }
        public decimal StartPrice { get; set; }
        public int[] Status { get; set; }
        public string UnionCode { get; set; }
        public string WebSiteGuid { get; set; }
        public string WebSiteMark { get; set; }
        public string Work { get; set; }
    }
}
