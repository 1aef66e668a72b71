/*
 * Adds enum DeptReportCost to ARule with a single member, F_Guid, valued 0.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum DeptReportCost
        {
            F_Guid,
        }
    }
}
