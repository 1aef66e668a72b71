/*
 * One member, CRM = 1; a default-valued CRMStatus is 0, which names none.
 */
namespace Arguments.CRM
{
    public enum CRMStatus
    {
        CRM = 1,
    }
}
