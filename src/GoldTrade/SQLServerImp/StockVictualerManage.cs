/*
 * Holds an empty class, StockVictualerManage, with no members.
 */
namespace SQLServerImp
{
    public class StockVictualerManage
    {
    }
}
