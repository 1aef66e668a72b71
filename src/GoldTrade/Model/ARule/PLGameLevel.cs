/*
 * Adds enum PLGameLevel to ARule: websitemark 0, gamecode 1, professionguid 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLGameLevel
        {
            websitemark,
            gamecode,
            professionguid,
        }
    }
}
