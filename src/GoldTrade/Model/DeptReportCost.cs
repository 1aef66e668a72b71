namespace Model
{
    public class DeptReportCost
    {
    }
}
