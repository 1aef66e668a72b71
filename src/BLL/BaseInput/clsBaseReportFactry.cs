/*
 * Maps a year string to its base-report class behind IBaseReport. "2010", "2009" and "2008" pick
 * their own class.
 */
using BLL.BaseInput.B2008;
using BLL.BaseInput.B2009;
using BLL.BaseInput.B2010;

namespace BLL.BaseInput
{
    /// <summary>
    /// 获取基表报表对象
    /// </summary>
    public class clsBaseReportFactry
    {
        public clsBaseReportFactry()
        {

        }

        public static IBaseReport GetBaseReportMngr(string sYear)
        {
            IBaseReport BRM = null;

            // Any other string, null included, falls to default.
            switch (sYear)
            {
                case "2010":
                    BRM = new clsBaseReport2010();
                    break;
                case "2009":
                    BRM = new clsBaseReport2009();
                    break;
                case "2008":
                    BRM = new clsBaseReport2008();
                    break;
                default:
                    // Unknown years fall back to the 2010 layout, so a non-null object is always
                    // returned.
                    BRM = new clsBaseReport2010();
                    break;
            }

            return BRM;
        }
    }
}
