/*
 * Declares a void callback signature that takes one WebSiteRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void WebSiteRefreshCallback(WebSiteRefreshEventArgs e);
}
