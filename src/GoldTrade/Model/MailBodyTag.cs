namespace Model
{
    public class MailBodyTag
    {
        public string FullName { get; set; }
        public string PayPal { get; set; }
        public string UserName { get; set; }
        public string WebSiteMark { get; set; }
    }
}
