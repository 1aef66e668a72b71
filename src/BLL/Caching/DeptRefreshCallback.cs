/*
 * Declares a void callback signature that takes one DeptRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void DeptRefreshCallback(DeptRefreshEventArgs e);
}
