/*
 * Reads, adds and updates WFLX rows keyed by BH; both writes pass the current user and an action
 * text to DbHelper.Change.
 */
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 违法类型 (WFLX), keyed by 编号 BH
    /// </summary>
    public class WFLXDAL : IWFLXHelper
    {
        public DataSet getWFLX(string BH)
        {
            return DbHelper.Query("select * from WFLX where BH=@p0", BH);
        }

        public string updateWFLX(WFLX wflx, string currentUser)
        {
            // BH binds @p0 and only selects the row, so the number itself is never changed here.
            return DbHelper.Change(currentUser, "更新违法类型", "update WFLX set WFMC=@p1,FKJE=@p2,KF=@p3 where BH=@p0", wflx.BH, wflx.WFMC, wflx.FKJE, wflx.KF);
        }

        public string insertWFLX(WFLX wflx, string currentUser)
        {
            return DbHelper.Change(currentUser, "新增违法类型", "insert into WFLX(BH,WFMC,FKJE,KF) values(@p0,@p1,@p2,@p3)", wflx.BH, wflx.WFMC, wflx.FKJE, wflx.KF);
        }

        public DataSet getWFLX()
        {
            return DbHelper.Query("select * from WFLX order by BH");
        }
    }
}
