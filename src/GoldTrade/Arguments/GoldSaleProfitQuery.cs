namespace Arguments
{
    public class GoldSaleProfitQuery
    {
    }
}
