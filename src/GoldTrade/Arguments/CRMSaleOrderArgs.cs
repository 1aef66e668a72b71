namespace Arguments
{
    public class CRMSaleOrderArgs
    {
    }
}
