/*
 * Adds enum GameAccountInfo to ARule: nine members, AccountName 0 through DisableUsername 8, in
 * declaration order.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum GameAccountInfo
        {
            AccountName,
            DisableReason,
            GameCode,
            AccountStatus,
            MaxStore,
            Type,
            DisableTime,
            DisableUsercode,
            DisableUsername,
        }
    }
}
