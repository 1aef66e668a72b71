/*
 * Declares user-log (TB_YHRZGL) queries by time span, log type and a condition, with a
 * num/currentNum variant and a count.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// 用户日志 (tb_yhrzgl)的数据访问
    /// </summary>
    public interface IUserLogHelper
    {
        DataSet getUserLogInfo(string stime, string etime, string rzlx, string condition, string num, string currentNum);
        int getCount(string stime, string etime, string rzlx, string condition);
        DataSet getUserLogInfo(string stime, string etime, string rzlx, string condition);
    }
}
