namespace Arguments.CRM
{
    public class CRMOrderQuery
    {
    }
}
