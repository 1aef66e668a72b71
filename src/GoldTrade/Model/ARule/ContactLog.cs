/*
 * Adds enum ContactLog to ARule: four members, ContactType 0 through Status 3.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ContactLog
        {
            ContactType,
            GuidPlayer,
            LogContent,
            Status,
        }
    }
}
