/*
 * Adds enum ItemProductInfo to ARule: eleven members, GameServerCode 0 through ItemTypeGuid 10, in
 * declaration order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ItemProductInfo
        {
            GameServerCode,
            GameServerName,
            ItemName,
            ItemPhotoUrl,
            ItemPrice,
            ItemRemark,
            ItemShowIndex,
            ItemValue,
            State,
            WebSiteMark,
            ItemTypeGuid,
        }
    }
}
