/*
 * Lists and counts SYSLOG rows under one shared filter, so a paged list and its total cover the
 * same rows. The paged and unpaged lists differ only in the DbHelper.Page suffix.
 */
using System;
using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 系统日志 (SYSLOG), by time ("yyyy-MM-dd HH:mm:ss" bounds, empty: open) and type (empty: all), newest first
    /// </summary>
    public class SysLogDAL : ISysLogHelper
    {
        /// <summary>
        /// An empty bound or type makes its test true. The times compare as text, which orders
        /// correctly because that format is fixed-width with the largest unit first.
        /// </summary>
        private const string Where = " from SYSLOG where (@p0='' or RZSJ>=@p0) and (@p1='' or RZSJ<=@p1) and (@p2='' or RZLX=@p2)";

        public DataSet getSysLogInfo(string stime, string etime, string rzlx, string num, string currentNum)
        {
            return DbHelper.Query("select *" + Where + " order by RZSJ desc" + DbHelper.Page(num, currentNum), stime, etime, rzlx);
        }

        public int getCount(string stime, string etime, string rzlx)
        {
            return Convert.ToInt32(DbHelper.Scalar("select count(*)" + Where, stime, etime, rzlx));
        }

        public DataSet getSysLogInfo(string stime, string etime, string rzlx)
        {
            return DbHelper.Query("select *" + Where + " order by RZSJ desc", stime, etime, rzlx);
        }
    }
}
