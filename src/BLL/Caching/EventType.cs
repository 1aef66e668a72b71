/*
 * Lists cache change kinds: removals negative, Update zero, Insert and Init positive.
 */
namespace BLL.Caching
{
    public enum EventType : int
    {
        RemoveAll = -2,
        Remove = -1,
        Update = 0,
        Insert = 1,
        Init = 2,
    }
}
