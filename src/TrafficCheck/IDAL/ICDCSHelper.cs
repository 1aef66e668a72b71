/*
 * Declares lane-parameter (CDCS) storage; CDCSDAL implements it with string results and
 * caller-built where conditions.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 车道参数的数据访问
    /// </summary>
    public interface ICDCSHelper
    {
        string insertCDCS(Cdcs cdcs);
        string updateCDCS(Cdcs cdcs);
        string updateShortCDCS(Cdcs model);
        string deleteCDCS(string id);
        DataSet getCDCS(string sqlWhere);
    }
}
