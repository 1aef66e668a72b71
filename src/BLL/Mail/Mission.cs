/*
 * Declares static Start and Stop methods and a static constructor, none of which do any work.
 */
using Model;
using Arguments;

namespace BLL.Mail
{
    public class Mission
    {
        static Mission()
        {
        }

        public static void Start()
        {
        }

        public static void Stop()
        {
        }
    }
}
