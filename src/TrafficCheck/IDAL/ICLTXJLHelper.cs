/*
 * Declares access to vehicle passage records (CLTXJL): raw queries and counts, logical deletion,
 * handling updates, neighbour navigation, flow and violation statistics, paged and exported
 * listings, and upload marking. CLTXJLDAL implements it over the V_CLTXJL view and lists only rows
 * not marked deleted.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 车辆通行记录的数据访问
    /// </summary>
    public interface ICLTXJLHelper
    {
        DataSet getCLTXJL(string cmdText);
        string deleteCLTXJL(string id, string currentUser);
        /// <summary>
        /// Updates the record, and only when that reports "1" saves the owner details through
        /// CZXXDAL.addAndUpdate.
        /// </summary>
        string updateCLTXJL(Cltxjl model, Czxx modelc, string currentUser);
        string updateCLTXJL(Cltxjl model, string currentUser);
        int GetCount(string cmdText);
        DataSet getFront(string sqlwhere, string id, string currentUser);
        DataSet getLast(string sqlwhere, string id, string currentUser);
        DataSet getCLLTJ(string stime, string etime, string placename, string driveway);
        DataSet getWZBL(string stime, string etime, string placename, string driveway);
        DataSet getLLFX(string time, string placename, string driveway);
        DataSet getDayLLTJ(string time);
        DataSet getTPID(string id);
        DataSet get_SpPageInfo(PageWhere pw);
        DataSet get_SpPageInfo_quick(PageWhere pw);
        DataSet getExportExcel(string ids, string sqlwhere);
        DataSet getExportExcelColumn(string ids, string sqlwhere, string columns);
        DataSet getQJCltxjl(PageWhere pw);
        DataSet getRealtimeFlow(string placename, string driveway, string timeInterval);
        int UpdateScbj(string strScbjList);
    }
}
