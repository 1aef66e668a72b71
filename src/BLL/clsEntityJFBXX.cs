/*
 * Declares a public class whose only member is an empty parameterless constructor.
 */
using CommonLib;
using System.Windows.Forms;

namespace BLL
{
    public class clsEntityJFBXX
    {
        public clsEntityJFBXX()
        {

        }


    }
}
