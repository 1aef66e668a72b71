/*
 * Declares device insert, update, delete by the identifier SBBS, and lookup by a condition string.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 设备信息的数据访问
    /// </summary>
    public interface IDeviceHelper
    {
        string insertDevice(Device model);
        string updateDevice(Device model);
        string deleteDevice(string SBBS);
        DataSet getDevice(string sqlWhere);
    }
}
