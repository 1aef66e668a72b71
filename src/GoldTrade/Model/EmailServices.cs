namespace Model
{
    public class EmailServices
    {
    }
}
