/*
 * Builds XML answers for the gather service from patient data: consultation or referral lists
 * grouped by department, same-day visit, inpatient and bed counts, and outpatient or inpatient
 * lists that mark whether each record was already collected. Most queries follow one path. A
 * method ending in AL reads optional elements under root/param and turns each non-blank one into a
 * SQL condition string, with text passed through EscapeSql. GetCondition joins these with ' and ',
 * and a query method appends the result as a where clause and runs the SQL through
 * DAL.CBase.myDataTable. The public string-returning methods turn the resulting DataTables into
 * XML.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;

using DAL;
using BLL;
using System.Reflection;
using log4net;
using log4net.Config;

namespace GatherBLL
{
    /// <summary>
    /// 汇总服务调用（远程会诊，双向转诊等）
    /// </summary>
    public class ConsultPatDao
    {
        /// <summary>
        /// Shared by the catch blocks below, which record the message, the inner exception and the
        /// time before throwing a new exception with a shorter message.
        /// </summary>
        private static readonly log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps a value inside its quoted SQL literal, so a'b
            // becomes a''b. Null comes back as null. Only quotes are touched, so % and _ still act
            // as wildcards inside the LIKE conditions.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取会诊病人列表
        /// </summary>
        /// <param name="paraxml">入参</param>
        /// <returns>XML格式返回结果</returns>
        public static string GetConsultPatService(string paraxml)
        {
            // The declaration is written first. The catch replaces the whole builder, so a failed
            // call returns only the error document and never a partial list.
            StringBuilder strResult = new StringBuilder();
            string flag = "";
            strResult.Append("<?xml version=\"1.0\" encoding=\"gb2312\" ?>");
            #region 解析入参
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(paraxml);
                ArrayList ArrCondition = new ArrayList();
                System.Data.DataTable dtResult = null;
              
                // If the flag element is missing, SelectSingleNode returns null and reading
                // InnerText throws. Malformed input makes LoadXml throw. Both cases end in the
                // catch and give the code 0 answer.
                flag = xmldoc.SelectSingleNode("root/param/flag").InnerText.ToString();//取得参数类型
                /////////////////////////////////////////////////////////////
                /////因需求改变（双向转诊=科间转诊）不在使用双向转诊命令字
                /////因逻辑未做删除，都为会诊调用底层逻辑
                /////////////////////////////////////////////////////////////
                if (flag == "1")//双向转诊
                {
                    ArrCondition = GetPatReferAL(xmldoc);

                    dtResult = GetPatRefer(ArrCondition);

                    // The code attribute carries the row count. An empty result therefore also
                    // reports code 0, the same value the error answer uses.
                    strResult.Append("<result code=\"" + dtResult.Rows.Count.ToString() + "\" desc=\"获取双向转诊病人列表成功\">");
                }
                else//会诊（包括双向转诊）
                {
                    ArrCondition = GetConsultPatAL(xmldoc);

                    dtResult = GetConsultPatDt(ArrCondition);

                    strResult.Append("<result code=\"" + dtResult.Rows.Count.ToString() + "\" desc=\"获取会诊病人列表成功\">");
                }
               
                strResult.Append("<patients>");

                #region 组织输出XML
                System.Data.DataTable dt = null;
                System.Data.DataTable dt1 = null;
                // One view over the full result is used twice: first to take distinct departments,
                // then, with RowFilter, to narrow to one department on each pass.
                DataView dataView = new DataView(dtResult);

                // Distinct is taken over the code and name pair. A code stored with two names
                // would give two dept elements, and each would list every patient of that code,
                // because the filter below tests the code alone.
                dt = dataView.ToTable(true, new string[] {"RequiredDept","RequiredDeptName"});
                dt1 = new System.Data.DataTable();

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strResult.Append("<dept code=\"" + dt.Rows[i]["RequiredDept"].ToString().Trim() 
                                   + "\" name=\"" + dt.Rows[i]["RequiredDeptName"].ToString().Trim() + "\">");

                    // Setting RowFilter replaces the previous pass's filter rather than adding to
                    // it.
                    dataView.RowFilter = "RequiredDept='" + dt.Rows[i]["RequiredDept"].ToString().Trim() + "'";

                    // ToTable copies the filtered rows into a new table, so dt1 holds only the
                    // current department's patients.
                    dt1 = dataView.ToTable();

                    for (int j = 0; j < dt1.Rows.Count; j++)
                    {
                        // "男" maps to M, and every other value, empty included, maps to F.
                        // accessNo carries the UID built in SQL: kind, patient, visit or admission
                        // number, and hospital joined by '|'.
                        strResult.Append("<patient>" + "<pid>" + dt1.Rows[j]["PatientID"].ToString().Trim() + "</pid>" 
                                       + "<pname>" + dt1.Rows[j]["Name"].ToString().Trim() + "</pname>" 
                                       + "<sex>" + (dt1.Rows[j]["Sex"].ToString().Trim() == "男" ? "M" : "F") + "</sex>" 
                                       + "<age>" + dt1.Rows[j]["AgeFomat"].ToString().Trim() + "</age>"
                                       + "<indate>" + dt1.Rows[j]["AdmissionDate"].ToString().Trim() + "</indate>"
                                       + "<accessNo>"+dt1.Rows[j]["UID"].ToString().Trim()+"</accessNo></patient>");
                    }
                    // Each dept element is closed after its patients, so patients nest inside
                    // their department.
                    strResult.Append("</dept>");
                }
                #endregion

                strResult.Append("</patients>");
                strResult.Append("</result>");
            }
            catch (Exception ex)
            {
                // The exception message is placed inside the desc attribute. The patients element
                // is kept empty so the answer has the same shape as a successful one.
                strResult = new StringBuilder();
                strResult.Append("<?xml version=\"1.0\" encoding=\"gb2312\" ?>"
                               + "<result code=\"0\" desc=\"传入的XML错误，导致获取会诊病人列表出错" 
                               + ex.Message + "\">"
                               +"<patients></patients>"
                               +"</result>");
            }
            #endregion
            return strResult.ToString();
        }

        /// <summary>
        /// 获取会诊病人列表DataTable
        /// </summary>
        /// <param name="al">ArrayList参数集</param>
        /// <returns>会诊病人列表DataTable</returns>
        public static System.Data.DataTable GetConsultPatDt(ArrayList al)
        {
            System.Data.DataTable dt = null;
            string strCondition = "";
            strCondition = GetCondition(al);
            // The where clause is built once and pasted into both halves of the union. Every
            // condition must therefore name columns that resolve in both: pa is Pat_Admission_Info
            // in the first half and Regist_Visit in the second, and pc, pf, d and cm exist in
            // both.
            strCondition = (strCondition == "") ? "" : " where " + strCondition;
            // The inpatient half sets InOutFlag '2' and a UID ending in AdmissionID. The
            // outpatient half sets '1' and uses VisitNo. The column aliases match GetPatRefer, so
            // GetConsultPatService can render either result. Card rows are left-joined with
            // CardFlag=0, so patients without a card still appear.
            string sql = @"select * from 
                            (
                              select 'InOutFlag'='2',pc.RequiredDept,'RequiredDeptName'=d.DeptName,'RequiredDate'=convert(varchar(25),pc.RequiredDate,20),pc.PatientID,'UID'='2|'+pc.PatientID+'|'+cast(pc.AdmissionID as varchar)+'|'+pc.HospitalID,'Name'=pf.Name,pf.Sex,'AdmissionDate'=convert(varchar(25),pa.AdmissionDate,20),'AgeFomat'=" + CommonGather.AgeSql("birthday", "AdmissionDate", "Y", "M", "D") + @"
                              from Pat_Consultation pc inner join Pat_Admission_Info pa on pc.PatientID=pa.PatientID and pc.AdmissionID=pa.AdmissionID and pc.HospitalID=pa.HospitalID inner join Pat_Master_info pf on pc.PatientID=pf.PatientID and pc.HospitalID=pf.HospitalID 
                                inner join G_B_Dept d on d.DeptID=pc.RequiredDept and d.HospitalID=pc.HospitalID left join Card_Master_Info cm on cm.PatientID=pa.PatientID and cm.HospitalID=pa.HospitalID and cm.CardFlag=0
                              " + strCondition + @"
                              union all   --门诊会诊病人
                              select 'InOutFlag'='1',pc.RequiredDept,'RequiredDeptName'=d.DeptName,'RequiredDate'=convert(varchar(25),pc.RequiredDate,20),pa.PatientID,'UID'='1|'+pa.PatientID+'|'+pc.VisitNo+'|'+pa.HospitalID,'Name'=pf.Name,pf.Sex,'AdmissionDate'=convert(varchar(25),pa.VisitDate,20),'AgeFomat'=" + CommonGather.AgeSql("pf.Birthday", "pa.VisitDate", "Y", "M", "D") + @"
                              from oDoct_Consultation pc inner join Regist_Visit pa on pc.VisitNo=pa.VisitNo and pc.HospitalID=pa.HospitalID inner join Pat_Master_Info pf on pa.PatientID=pf.PatientID and pa.HospitalID=pf.HospitalID 
                                inner join G_B_Dept d on d.DeptID=pc.RequiredDept and d.HospitalID=pc.HospitalID left join Card_Master_Info cm on cm.PatientID=pa.PatientID and cm.HospitalID=pa.HospitalID and cm.CardFlag=0 
                              " + strCondition + @"
                            ) t ";

            // Failures are logged and rethrown as a plain Exception carrying only the original
            // message. GetConsultPatService catches it and turns it into its code 0 answer.
            try
            {
                dt = DAL.CBase.myDataTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取会诊病人列表出错，错误信息:" + ex.Message.ToString() + "\n" + Convert.ToString(ex.InnerException) + "\n操作时间:" + DateTime.Now);

                throw (new Exception("获取会诊病人列表出错:" + ex.Message.ToString().Trim()));
            }
            return dt;
        }

        /// <summary>
        /// 获取查询条件ArrayList参数集
        /// </summary>
        /// <param name="xmldoc">XML格式的参数</param>
        /// <returns>ArrayList查询条件参数集</returns>
        public static ArrayList GetConsultPatAL(XmlDocument xmldoc)
        {
            ArrayList ArrCondition = new ArrayList();
            // This fixed condition comes first, so the consultation where clause is never empty,
            // even when no filter elements are sent.
            ArrCondition.Add("RemoteConFlag=1");
            XmlNode node = null;
            try
            {
                #region 构建参数
                // Each element adds a condition only when it is present and non-blank after
                // trimming. pid and cardid match exactly, pname and dept match by prefix, and
                // sdate and edate are inclusive bounds on RequiredDate.
                node = xmldoc.SelectSingleNode("root/param/pid");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("pa.PatientID='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/cardid");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("cm.CardNo='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/pname");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("pf.Name like '" + EscapeSql(node.InnerText.ToString().Trim()) + "%'");
                }
                node = xmldoc.SelectSingleNode("root/param/dept");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("d.DeptName like '" + EscapeSql(node.InnerText.ToString().Trim()) + "%'");
                }
                node = xmldoc.SelectSingleNode("root/param/sdate");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("pc.RequiredDate >= '" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/edate");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("pc.RequiredDate <= '" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception raised while reading the nodes is logged and rethrown with a
                // shortened message.
                log.Error("错误日志:\n传入的XML出错，错误信息:" + ex.Message.ToString() + "\n" + Convert.ToString(ex.InnerException) + "\n操作时间:" + DateTime.Now);

                throw (new Exception("传入的XML出错:" + ex.Message.ToString().Trim()));
            }
            return ArrCondition;
        }

        /// <summary>
        /// 获取双向转诊查询条件ArrayList参数集
        /// </summary>
        /// <param name="xmldoc">XML格式的参数</param>
        /// <returns>ArrayList查询条件参数集</returns>
        public static ArrayList GetPatReferAL(XmlDocument xmldoc)
        {
            // Unlike the consultation builder, this one has no fixed condition. With no filter
            // elements the referral query has no where clause and returns every referral.
            ArrayList ArrCondition = new ArrayList();
           
            XmlNode node = null;
            try
            {
                #region 构建参数
                node = xmldoc.SelectSingleNode("root/param/pid");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    // The patient filter uses the pc alias here, because the referral query has no
                    // pa table.
                    ArrCondition.Add("pc.PatientID='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/cardid");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("cm.CardNo='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/pname");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("pf.Name like '" + EscapeSql(node.InnerText.ToString().Trim()) + "%'");
                }
                node = xmldoc.SelectSingleNode("root/param/dept");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("d.DeptName like '" + EscapeSql(node.InnerText.ToString().Trim()) + "%'");
                }
                node = xmldoc.SelectSingleNode("root/param/sdate");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    // The date bounds apply to ApplyDate, which the referral query also returns as
                    // RequiredDate.
                    ArrCondition.Add("pc.ApplyDate >= '" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/edate");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("pc.ApplyDate <= '" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                #endregion
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n传入的XML出错，错误信息:" + ex.Message.ToString() + "\n" + Convert.ToString(ex.InnerException) + "\n操作时间:" + DateTime.Now);

                throw (new Exception("传入的XML出错:" + ex.Message.ToString().Trim()));
            }
            return ArrCondition;
        }
        /// <summary>
        /// 组织查询条件
        /// </summary>
        /// <param name="ArrCondition">ArrayList参数集</param>
        /// <returns>查询条件</returns>
        public static string GetCondition(ArrayList ArrCondition)
        {
            // Each item is followed by ' and ', and the last five characters are then cut off. For
            // example, ["A","B"] becomes "A and B and " and then "A and B". A null or empty list
            // gives "", which callers turn into no where clause.
            string strCondition = "";
            if (ArrCondition != null)
            {
                IEnumerator objEnumerator = ArrCondition.GetEnumerator();
                while (objEnumerator.MoveNext())
                {
                    // Convert.ToString turns a null item into an empty string, so it still adds an
                    // ' and ' pair.
                    strCondition = strCondition + Convert.ToString(objEnumerator.Current) + " and ";
                }
                if (strCondition.Length > 0)
                {
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }
            }
            return strCondition;
        }


        /// <summary>
        /// 获取双向转诊病人列表DataTable
        /// </summary>
        /// <param name="al">ArrayList参数集</param>
        /// <returns>会诊病人列表DataTable</returns>
        public static System.Data.DataTable GetPatRefer(ArrayList al)
        {
            System.Data.DataTable dt = null;
            string strCondition = "";
            strCondition = GetCondition(al);
            strCondition = (strCondition == "") ? "" : " where " + strCondition;
            // OutInFlag 0 yields an outpatient row, with InOutFlag '1' and a UID ending in
            // VisitNo. Other values yield InOutFlag '2' and a UID ending in AdmissionID.
            // AdmissionDate reads Pat_Admission_Info when OutInFlag is 1 and Regist_Visit
            // otherwise. Styles 120 and 20 both give yyyy-mm-dd hh:mi:ss text.
            string sql = @"
select 'InOutFlag'=(case when pc.OutInFlag=0 then '1' else '2' end),'RequiredDept'=pc.ApplyDept,'RequiredDeptName'=d.DeptName,'RequiredDate'=convert(varchar(25),pc.ApplyDate,20),pc.PatientID,
'UID'=(case when pc.OutInFlag=0 then '1|'+pc.PatientID+'|'+VisitNo+'|'+pc.HospitalID else '2|'+pc.PatientID+'|'+cast(pc.AdmissionID as varchar)+'|'+pc.HospitalID end),'Name'=pf.Name,pf.Sex,
'AdmissionDate'=(case pc.OutInFlag when 1 then (select convert(varchar(25),AdmissionDate,120) from Pat_Admission_Info a where a.PatientID=pc.PatientID and a.AdmissionID=pc.AdmissionID and a.HospitalID=pc.HospitalID) else (select convert(varchar(25),VisitDate,120) from Regist_Visit v where v.PatientID=pc.PatientID and v.VisitNo=pc.VisitNo and v.HospitalID=pc.HospitalID) end),
'AgeFomat'=" + CommonGather.AgeSql("birthday", "ApplyDate", "Y", "M", "D") + @"
from Pat_Referrals pc inner join Pat_Master_info pf on pc.PatientID=pf.PatientID and pc.HospitalID=pf.HospitalID inner join G_B_Dept d on pc.ApplyDept=d.DeptID and pc.HospitalID=d.HospitalID left join  Card_Master_Info cm on cm.PatientID=pf.PatientID and cm.HospitalID=pf.HospitalID and cm.CardFlag=0
                              " + strCondition;
            // Errors are logged and rethrown in the same way as in GetConsultPatDt.
            try
            {
                dt = DAL.CBase.myDataTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取会诊病人列表出错，错误信息:" + ex.Message.ToString() + "\n" + Convert.ToString(ex.InnerException) + "\n操作时间:" + DateTime.Now);

                throw (new Exception("获取会诊病人列表出错:" + ex.Message.ToString().Trim()));
            }
            return dt;
        }

        /// <summary>
        /// 获取实时统计数据
        /// </summary>
        public static string GetRealTimeData(string StopDate, string HospitalID)
        {
            StringBuilder strResult = new StringBuilder();
            strResult.Append("<?xml version=\"1.0\" encoding=\"gb2312\"?>");
            // HospitalID and StopDate are echoed into the root before any query runs, so they
            // appear even when every count fails.
            strResult.Append("<root><hospitalid>" + HospitalID + "</hospitalid><date>" + StopDate + "</date>");
            #region 解析入参
            try
            {
                DateTime dt_now = DateTime.Today;
                // The window starts at midnight of the server's current day and ends at StopDate.
                string logOnDate = dt_now.ToString("yyyy-MM-dd") + " 00:00:00";

                // Counts visits in the window whose RegistStatus is below 9. With no matching
                // rows, count(*) gives 0 but the sum gives NULL, so the emergency count element
                // comes out empty.
                string sql = "select 'VisitCount'=count(*),'EmerCount'=sum(case when EmergencyFlag=1 then 1 else 0 end) from Regist_Visit where HospitalID='" + EscapeSql(HospitalID) + "' and RegistOperDate>='" + logOnDate + "' and RegistOperDate<='" + EscapeSql(StopDate) + "' and RegistStatus<9 ";
                System.Data.DataTable dt = DAL.CBase.myDataTable(sql);
                // Each data element pairs a type code with a count. num is always left empty.
                strResult.Append("<data><type>11</type><num></num><count>" + dt.Rows[0]["VisitCount"].ToString() + "</count></data>");
                strResult.Append("<data><type>12</type><num></num><count>" + dt.Rows[0]["EmerCount"].ToString() + "</count></data>");


                // AdmissCount and DisCount count admissions and discharges within the inclusive
                // window. InCount adds two groups: patients admitted strictly inside the window
                // and not discharged by StopDate, and patients admitted before midnight who are
                // still not discharged. isnull turns an empty table into 0.
                sql = @"select 'AdmissCount'=isnull(sum(case when AdmissionDate>='" + logOnDate + "' and AdmissionDate<='" + EscapeSql(StopDate) + @"' then 1 else 0 end),0),
                    'DisCount'=isnull(sum(case when DischargeDate>='" + logOnDate + "' and DischargeDate<='" + EscapeSql(StopDate) + @"' then 1 else 0 end),0),
                    'InCount'=isnull(sum(
                    case when (
                               ((AdmissionDate>'" + logOnDate + "' and AdmissionDate<'" + EscapeSql(StopDate) + "') and (DischargeDate>'" + EscapeSql(StopDate) + @"' or DischargeDate is null))
                                or 
                               (DischargeDate is null and AdmissionDate<'" + logOnDate + @"')
                              ) then 1 else 0 end 
                       ),0) from Pat_Admission_Info where HospitalID='" + EscapeSql(HospitalID) + @"' ;";
                dt = DAL.CBase.myDataTable(sql);
                // The elements are written in type order 21, 22, 23, which differs from the order
                // of the query's columns.
                strResult.Append("<data><type>21</type><num></num><count>" + dt.Rows[0]["AdmissCount"].ToString() + "</count></data>");
                strResult.Append("<data><type>22</type><num></num><count>" + dt.Rows[0]["InCount"].ToString() + "</count></data>");
                strResult.Append("<data><type>23</type><num></num><count>" + dt.Rows[0]["DisCount"].ToString() + "</count></data>");


                // BusyCount counts every BusyFlag other than 0, NULL included, because NULL never
                // matches 'when 0' and falls to 'else 1'.
                sql = "select 'UseCount'=isnull(sum(case UseFlag when 1 then 1 else 0 end),0),'BusyCount'=isnull(sum(case BusyFlag when 0 then 0 else 1 end),0) from Bed_List where HospitalID='" + EscapeSql(HospitalID) + "' ;";
                dt = DAL.CBase.myDataTable(sql);
                strResult.Append("<data><type>31</type><num></num><count>" + dt.Rows[0]["UseCount"].ToString() + "</count></data>");
                strResult.Append("<data><type>32</type><num></num><count>" + dt.Rows[0]["BusyCount"].ToString() + "</count></data>");
            }
            catch
            {
            }
            #endregion

            // The catch adds nothing. Whatever data elements were appended before a failure stay
            // in place, and root is still closed.
            strResult.Append("</root>");
            return strResult.ToString();
        }

        /// <summary>
        /// 获取汇总病人列表XML（过滤已汇总的）
        /// </summary>
        /// <param name="paramxml">XML格式的入参</param>
        /// <param name="Flag">0：门诊 1：住院</param>
        /// <returns>XML</returns>
        public static string GetGatherPat(string paramxml, string Flag)
        {
            System.Data.DataTable dt = null;
            // Only "0" selects the outpatient list. Any other value, null included, selects the
            // inpatient list.
            if (Flag == "0")
            {
                dt = GetoMedicalPat(paramxml);
            }
            else
            {
                dt = GetiMedicalPat(paramxml);
            }
            // The table name is set before the conversion because dt may carry a different name
            // from the query.
            dt.TableName = "Pat";
            string strResult = BLL.BLL.DataTable2Xml(dt);
            return strResult;
        }

        /// <summary>
        /// 获取入院汇总查询ArrayList集合
        /// </summary>
        public static ArrayList GetiMedicalPatAL(string paraxml)
        {
            ArrayList ArrCondition = new ArrayList();
            XmlDocument xmldoc = new XmlDocument();
            // LoadXml sits outside the try, so malformed XML throws straight to the caller without
            // being logged.
            xmldoc.LoadXml(paraxml);
            XmlNode node = null;
            #region 构建参数
            try
            {
                node=xmldoc.SelectSingleNode("root/param/type");
                // Type "1" keeps only rows with no matching Pat_Collect_Log entry, using the left
                // join's null. Any other value lists collected and uncollected rows together.
                if (node != null && node.InnerText.ToString().Trim()=="1")
                {
                    ArrCondition.Add("c.PatientID is null");
                }
                node = xmldoc.SelectSingleNode("root/param/pid");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("a.PatientID='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/cardid");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("cm.CardNo='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/pname");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("m.Name like '" + EscapeSql(node.InnerText.ToString().Trim()) + "%'");
                }
                node = xmldoc.SelectSingleNode("root/param/dept");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    // The department is matched exactly by ID here, not by name prefix as in the
                    // consultation builders.
                    ArrCondition.Add("a.AdmissionDept='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/sdate");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("a.AdmissionDate >= '" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/edate");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("a.AdmissionDate <= '" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                // This is always added last, so only admissions with a DischargeMethod are listed
                // and the where clause is never empty.
                ArrCondition.Add("a.DischargeMethod is not null ");
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n传入的XML出错，错误信息:" + ex.Message.ToString() + "\n" + Convert.ToString(ex.InnerException) + "\n操作时间:" + DateTime.Now);

                throw (new Exception("传入的XML出错:" + ex.Message.ToString().Trim()));
            }
            #endregion
            return ArrCondition;
        }

        /// <summary>
        /// 获取入院病人(过滤已上传的)
        /// </summary>
        public static System.Data.DataTable GetiMedicalPat(string paramxml)
        {
            ArrayList ArrCondition = GetiMedicalPatAL(paramxml);
            System.Data.DataTable dt = null;
            string strCondition = GetCondition(ArrCondition);
            strCondition = (strCondition == "") ? "" : " where " + strCondition;
            // ReplFlag is '0' when no collect-log row matched and '1' otherwise. It mirrors the
            // condition the type filter uses.
            string sql = @"select 'OutInFlag'=2,'VisAdmiss'=a.AdmissionID,a.PatientID,'Date'=convert(varchar(25),a.AdmissionDate,20),'DeptID'=a.AdmissionDept,'DeptName'=(select DeptName from G_B_Dept d where d.DeptID=a.AdmissionDept and d.HospitalID=a.HospitalID),a.FeeType,m.Name,m.BirthDay,m.Sex,
                        'CardNo'=cm.CardNo,'BirthDay'=convert(varchar(25),m.Birthday,23),'Age'=" + CommonGather.AgeSql("birthday", "AdmissionDate", "岁", "月", "天") + @" ,
                        'ReplFlag'=(case when c.PatientID is null then '0' else '1' end ),a.HospitalID 
                        from pat_Admission_Info a inner join Pat_Master_Info m on a.PatientID=m.PatientID and a.HospitalID=m.HospitalID left join Pat_Collect_Log c on a.PatientID=c.PatientID and a.AdmissionID=c.AdmissionID and a.HospitalID=c.HospitalID 
                         left join Card_Master_Info cm on a.PatientID=cm.PatientID and a.HospitalID=cm.HospitalID and cm.CardFlag=0 "
                        + strCondition;
            // Errors are logged and rethrown with the same wording as the consultation query.
            try
            {
                dt = DAL.CBase.myDataTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取会诊病人列表出错，错误信息:" + ex.Message.ToString() + "\n" + Convert.ToString(ex.InnerException) + "\n操作时间:" + DateTime.Now);

                throw (new Exception("获取会诊病人列表出错:" + ex.Message.ToString().Trim()));
            }

            return dt;
        }

        /// <summary>
        /// 获取门诊上传的参数的条件集合
        /// </summary>
        /// <param name="paraxml">XML格式的入参</param>
        /// <returns>条件ArrayList</returns>
        public static ArrayList GetoMedicalPatAL(string paraxml)
        {
            ArrayList ArrCondition = new ArrayList();
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(paraxml);
            XmlNode node = null;
            #region 构建参数
            try
            {
                // This fixed status condition makes every outpatient list start from visits with
                // RegistStatus 6.
                ArrCondition.Add("a.RegistStatus=6");
                node = xmldoc.SelectSingleNode("root/param/type");
                if (node != null && node.InnerText.ToString().Trim() == "1")
                {
                    ArrCondition.Add("c.PatientID is null");
                }
                node = xmldoc.SelectSingleNode("root/param/pid");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("a.PatientID='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/cardid");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("cm.CardNo='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/pname");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("m.Name like '" + EscapeSql(node.InnerText.ToString().Trim()) + "%'");
                }
                node = xmldoc.SelectSingleNode("root/param/dept");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("a.Dept='" + EscapeSql(node.InnerText.ToString().Trim()) + "'");
                }
                node = xmldoc.SelectSingleNode("root/param/sdate");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    // sdate and edate are expected as dates only, because a time is appended. The
                    // same day for both bounds covers that whole day, from 00:00:00 to 23:59:59.
                    ArrCondition.Add("a.VisitDate >= '" + EscapeSql(node.InnerText.ToString().Trim()) + " 00:00:00'");
                }
                node = xmldoc.SelectSingleNode("root/param/edate");
                if (node != null && node.InnerText.ToString().Trim() != "")
                {
                    ArrCondition.Add("a.VisitDate <= '" + EscapeSql(node.InnerText.ToString().Trim()) + " 23:59:59'");
                }
                node = xmldoc.SelectSingleNode("root/param/chs");
                // chs "1" keeps visits with a matching card row and "2" keeps visits without one.
                // Absence or any other value adds no card condition.
                if (node != null)
                {
                    if (node.InnerText.ToString().Trim() == "1")
                    {
                        ArrCondition.Add("cm.CardNo is not null");
                    }
                    else if (node.InnerText.ToString().Trim() == "2")
                    {
                        ArrCondition.Add("cm.CardNo is null");
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n传入的XML出错，错误信息:" + ex.Message.ToString() + "\n" + Convert.ToString(ex.InnerException) + "\n操作时间:" + DateTime.Now);

                throw (new Exception("传入的XML出错:" + ex.Message.ToString().Trim()));
            }
            #endregion
            return ArrCondition;
        }

        /// <summary>
        /// 获取门诊病人列表(过滤已上传的)
        /// </summary>
        public static System.Data.DataTable GetoMedicalPat(string pararmxml)
        {
            System.Data.DataTable dt = null;
            ArrayList ArrCondition = GetoMedicalPatAL(pararmxml);
            string strCondition = GetCondition(ArrCondition);
            strCondition = (strCondition == "") ? "" : " where " + strCondition;
            // Patient columns come from Regist_Visit itself. Pat_Master_Info is left-joined and
            // used only by the m.Name condition, so visits without a master row drop out only when
            // pname is sent. The card join also requires UsageFlag '18'.
            string sql = @"select 'OutInFlag'='1','VisAdmiss'=a.VisitNo,a.PatientID,'Birthday'=convert(varchar(20),a.Birthday,23),'Date'=convert(varchar(25),a.VisitDate,20),a.Sex,'Name'=a.PatientName,a.FeeType,'DeptID'=a.Dept,'DeptName'=(select DeptName from G_B_Dept d where d.DeptID=a.Dept and d.HospitalID=a.HospitalID),
                            'CardNo'=cm.CardNo,'Age'=" + CommonGather.AgeSql("a.birthday", "a.VisitDate", "岁", "月", "天") + @" ,
                            'ReplFlag'=(case when c.PatientID is null then '0' else '1' end ),a.HospitalID 
                            from Regist_Visit a left join Pat_Master_Info m on a.PatientID=m.PatientID and a.HospitalID=m.HospitalID left join Pat_Collect_Log c on a.PatientID=c.PatientID and a.VisitNo=c.VisitNo and a.HospitalID=c.HospitalID 
                             left join Card_Master_Info cm on a.PatientID=cm.PatientID and a.HospitalID=cm.HospitalID and cm.CardFlag=0 and cm.UsageFlag='18' "
                        + strCondition;

            // There is no try here, so database errors reach the caller unlogged.
            dt = DAL.CBase.myDataTable(sql);

            return dt;
        }
    }
}
