namespace Arguments
{
    public class WebSiteGuestQuery
    {
    }
}
