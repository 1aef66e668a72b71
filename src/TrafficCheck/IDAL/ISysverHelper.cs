/*
 * Declares one parameterless read of the system version data.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 系统版本的数据访问
    /// </summary>
    public interface ISysverHelper
    {
        DataSet getSysver();
    }
}
