/*
 * Adds a nested ARule enum of three members: TypeName 0, TypeCode 1 and WebSiteMark 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteNewsType
        {
            TypeName,
            TypeCode,
            WebSiteMark,
        }
    }
}
