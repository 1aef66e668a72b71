namespace MailModel
{
    public class MailTaskType
    {
        public static int Immediate { get; set; }
    }
}
