/*
 * Adds a nested ARule enum of two members, QQTypeCode 0 and QQTypeName 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteQQType
        {
            QQTypeCode,
            QQTypeName,
        }
    }
}
