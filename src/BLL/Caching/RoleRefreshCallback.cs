/*
 * Declares a void callback signature that takes one RoleRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void RoleRefreshCallback(RoleRefreshEventArgs e);
}
