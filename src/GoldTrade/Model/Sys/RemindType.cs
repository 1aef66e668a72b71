/*
 * Single-member enum; CRMChange is 0, which is also the type's default.
 */
namespace Model.Sys
{
    public enum RemindType
    {
        CRMChange,
    }
}
