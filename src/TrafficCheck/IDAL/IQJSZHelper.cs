/*
 * Declares interval-setting (QJSZ) insert, update, delete by id and conditional lookup.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 区间设置的数据访问
    /// </summary>
    public interface IQJSZHelper
    {
        string insertQJSZ(QJSZ model);
        string updateQJSZ(QJSZ model);
        string deleteQJSZ(string id);
        DataSet getQJSZ(string sqlWhere);
    }
}
