namespace Arguments
{
    public class GoldSaleCharacterLogQuery
    {
    }
}
