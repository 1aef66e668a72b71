/*
 * Declares a void callback signature that takes one GameRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GameRefreshCallback(GameRefreshEventArgs e);
}
