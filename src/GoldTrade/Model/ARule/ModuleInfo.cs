/*
 * Adds enum ModuleInfo to ARule: Code 0, Name 1, Status 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ModuleInfo
        {
            Code,
            Name,
            Status,
        }
    }
}
