/*
 * Declares site (DDXX) insert, update, delete and conditional lookup, implemented by DDXXDAL.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 地点信息的数据访问
    /// </summary>
    public interface IDDXXHelper
    {
        string insertDDXX(Ddxx model);
        string updateDDXX(Ddxx model);
        string deleteDDXX(string ID);
        DataSet getDDXX(string strWhere);
    }
}
