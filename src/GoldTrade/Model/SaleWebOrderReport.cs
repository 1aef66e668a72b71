namespace Model
{
    public class SaleWebOrderReport
    {
    }
}
