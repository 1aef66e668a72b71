namespace Model
{
    public class ManageGroup
    {
    }
}
