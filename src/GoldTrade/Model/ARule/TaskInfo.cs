/*
 * Adds enum TaskInfo to ARule: nine members, Comment 0 through ManageName 8, with StartTime 6 and
 * EndTime 7.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum TaskInfo
        {
            Comment,
            ContactCyc,
            PlayerLevel,
            Status,
            TaskType,
            TaskColor,
            StartTime,
            EndTime,
            ManageName,
        }
    }
}
