/*
 * Adds enum DealerInfo to ARule: six members, Username 0 through LinkMan 5.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum DealerInfo
        {
            Username,
            Fullname,
            Email,
            AccountCode,
            MSNQQ,
            LinkMan,
        }
    }
}
