/*
 * Lists event kinds: Remove is negative, Edit zero, Add and Override positive.
 */
namespace BLL.Event
{
    public enum EventType : int
    {
        Remove = -1,
        Edit = 0,
        Add = 1,
        Override = 2,
    }
}
