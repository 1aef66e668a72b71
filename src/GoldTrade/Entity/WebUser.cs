/*
 * Declares WebUser as a class with no members of its own.
 */
namespace Entity
{
    public class WebUser
    {
    }
}
