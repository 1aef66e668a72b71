/*
 * Adds enum EmailTask to ARule: twelve members listed alphabetically, valued AddTime 0 through
 * WebSiteMark 11.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum EmailTask
        {
            AddTime,
            Body,
            Degree,
            Description,
            Enabled,
            Interval,
            IsBodyHtml,
            MailTaskName,
            MailTaskType,
            StrDatetime,
            Subject,
            WebSiteMark,
        }
    }
}
