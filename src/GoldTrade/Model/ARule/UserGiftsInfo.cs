/*
 * Adds enum UserGiftsInfo to ARule: GiftsDescription 0, GiftsName 1, GiftsType 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum UserGiftsInfo
        {
            GiftsDescription,
            GiftsName,
            GiftsType,
        }
    }
}
