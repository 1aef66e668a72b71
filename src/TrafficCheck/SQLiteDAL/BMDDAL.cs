/*
 * Stores whitelist rows in BMD through DbHelper; inserts and deletes are logged for the current
 * user, and the insert also records who entered the row and when.
 */
using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 白名单 (BMD); hphm is a LIKE pattern (KeyBord makes them), an empty hpys any colour
    /// </summary>
    public class BMDDAL : IBMDHelper
    {
        public DataSet getBMD(string hphm, string hpys)
        {
            // An empty hpys matches every colour; hphm is used as given, so without wildcards it
            // matches one plate exactly.
            return DbHelper.Query("select * from BMD where HPHM like @p0 and (@p1='' or HPYS=@p1) order by HPHM", hphm, hpys);
        }

        public string insertBMD(string hphm, string hpys, string xxms, string sxfw, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增白名单", "insert into BMD(HPHM,HPYS,XXMS,SXFW,LRR,LRSJ) values(@p0,@p1,@p2,@p3,@p4,@p5)", hphm, hpys, xxms, sxfw, currentUser, DbHelper.Now());
        }

        public string deleteBMD(string hphm, string hpys, string currentUser)
        {
            // Both plate and colour must match exactly; when no row has them the result is "0" and
            // nothing is logged.
            return DbHelper.Change(currentUser, "删除白名单", "delete from BMD where HPHM=@p0 and HPYS=@p1", hphm, hpys);
        }
    }
}
