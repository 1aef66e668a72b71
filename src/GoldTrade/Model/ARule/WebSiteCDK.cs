/*
 * Adds a nested ARule enum of five Up-prefixed members valued 0 to 4.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteCDK
        {
            UpName,
            UpCDKPrice,
            UpCDKTYPE,
            UpGameCode,
            UpWebSiteMark,
        }
    }
}
