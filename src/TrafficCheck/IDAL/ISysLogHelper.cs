/*
 * Declares system-log queries by time span and log type, with a num/currentNum variant and a
 * count.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 系统日志的数据访问
    /// </summary>
    public interface ISysLogHelper
    {
        DataSet getSysLogInfo(string stime, string etime, string rzlx, string num, string currentNum);
        int getCount(string stime, string etime, string rzlx);
        DataSet getSysLogInfo(string stime, string etime, string rzlx);
    }
}
