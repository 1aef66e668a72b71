/*
 * Declares IPLWebSiteManage in IDAL with no members to implement.
 */
namespace IDAL
{
    public interface IPLWebSiteManage
    {
    }
}
