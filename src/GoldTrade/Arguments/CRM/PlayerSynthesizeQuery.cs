namespace Arguments.CRM
{
    public class PlayerSynthesizeQuery
    {
    }
}
