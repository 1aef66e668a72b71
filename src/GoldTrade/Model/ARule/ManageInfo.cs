/*
 * Adds enum ManageInfo to ARule: thirteen members valued 0 to 12; ManageGuid is 5 and the plain
 * Guid 12.
 */
using System;

namespace Model
{
    public static partial class ARule
    {
        public enum ManageInfo
        {
            Aim,
            Email,
            FaceBook,
            Gtalk,
            ManageName,
            ManageGuid,
            MSN,
            MySpace,
            Remark,
            Yahoo,
            Coupon,
            GroupGuid,
            Guid,
        }
    }
}
