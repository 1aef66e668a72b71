/*
 * Declares five statuses valued 0 to 4; an unset PlayerStatus equals Failed, since 0 is its
 * default.
 */
namespace Model.CRM
{
    public enum PlayerStatus
    {
        Failed = 0,
        Formal = 1,
        ToBeChecked = 2,
        VisitCheck = 3,
        ConfirmFailed = 4,
    }
}
