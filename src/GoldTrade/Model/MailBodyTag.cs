namespace Model
{
    /// <summary>
    /// The placeholders of the mail templates, written as the order columns' are: {{Name}}.
    /// </summary>
    public class MailBodyTag
    {
        public string FullName { get; set; } = "{{FullName}}";
        public string PayPal { get; set; } = "{{PayPal}}";
        public string UserName { get; set; } = "{{UserName}}";
        public string WebSiteMark { get; set; } = "{{WebSiteMark}}";
    }
}
