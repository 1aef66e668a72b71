/*
 * Declares one query of region upload interfaces by a condition string.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 区域上传接口的数据访问
    /// </summary>
    public interface IRegionInterfaceHelper
    {
        DataSet getRegionInterface(string sqlWhere);
    }
}
