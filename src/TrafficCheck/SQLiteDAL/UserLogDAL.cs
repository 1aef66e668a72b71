/*
 * Lists and counts TB_YHRZGL rows under one shared filter, so a page and the total agree.
 */
using System;
using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 用户日志 (TB_YHRZGL), by time and type as SysLogDAL, and a condition found in the user's
    /// name or the content; newest first
    /// </summary>
    public class UserLogDAL : IUserLogHelper
    {
        /// <summary>
        /// ifnull turns NULL names or contents into '', so an empty condition gives the pattern
        /// '%%' and every row passes; with "abc", a row passes when either column holds abc.
        /// </summary>
        private const string Where = " from TB_YHRZGL where (@p0='' or CZSJ>=@p0) and (@p1='' or CZSJ<=@p1) and (@p2='' or RZLX=@p2)" +
            " and (ifnull(YHM,'') like '%'||@p3||'%' or ifnull(RZNR,'') like '%'||@p3||'%')";

        public DataSet getUserLogInfo(string stime, string etime, string rzlx, string condition, string num, string currentNum)
        {
            // ID desc breaks ties between entries with the same CZSJ, so their order stays the
            // same from page to page.
            return DbHelper.Query("select *" + Where + " order by CZSJ desc,ID desc" + DbHelper.Page(num, currentNum), stime, etime, rzlx, condition);
        }

        public int getCount(string stime, string etime, string rzlx, string condition)
        {
            return Convert.ToInt32(DbHelper.Scalar("select count(*)" + Where, stime, etime, rzlx, condition));
        }

        public DataSet getUserLogInfo(string stime, string etime, string rzlx, string condition)
        {
            return DbHelper.Query("select *" + Where + " order by CZSJ desc,ID desc", stime, etime, rzlx, condition);
        }
    }
}
