/*
 * Declares an empty class in BLL.Common with no members or behavior.
 */
using DataAcc;
using CommonLib;

namespace BLL.Common
{
    public class clsFenXiBiao
    {
    }
}
