using System.Data;
using IDAL;
using DALFactory;
using Model;

namespace BLL
{
    /// <summary>
    /// 处理通行记录
    /// </summary>
    public class BllCLTXJL
    {
        /// <summary>
        /// The helper is created once per instance through DataAccess.createCLTXJL.
        /// </summary>
        private readonly ICLTXJLHelper dal = DataAccess.createCLTXJL();

        /// <summary>
        /// 处理通行记录页面加载
        /// </summary>
        /// <param name="cmdText">sql语句</param>
        /// <returns>Data</returns>
        public DataSet getCLTXJL( string cmdText)
        {
            // cmdText is handed to the data layer as it stands.
            return dal.getCLTXJL(cmdText);
        }
        /// <summary>
        /// 逻辑删除通行记录
        /// </summary>
        /// <param name="id">jlid</param>
        /// <param name="currentUser">用户名</param>
        /// <returns></returns>
        public string deleteCLTXJL(string id, string currentUser)
        {
            // currentUser travels with the id, so the data layer receives who made the change.
            return dal.deleteCLTXJL(id, currentUser);
        }

        /// <summary>
        /// 1 非现违章通信记录处理
        /// 2 批量检验功能,
        /// </summary>
        /// <param name="model"></param>
        /// <param name="modelc"></param>
        /// <param name="currentUser"></param>
        /// <returns></returns>
        public string updateCLTXJL(Model.Cltxjl model, Model.Czxx modelc, string currentUser)
        {
            // This overload also hands over a Czxx model. The two-argument overload below sends
            // only the record and the user.
            return dal.updateCLTXJL(model, modelc, currentUser);
        }

        /// <summary>
        /// 处理通行记录
        /// </summary>
        /// <param name="model">通行记录实体</param>
        /// <param name="currentUser">用户名</param>
        /// <returns>1为成功</returns>
        public string updateCLTXJL(Model.Cltxjl model, string currentUser)
        {
            return dal.updateCLTXJL(model, currentUser);
        }

        /// <summary>
        /// 数量
        /// </summary>
        /// <param name="cmdText"></param>
        /// <returns></returns>
        public int GetCount(string cmdText)
        {
            // Returns the data layer's count as an int, unlike the string status results elsewhere
            // in this class.
            return dal.GetCount(cmdText);
        }


        /// <summary>
        /// getFront and getLast take the same filter, record id and user, and return the data
        /// layer's result unchanged.
        /// </summary>
        public DataSet getFront(string sqlwhere, string id, string currentUser)
        {
            return dal.getFront(sqlwhere, id, currentUser);
        }
        
        public DataSet getLast(string sqlwhere, string id, string currentUser)
        {
            return dal.getLast(sqlwhere, id, currentUser);
        }

        /// <summary>
        /// 车流量-纵览页面
        /// </summary>
        /// <param name="stime">开始时间</param>
        /// <param name="etime">结束时间</param>
        /// <param name="placename">地点</param>
        /// <param name="driveway">车道名</param>
        /// <returns>Data</returns>
        public DataSet getCLLTJ(string stime, string etime,string placename, string driveway)
        {
            // Times are passed as strings. No parsing or range check happens here, so a stime
            // later than etime reaches the data layer as is.
            return dal.getCLLTJ(stime, etime, placename, driveway);
        }

        /// <summary>
        /// 违章比率-纵览页面
        /// </summary>
        /// <param name="stime">开始时间</param>
        /// <param name="etime">结束时间</param>
        /// <param name="placename">地点</param>
        /// <param name="driveway">车道名</param>
        /// <returns>Data</returns>
        public DataSet getWZBL(string stime, string etime, string placename, string driveway)
        {
            return dal.getWZBL(stime, etime, placename, driveway);
        }
        /// <summary>
        /// 流量分析
        /// </summary>
        /// <param name="time">日期</param>
        /// <param name="placename"></param>
        /// <param name="driveway"></param>
        /// <returns></returns>
        public DataSet getLLFX(string time, string placename, string driveway)
        {
            return dal.getLLFX(time, placename, driveway);
        }

         /// <summary>
        /// 车流量-首页
        /// </summary>
        /// <param name="time">当前日期</param>
        /// <returns>Data</returns>
         public DataSet getDayLLTJ(string time)
         {
             return dal.getDayLLTJ(time);
         }

         public DataSet getTPID(string id)
         {
             return dal.getTPID(id);
         }

         /// <summary>
         /// 存储过程分页处理
         /// </summary>
         /// <returns></returns>
         public DataSet get_SpPageInfo(Model.PageWhere pw)
         {
             // Both paging calls take a PageWhere. get_SpPageInfo_quick goes to a separate
             // data-layer call with the same argument.
             return dal.get_SpPageInfo(pw);
         }

         /// <summary>
         /// 存储过程分页处理充分利用时间索引（带组织id字段）
         /// </summary>
         /// <returns></returns>
         public DataSet get_SpPageInfo_quick(Model.PageWhere pw)
         {
             return dal.get_SpPageInfo_quick(pw);
         }
         /// <summary>
         /// 存储过程导出记录到EXCEL
         /// </summary>
         /// <param name="ids"></param>
         /// <param name="sqlwhere"></param>
         /// <returns></returns>
         public DataSet getExportExcel(string ids, string sqlwhere)
         {
             return dal.getExportExcel(ids, sqlwhere);
         }
         public DataSet getExportExcelColumn(string ids, string sqlwhere, string columns)
         {
             // Same as getExportExcel with an extra column list, passed through untouched.
             return dal.getExportExcelColumn(ids, sqlwhere, columns);
         }
         /// <summary>
         /// 取整分(只返回jlid)
         /// </summary>
         /// <param name="pw">检索条件</param>
         /// <returns>数据集</returns>
         public DataSet getQJCltxjl(Model.PageWhere pw)
         {
             return dal.getQJCltxjl(pw);
         }

         /// <summary>
         /// 车流量监控
         /// </summary>
         /// <param name="placename"></param>
         /// <param name="driveway"></param>
         /// <param name="timeInterval"></param>
         /// <returns></returns>
         public DataSet getRealtimeFlow(string placename, string driveway, string timeInterval)
         {
             // Any conversion of timeInterval happens in the data layer, not here.
             return dal.getRealtimeFlow(placename, driveway, timeInterval);
         }

         public int UpdateScbj(string strScbjList)
         {
             // strScbjList goes as one string, and the int result is returned unchanged.
             return dal.UpdateScbj(strScbjList);
         }
    }
}
