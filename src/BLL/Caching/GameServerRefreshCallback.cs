/*
 * Declares a void callback signature that takes a GameServerRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GameServerRefreshCallback(GameServerRefreshEventArgs e);
}
