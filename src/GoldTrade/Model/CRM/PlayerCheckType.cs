/*
 * Declares check types with the explicit values 1 to 3, so default(PlayerCheckType), which is 0,
 * names none of them.
 */
namespace Model.CRM
{
    public enum PlayerCheckType
    {
        ManagerChange = 1,
        AccountCheck = 2,
        OrderCheck = 3,
    }
}
