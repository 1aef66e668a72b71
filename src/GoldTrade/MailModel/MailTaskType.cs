/*
 * Declares MailTaskType with one member, Immediate, whose value 0 is the enum's default.
 */
namespace MailModel
{
    public enum MailTaskType
    {
        Immediate,
    }
}
