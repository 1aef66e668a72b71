/*
 * Adds enum PLGameConfig to ARule: five lowercase members, gamecode 0 through gamecodelist 4.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLGameConfig
        {
            gamecode,
            levelprice,
            losehour,
            websitemark,
            gamecodelist,
        }
    }
}
