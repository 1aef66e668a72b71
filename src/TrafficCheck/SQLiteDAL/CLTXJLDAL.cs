using System;
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 车辆通行记录 (CLTXJL, read through V_CLTXJL with the site, lane and violation names).
    /// A record deleted (SFSC=1) is kept but no more listed; the pages give their own SQL to
    /// getCLTXJL and GetCount and their own conditions (sqlwhere, PageWhere.StrWhere).
    /// </summary>
    public class CLTXJLDAL : ICLTXJLHelper
    {
        private const string Site = " and (@p2='' or DDMC=@p2) and (@p3='' or CDMC=@p3)";
        private const string Span = " from V_CLTXJL where SFSC=0 and JGSJ>=@p0 and JGSJ<=@p1" + Site;
        private const string Day = " from V_CLTXJL where SFSC=0 and substr(JGSJ,1,10)=@p0";
        /// <summary>the sites of the user's department</summary>
        private const string UserSites = " and DDID in (select p.DDID from DEPTPOWER p join USERINFO u on u.USERDEPT=p.DEPTID where u.USERNAME=@p1)";

        private static string And(string sqlwhere)
        {
            return string.IsNullOrEmpty(sqlwhere) ? "" : " and (" + sqlwhere + ")";
        }

        public DataSet getCLTXJL(string cmdText)
        {
            return DbHelper.Query(cmdText);
        }

        /// <summary>逻辑删除</summary>
        public string deleteCLTXJL(string id, string currentUser)
        {
            return DbHelper.Change(currentUser, "删除通行记录", "update CLTXJL set SFSC=1 where JLID=@p0", id);
        }

        /// <summary>处理记录 and keep its owner's information</summary>
        public string updateCLTXJL(Cltxjl model, Czxx modelc, string currentUser)
        {
            string result = updateCLTXJL(model, currentUser);
            return result == "1" ? new CZXXDAL().addAndUpdate(modelc, currentUser) : result;
        }

        /// <summary>处理记录: its plate, violation and state, with who handled it and when</summary>
        public string updateCLTXJL(Cltxjl model, string currentUser)
        {
            return DbHelper.Change(currentUser, "处理通行记录", "update CLTXJL set HPHM=@p1,HPYS=@p2,WFLX=@p3,CLZT=@p4,CLR=@p5,CLSJ=@p6 where JLID=@p0",
                model.JLID, model.HPHM, model.HPYS, model.WFLX, model.CLZT, currentUser, DbHelper.Now());
        }

        public int GetCount(string cmdText)
        {
            return Convert.ToInt32(DbHelper.Scalar(cmdText));
        }

        /// <summary>上一条: the record before id that the user may see</summary>
        public DataSet getFront(string sqlwhere, string id, string currentUser)
        {
            return DbHelper.Query("select * from V_CLTXJL where SFSC=0 and JLID<@p0" + UserSites + And(sqlwhere) + " order by JLID desc limit 1", id, currentUser);
        }

        /// <summary>下一条</summary>
        public DataSet getLast(string sqlwhere, string id, string currentUser)
        {
            return DbHelper.Query("select * from V_CLTXJL where SFSC=0 and JLID>@p0" + UserSites + And(sqlwhere) + " order by JLID limit 1", id, currentUser);
        }

        /// <summary>车流量 (LL) by site and lane; an empty site or lane name is any</summary>
        public DataSet getCLLTJ(string stime, string etime, string placename, string driveway)
        {
            return DbHelper.Query("select DDMC,CDMC,count(*) as LL" + Span + " group by DDID,CDID order by DDID,CDID", stime, etime, placename, driveway);
        }

        /// <summary>违章比率: all (ZS), with a violation (WZS), and the per cent (WZBL)</summary>
        public DataSet getWZBL(string stime, string etime, string placename, string driveway)
        {
            return DbHelper.Query("select count(*) as ZS,ifnull(sum(ifnull(WFLX,'')<>''),0) as WZS,round(100.0*sum(ifnull(WFLX,'')<>'')/count(*),2) as WZBL" + Span,
                stime, etime, placename, driveway);
        }

        /// <summary>流量分析: the day's flow by hour (XS)</summary>
        public DataSet getLLFX(string time, string placename, string driveway)
        {
            return DbHelper.Query("select substr(JGSJ,12,2) as XS,count(*) as LL" + Day + Site + " group by XS order by XS", time, null, placename, driveway);
        }

        /// <summary>the day's flow by site</summary>
        public DataSet getDayLLTJ(string time)
        {
            return DbHelper.Query("select DDMC,count(*) as LL" + Day + " group by DDID order by DDID", time);
        }

        public DataSet getTPID(string id)
        {
            return DbHelper.Query("select TPID,TPLX from TPJL where JLID=@p0 order by TPID", id);
        }

        private static DataSet Page(PageWhere pw, string fields, bool org, bool page)
        {
            return DbHelper.Query("select " + fields + " from V_CLTXJL where SFSC=0 and (@p0='' or JGSJ>=@p0) and (@p1='' or JGSJ<=@p1)" + (org ? " and ZZJGID=@p2" : "") +
                And(pw.StrWhere) + " order by JGSJ desc,JLID desc" + (page ? DbHelper.Page(pw.PageSize.ToString(), pw.PageIndex.ToString()) : ""),
                pw.StartTime ?? "", pw.EndTime ?? "", pw.Zzjgid);
        }

        public DataSet get_SpPageInfo(PageWhere pw)
        {
            return Page(pw, "*", false, true);
        }

        /// <summary>分页, in the organisation pw.Zzjgid</summary>
        public DataSet get_SpPageInfo_quick(PageWhere pw)
        {
            return Page(pw, "*", true, true);
        }

        /// <summary>the ids (JLID) of all the records the conditions keep</summary>
        public DataSet getQJCltxjl(PageWhere pw)
        {
            return Page(pw, "JLID", false, false);
        }

        /// <summary>导出: the records of the ids ("1,2,3") or, with none, of the condition</summary>
        public DataSet getExportExcel(string ids, string sqlwhere)
        {
            return getExportExcelColumn(ids, sqlwhere, "*");
        }

        public DataSet getExportExcelColumn(string ids, string sqlwhere, string columns)
        {
            return DbHelper.Query("select " + columns + " from V_CLTXJL where SFSC=0" + (string.IsNullOrEmpty(ids) ? And(sqlwhere) : " and " + DbHelper.InList("JLID", 0)) + " order by JLID", ids);
        }

        /// <summary>车流量监控: the flow by site and lane in the last timeInterval minutes</summary>
        public DataSet getRealtimeFlow(string placename, string driveway, string timeInterval)
        {
            return DbHelper.Query("select DDMC,CDMC,count(*) as LL" + Span + " group by DDID,CDID order by DDID,CDID",
                DateTime.Now.AddMinutes(-int.Parse(timeInterval)).ToString("yyyy-MM-dd HH:mm:ss"), "9999", placename, driveway);
        }

        /// <summary>标记已上传; returns the records marked</summary>
        public int UpdateScbj(string strScbjList)
        {
            return DbHelper.Execute("update CLTXJL set SCBJ=1 where " + DbHelper.InList("JLID", 0), strScbjList);
        }
    }
}
