/*
 * Adds a nested ARule enum of two members, SiteManageCode 0 and SiteManageName 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteManage
        {
            SiteManageCode,
            SiteManageName,
        }
    }
}
