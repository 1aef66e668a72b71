/*
 * Adds enum PLLevelConfig to ARule: gamecode 0 to websitemark 3 as in PLGameConfig, then pricerate
 * 4.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLLevelConfig
        {
            gamecode,
            levelprice,
            losehour,
            websitemark,
            pricerate,
        }
    }
}
