/*
 * Reads and edits the HMD table. The list, the paged list and the count share one filter, so a
 * page and its total always agree. Writes pass the current user and an action text to
 * DbHelper.Change.
 */
using System;
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 黑名单 (HMD); hphm is a LIKE pattern (KeyBord makes them), an empty hpys any colour
    /// </summary>
    public class HMDDAL : IHMDHelper
    {
        private const string Where = " from HMD where HPHM like @p0 and (@p1='' or HPYS=@p1)";

        public DataSet getHMD(string hphm, string hpys)
        {
            return DbHelper.Query("select *" + Where + " order by HPHM", hphm, hpys);
        }

        public DataSet getHMD(string hphm, string hpys, string num, string currentNum)
        {
            return DbHelper.Query("select *" + Where + " order by HPHM" + DbHelper.Page(num, currentNum), hphm, hpys);
        }

        public string insertHMD(Hmd model, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增黑名单", "insert into HMD(HPHM,HPYS,BKYY,LRR,LRSJ) values(@p0,@p1,@p2,@p3,@p4)", model.HPHM, model.HPYS, model.BKYY, currentUser, DbHelper.Now());
        }

        public string deleteHMD(string hphm, string hpys, string currentUser)
        {
            // Deletion matches HPHM exactly, not as a LIKE pattern, so it removes only rows with
            // that exact number and colour.
            return DbHelper.Change(currentUser, "删除黑名单", "delete from HMD where HPHM=@p0 and HPYS=@p1", hphm, hpys);
        }

        public string getCount(string hphm, string hpys)
        {
            return Convert.ToString(DbHelper.Scalar("select count(*)" + Where, hphm, hpys));
        }
    }
}
