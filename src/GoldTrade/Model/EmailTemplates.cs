namespace Model
{
    public class EmailTemplates
    {
    }
}
