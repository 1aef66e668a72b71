/*
 * Forwards user-log queries to the data-access object from DataAccess: one getUserLogInfo overload
 * also passes num and currentNum, the other omits them, and getCount takes the same four filters
 * and returns an int.
 */
using System.Data;
using DALFactory;
using IDAL;
namespace BLL
{
    /// <summary>
    /// tb_yhrzgl 的类
    /// </summary>
    public class BllUserLog
    {
        private readonly IUserLogHelper dal = DataAccess.createUserLog();
        public DataSet getUserLogInfo(string stime, string etime, string rzlx, string condition, string num, string currentNum)
        {
            return dal.getUserLogInfo(stime, etime, rzlx, condition, num, currentNum);
        }
        public int getCount(string stime, string etime, string rzlx, string condition)
        {
            return dal.getCount(stime, etime, rzlx, condition);
        }
        public DataSet getUserLogInfo(string stime, string etime, string rzlx, string condition)
        {
            return dal.getUserLogInfo(stime, etime, rzlx, condition);
        }
    }
}
