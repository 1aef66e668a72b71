/*
 * Adds enum AccountProperty to ARule: GameCfgGuid 0, ImageName 1, Value 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum AccountProperty
        {
            GameCfgGuid,
            ImageName,
            Value,
        }
    }
}
