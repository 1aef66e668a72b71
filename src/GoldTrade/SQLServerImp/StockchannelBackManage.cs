/*
 * StockchannelBackManage implements IStockchannelBackManage with an empty class body.
 */
using IDAL;

namespace SQLServerImp
{
    public class StockchannelBackManage : IStockchannelBackManage
    {
    }
}
