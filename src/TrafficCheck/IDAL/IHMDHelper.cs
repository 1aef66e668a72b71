/*
 * Declares blacklist (HMD) access by plate number and colour: a full lookup, one taking num and
 * currentNum, a count returned as a string, insert and delete.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 黑名单的数据访问
    /// </summary>
    public interface IHMDHelper
    {
        DataSet getHMD(string hphm, string hpys);
        DataSet getHMD(string hphm, string hpys, string num, string currentNum);
        string insertHMD(Hmd model, string currentUser);
        string deleteHMD(string hphm, string hpys, string currentUser);
        string getCount(string hphm, string hpys);
    }
}
