namespace Model
{
    public class ItemAdmin
    {
    }
}
