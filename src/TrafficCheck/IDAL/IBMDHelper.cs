/*
 * Declares the whitelist (BMD) lookup, insert and delete; BMDDAL implements it, returning change
 * results as strings.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 白名单的数据访问
    /// </summary>
    public interface IBMDHelper
    {
        DataSet getBMD(string hphm, string hpys);
        string insertBMD(string hphm, string hpys, string xxms, string sxfw, string currentUser);
        string deleteBMD(string hphm, string hpys, string currentUser);
    }
}
