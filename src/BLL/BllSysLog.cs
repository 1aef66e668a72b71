using System.Data;

using DALFactory;
using IDAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 系统日志操作类
    /// </summary>
    public class BllSysLog
    {
        private readonly ISysLogHelper dal = DataAccess.createSysLog();

        /// <summary>
        /// 分页条件加载日志
        /// </summary>
        /// <param name="stime">开始时间</param>
        /// <param name="etime">结束时间</param>
        /// <param name="rzlx">日志类型</param>
        /// <param name="num">每页数量</param>
        /// <param name="currentNum">当前页</param>
        /// <returns>DataSet</returns>
        public DataSet getSysLogInfo( string stime,string etime,string rzlx,string num,string currentNum)
        {
            // num and currentNum are page size and page number as strings. No parsing happens
            // here.
            return dal.getSysLogInfo(stime, etime,rzlx, num, currentNum);
        }

        /// <summary>
        /// 获取系统日志数量
        /// </summary>
        /// <param name="stime">开始时间</param>
        /// <param name="etime">结束时间</param>
        /// <param name="rzlx">日志类型</param>
        /// <returns>Int</returns>
        public int getCount(string stime, string etime, string rzlx)
        {
            // Takes the same three filters as the paged query. The total matches the pages only
            // when the same values are used for both.
            return dal.getCount(stime, etime,rzlx);
        }

        /// <summary>
        /// 根据查询条件查询系统日志
        /// </summary>
        /// <param name="stime">开始时间</param>
        /// <param name="etime">结束时间</param>
        /// <param name="rzlx">日志类型</param>
        /// <returns>DataSet</returns>
        public DataSet getSysLogInfo(string stime, string etime,string rzlx)
        {
            // Unpaged overload taking the same filters.
            return dal.getSysLogInfo(stime, etime,rzlx);
        }
    }
}
