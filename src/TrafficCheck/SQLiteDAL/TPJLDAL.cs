using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 图片记录 (TPJL); the pages give their own SQL to getTPJL and getSingleTPJL
    /// </summary>
    public class TPJLDAL : ITPJLHelper
    {
        public DataSet getTPJL(string cmdText)
        {
            return DbHelper.Query(cmdText);
        }

        /// <summary>
        /// 通行记录 id 的某类型 (TPLX) 图片
        /// </summary>
        public DataSet getTPJLById(string id, string type)
        {
            return DbHelper.Query("select * from TPJL where JLID=@p0 and TPLX=@p1 order by TPID", id, type);
        }

        public DataSet getSingleTPJL(string strsql)
        {
            return DbHelper.Query(strsql);
        }
    }
}
