/*
 * Adds a nested ARule enum of two members, AddTypeCode 0 and AddTypeName 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteCDKType
        {
            AddTypeCode,
            AddTypeName,
        }
    }
}
