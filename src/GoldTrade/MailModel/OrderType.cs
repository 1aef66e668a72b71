namespace MailModel
{
    public class OrderType
    {
        public static string Sale { get; set; }
    }
}
