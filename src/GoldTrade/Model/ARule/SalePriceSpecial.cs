/*
 * Adds enum SalePriceSpecial to ARule: eight members, GameServerCode 0 through Guid 7, in
 * declaration order.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum SalePriceSpecial
        {
            GameServerCode,
            WebSiteMark,
            SpecialPrice,
            SpecialStatus,
            SpecialValue,
            GameCode,
            NextOrLast,
            Guid,
        }
    }
}
