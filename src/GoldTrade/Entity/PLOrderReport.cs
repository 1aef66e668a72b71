/*
 * An empty class with no members beyond those of object.
 */
namespace Entity
{
    public class PLOrderReport
    {
    }
}
