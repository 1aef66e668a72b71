namespace Model
{
    public class GoldSalePriceUpdateLog
    {
    }
}
