/*
 * An enum with no named members, declared outside Named; its default is 0.
 */
namespace Arguments
{
    public enum PLItemTypes
    {
    }
}
