/*
 * Adds enum UserWebGameServer to ARule: GuidUser is 0 and Gamecode 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum UserWebGameServer
        {
            GuidUser,
            Gamecode,
        }
    }
}
