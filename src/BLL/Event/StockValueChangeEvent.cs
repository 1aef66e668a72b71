/*
 * Declares a void callback taking a website mark, game server code and decimal stock value.
 */
namespace BLL.Event
{
    public delegate void StockValueChangeEventCallBack(string websitemark, string gameservercode, decimal stockvalue);
}
