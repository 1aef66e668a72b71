namespace Arguments
{
    public class SaleWebOrderReportArgs
    {
    }
}
