namespace Model
{
    public class IPAddress
    {
    }
}
