/*
 * Adds enum ItemOrderInfo to ARule: 17 members valued 0 to 16, CharacterName first, WebSiteMark
 * last.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum ItemOrderInfo
        {
            CharacterName,
            Comments,
            Email,
            FullName,
            GameServerCode,
            GameServerName,
            PhoneOne,
            PhoneTwo,
            SaleTotalPrice,
            SaleTotalValue,
            State,
            Guid,
            OrderCode,
            /// <summary>
            /// CreateTimeStart is 13 and CreateTimeEnd 14; GameCode and WebSiteMark follow as 15
            /// and 16.
            /// </summary>
            CreateTimeStart,
            CreateTimeEnd,
            GameCode,
            WebSiteMark,
        }
    }
}
