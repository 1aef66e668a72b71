namespace Arguments.CRM
{
    public class CRMPlayerInsertQuery
    {
    }
}
