/*
 * An empty class that declares no members of its own.
 */
namespace Arguments
{
    public class PeerSiteQuery
    {
    }
}
