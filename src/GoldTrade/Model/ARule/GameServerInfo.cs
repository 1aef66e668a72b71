/*
 * Adds enum GameServerInfo to ARule: four members, ServerNameMain 0 through Code 3.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum GameServerInfo
        {
            ServerNameMain,
            ServerNameOther,
            ServerStatus,
            Code,
        }
    }
}
