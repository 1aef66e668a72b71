/*
 * Declares lane (CDXX) storage and lookups; CDXXDAL implements it, each getter taking a raw
 * condition, possibly empty.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 车道信息的数据访问
    /// </summary>
    public interface ICDXXHelper
    {
        string insertCDXX(Cdxx cdxx);
        string updateCDXX(Cdxx cdxx);
        string deleteCDXX(string id);
        DataSet getCDXX(string sqlWhere);
        DataSet getName(string sqlWhere);
        DataSet getXSFX(string sqlWhere);
    }
}
