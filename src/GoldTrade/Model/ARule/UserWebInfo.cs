/*
 * Adds enum UserWebInfo to ARule: seventeen members valued 0 to 16, the first fourteen in
 * alphabetical order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum UserWebInfo
        {
            AccountBand,
            AccountCode,
            AccountName,
            City,
            CommanyName,
            Comments,
            Country,
            Email,
            LinkMan,
            MSNQQ,
            PhoneOne,
            PhoneTwo,
            Province,
            ZipCode,
            /// <summary>
            /// UserLevel 14, Address 15 and GuidUser 16 follow after the alphabetical run.
            /// </summary>
            UserLevel,
            Address,
            GuidUser,
        }
    }
}
