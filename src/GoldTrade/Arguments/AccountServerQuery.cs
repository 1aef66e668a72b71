namespace Arguments
{
    public class AccountServerQuery
    {
    }
}
