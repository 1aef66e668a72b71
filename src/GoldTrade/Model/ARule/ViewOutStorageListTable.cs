/*
 * Adds enum ViewOutStorageListTable to ARule: fourteen members in alphabetical order,
 * AccountPartGuid 0 through WebSiteMark 13.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum ViewOutStorageListTable
        {
            AccountPartGuid,
            Company,
            GameServerCode,
            OperateUser,
            OrderStatus,
            /// <summary>
            /// Alphabetical order puts OrderTimeEnd 5 before OrderTimeStart 6, and TimeEnd 10
            /// before TimeStart 11.
            /// </summary>
            OrderTimeEnd,
            OrderTimeStart,
            SaleOrderCode,
            SaleOrderGuid,
            Status,
            TimeEnd,
            TimeStart,
            Type,
            WebSiteMark,
        }
    }
}
