namespace Model
{
    public class ItemOrderProduct
    {
    }
}
