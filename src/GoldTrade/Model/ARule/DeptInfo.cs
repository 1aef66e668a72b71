/*
 * Adds enum DeptInfo to ARule: DeptCode 0, DeptName 1, Status 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum DeptInfo
        {
            DeptCode,
            DeptName,
            Status,
        }
    }
}
