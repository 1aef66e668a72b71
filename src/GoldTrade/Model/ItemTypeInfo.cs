namespace Model
{
    public class ItemTypeInfo
    {
    }
}
