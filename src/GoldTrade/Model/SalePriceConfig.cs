namespace Model
{
    public class SalePriceConfig
    {
    }
}
