/*
 * Declares violation-type (WFLX) access: lookup by number BH or of all types, insert and update.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 违法类型的数据访问
    /// </summary>
    public interface IWFLXHelper
    {
        DataSet getWFLX(string BH);
        string updateWFLX(WFLX wflx, string currentUser);
        string insertWFLX(WFLX wflx, string currentUser);
        DataSet getWFLX();
    }
}
