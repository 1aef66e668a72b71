/*
 * Handles online appointment-registration messages carried as XML. InsertRegistAppoint reads a
 * batch of appointments, maps the sender's unit code to a hospital ID and each card number to a
 * patient ID, inserts one regist_appoint row per appointment, and answers with a status for each
 * item. GetAppointState maps the unit code the same way and lists every appointment row of that
 * hospital, with a state worked out from AppointFlag. Both reply in a ClinicalDocument envelope
 * whose result code is 2 when the input XML fails to load, 1 when the unit code matches no
 * hospital and 0 otherwise. All SQL is built as text, and SqlText doubles the single quotes in
 * each value.
 */
using System;
using System.Data;

using System.Xml;  //引用Xml类


namespace BLL
{
    /// <summary>
    /// 网络预约挂号数据处理
    /// </summary>
    public class RegistAppoint
    {
        /// <summary>
        /// 新增网络预约挂号数据（提交网络预约挂号机构）
        /// </summary>
        /// <param name="paraxml">提交XML</param>
        public static string InsertRegistAppoint(string paraxml)
        {
            string returnMessage = "";   //返回消息

            string regAppointNo = "";    //预约挂号流水号           
            string patid = "";           //患者ID
            string regHospitalID = "";   //注册机构ID
            DateTime now = DateTime.Now;
            string curTime = now.ToString("yyyy-MM-dd HH:mm:ss");

            string strSql = "";

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver set, LoadXml does not fetch external resources that the incoming
            // document refers to.
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.LoadXml(paraxml);
            }
            catch (Exception e)
            {
                // A load failure returns a finished reply at once, with result code 2 and the
                // parser's message; Method is 2 in every reply of this method and 3 in
                // GetAppointState.
                returnMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ClinicalDocument><UnitCode></UnitCode><result code=\"2\" desc=\"加载XML失败，错误原因：" + e.Message.ToString() + "\"></result><Method>2</Method><AboutInfors></AboutInfors></ClinicalDocument>";
                return returnMessage;
            }

            // Each child of AboutInfors is one appointment. When this path is absent the reply
            // still carries result code 0 but holds no ABOUTID items.
            XmlNode xmlAppoint = xmldoc.SelectSingleNode("OnlinAboutMes/AboutItems/AboutInfors");  //预约XML对象
            string unitCode = GetNodeVal(xmldoc, "UnitCode");              //注册机构ID
            // An empty unit code or a failed lookup yields an empty ID, which the next branch
            // treats as an unknown hospital.
            regHospitalID = GetHospitalIDByCode(unitCode);

            if (regHospitalID == "")
            {                
                // The header is left open at AboutInfors, and the closing tags appended at the end
                // complete it with no items inside.
                returnMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ClinicalDocument><UnitCode>" + unitCode
                                      + "</UnitCode><result code=\"1\" desc=\"注册机构ID在HIS中没有对应的机构信息\"></result><Method>2</Method><AboutInfors>";
            }
            else
            {
                // Result code 0 only means the hospital was found; the outcome of each appointment
                // is reported in its own ABOUTID State attribute.
                returnMessage = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ClinicalDocument><UnitCode>" + unitCode
                                + "</UnitCode><result code=\"0\" desc=\"\"></result><Method>2</Method><AboutInfors>";

                if (xmlAppoint != null)
                {
                    XmlNodeList xmlNodeList = xmlAppoint.ChildNodes;                    //第一层元素集
                    for (int i = 0; i < xmlNodeList.Count; i++)
                    {
                        XmlElement xe = xmlNodeList[i] as XmlElement;
                        // Reset on each pass so that an item failing before its ABOUTID is read
                        // reports an empty number, not the previous item's number.
                        regAppointNo = "";
                        try
                        {


                        // ABOUTID is read first, so a missing ABOUTID or a non-element child
                        // throws before any other work and is reported with an empty number.
                        regAppointNo = xe["ABOUTID"].InnerText.ToString();   //预约挂号流水号                        
                        // The card number is trimmed for the lookup but stored untrimmed in
                        // CardNum below. An unknown card gives patient ID 0.
                        patid = GetPatIDByNo(xe.SelectSingleNode("AboutUserInfor/CARDNUM").InnerText.Trim(), regHospitalID);  //患者ID                        


                        // ABOUTDATE is parsed with Convert.ToDateTime and rewritten as eight
                        // digits, year then month then day, which is the form GetAppointState
                        // later slices apart; a value that does not parse throws and fails the
                        // item. InfoFrom 3, AppointFlag 1 and operator '999' are fixed for every
                        // row, and patid goes in unquoted as numeric text. Any missing child
                        // element throws and is caught below.
                        strSql = "insert into regist_appoint(AppointVisitDate,RegistID,TimeSlice,WorkerID,PatientID,InfoFrom,AppointFlag,AppointOperator,AppointDate,HospitalID,"
                            + @"
                            OuterAppointNo,HealthNum,TrueName,Sex,Email,CardStyle,CardNum,Tel,Birthday) values(
                            '" + System.Convert.ToDateTime(xe["ABOUTDATE"].InnerText.ToString()).ToString("yyyyMMdd") + "','"
                            + SqlText(xe["HISREGID"].InnerText.ToString()) + "','"
                            + SqlText(xe["TASKTYPE"].InnerText.ToString()) + "','"
                            + SqlText(xe["HISDOCID"].InnerText.ToString()) + "',"
                            + patid + ",3,1,'999','"
                            + SqlText(xe["INPUTTDATE"].InnerText.ToString()) + "','"
                            + SqlText(regHospitalID) + @"',
                            '" + SqlText(xe["ABOUTID"].InnerText.ToString()) + "','"

                            + SqlText(xe.SelectSingleNode("AboutUserInfor/HEALTHNUM").InnerText) + "','"
                            + SqlText(xe.SelectSingleNode("AboutUserInfor/TRUENAME").InnerText) + "','"
                            + SqlText(xe.SelectSingleNode("AboutUserInfor/SEX").InnerText) + "','"
                            + SqlText(xe.SelectSingleNode("AboutUserInfor/EMAIL").InnerText) + "','"
                            + SqlText(xe.SelectSingleNode("AboutUserInfor/CARDSTYLE").InnerText) + @"',
                            '" + SqlText(xe.SelectSingleNode("AboutUserInfor/CARDNUM").InnerText) + "','"
                            + SqlText(xe.SelectSingleNode("AboutUserInfor/TEL").InnerText) + "','"
                            + SqlText(xe.SelectSingleNode("AboutUserInfor/BIRTHDAY").InnerText) + @"') ;";

                        //操作数据库
                            DAL.CBase.ExecuteNonQuery(strSql);
                            // On success the caller's own ABOUTID is echoed with State 1, so the
                            // sender can match each reply to its item.
                            returnMessage = returnMessage + "<ABOUTID State=\"1\">" + regAppointNo + "</ABOUTID>";
                        }
                        catch (Exception ex)
                        {
                            // Any exception, whether from a missing element, a bad date or the
                            // database, marks only this item State 0 and the loop goes on, so one
                            // bad item does not stop the rest of the batch.
                            returnMessage = returnMessage + "<ABOUTID State=\"0\" desc=\"" + "传入的xml异常，导致HIS预约失败" + ex.Message + "\">" + regAppointNo + "</ABOUTID>";
                        }

                    }
                }
            }
            // Closes the envelope for both the unknown-hospital branch and the found branch, since
            // each of them leaves AboutInfors open.
            returnMessage = returnMessage + "</AboutInfors></ClinicalDocument>";

            return returnMessage;

        }
        /// <summary>
        /// 获取xml子节点内容
        /// </summary>
        /// <param name="doc">xml</param>
        /// <param name="childNode">子节点名称</param>
        /// <returns></returns>
        public static string GetNodeVal(XmlDocument doc, string childNode)
        {
            // The path is rooted at OnlinAboutMes/AboutItems and only the first match is used; a
            // missing node yields an empty string, not null.
            XmlNode xn = doc.SelectSingleNode("OnlinAboutMes/AboutItems/" + childNode);
            if (xn == null)
            {
                return "";
            }
            else
            {
                return xn.InnerText.ToString().Trim();
            }
        }
        /// <summary>
        /// 获取xml子节点的属性内容
        /// </summary>
        /// <param name="doc">xml</param>
        /// <param name="childNode">子节点名称</param>
        /// <param name="childNodeAttr">子节点属性名称</param>
        /// <returns></returns>
        public static string GetNodeAttrVal(XmlDocument doc, string childNode, string childNodeAttr)
        {
            XmlNode xn = doc.SelectSingleNode("OnlinAboutMes/AboutItems/" + childNode);
            if (xn == null)
            {
                return "";
            }

            // Both a missing node and a missing attribute return an empty string, so a caller
            // cannot tell these cases from a blank value.
            if (xn.Attributes[childNodeAttr] == null)
            {
                return "";
            }
            else
            {
                return xn.Attributes[childNodeAttr].Value.ToString().Trim();
            }
        }
        /// <summary>
        /// 根据卡号查询patID,存在一身份证注册多位患者，要区别对待，暂无做健康号适应
        /// </summary>
        /// <param name="CardNo">卡号</param>
        /// <param name="HospitalID">机构ID</param>
        /// <returns></returns>
        public static string GetPatIDByNo(string CardNo, string HospitalID)
        {
            // Starts at 0, the value written into PatientID when no card matches or the query
            // throws.
            string patid = "0";

            string strSql;
            DataTable sqlData;
            strSql = "select PatientID from Card_Master_Info where CardNo='" + SqlText(CardNo) + "' and HospitalID='" + SqlText(HospitalID) + "' ;";
            sqlData = null;

            try
            {
                sqlData = DAL.CBase.myDataTable(strSql);
                if (sqlData.Rows.Count > 0)
                {
                    // When several rows share the card number within this hospital, the first row
                    // returned is used.
                    patid = sqlData.Rows[0]["PatientID"].ToString().Trim();
                }
                else
                {
                    patid = "0";   //无该卡号的情况
                }
            }
            catch
            {
            }

            // Errors are swallowed, so a database failure looks the same as an unknown card.
            return patid;
        }
        /// <summary>
        /// 预约状态查询，获得过期、挂失、爽约的预约
        /// </summary>
        /// <param name="paraxml"></param>
        /// <returns></returns>
        public static string GetAppointState(string paraxml)
        {            
            System.Text.StringBuilder AppointStateString = new System.Text.StringBuilder();

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.LoadXml(paraxml);
            }
            catch (Exception e)
            {
                AppointStateString.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ClinicalDocument><UnitCode></UnitCode><result code=\"2\" desc=\"加载XML失败，错误原因：" + e.Message.ToString() + "\"></result><Method>3</Method><AboutInfors></AboutInfors></ClinicalDocument>");
                return AppointStateString.ToString();
            }

            // This request is read from a ClinicalDocument root, unlike the OnlinAboutMes root
            // that InsertRegistAppoint reads; the code is trimmed before the lookup.
            string unitCode = xmldoc.SelectSingleNode("ClinicalDocument/UnitCode").InnerText.ToString().Trim();
            string regHospitalID = GetHospitalIDByCode(unitCode);

            string cancelDate="";
            string strSql;            


            // An unknown hospital gets a finished reply with result code 1 and an empty
            // AboutInfors.
            if (regHospitalID == "")
            {
                //报文头
                AppointStateString.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ClinicalDocument><UnitCode>" + unitCode
                                       + "</UnitCode><result code=\"1\" desc=\"注册机构ID在HIS中没有对应的机构信息\"></result><Method>3</Method><AboutInfors></AboutInfors></ClinicalDocument>");
            }
            else
            {
                //报文头
                AppointStateString.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ClinicalDocument><UnitCode>" + unitCode
                                                                       + "</UnitCode><result code=\"0\" desc=\"\"></result><Method>3</Method><AboutInfors>");

                // The CASE maps AppointFlag 3 to state 2 and 9 to state 1. Any other flag gives
                // state 3, and that includes flag 1, which InsertRegistAppoint writes. Every row
                // of the hospital is returned, with no filter on date or flag.
                strSql = "select AppointVisitDate,OuterAppointNo,case AppointFlag when 3 then '2' when 9 then 1 else '3' end as 'State' from regist_appoint where HospitalID='" + SqlText(regHospitalID) + "' ;";


                try
                {
                    DataTable dt = DAL.CBase.myDataTable(strSql);
                    DataRow DR = null;

                    for (int i = 0;i<dt.Rows.Count;i++)
                    {
                        DR = dt.Rows[i];
                        // State 1 is reported as a cancellation by the system with the note 过期,
                        // dated from the visit date.
                        if (DR["State"].ToString() == "1")
                        {
                            // The eight-character visit date is split 4-2-2 into dashed form. A
                            // shorter value makes Substring throw, and the catch below then ends
                            // the list with only the rows already appended.
                            cancelDate = DR["AppointVisitDate"].ToString().Trim().Substring(0, 4) + "-" + DR["AppointVisitDate"].ToString().Trim().Substring(4, 2) + "-" + DR["AppointVisitDate"].ToString().Trim().Substring(6, 2);
                            AppointStateString.Append("<AboutInfor ABOUTID=\"" + DR["OuterAppointNo"].ToString().Trim() + "\" STATE=\"" + DR["State"].ToString()
                                + "\"><CANCELDATE>" + cancelDate + "</CANCELDATE><CANCELNAME>系统</CANCELNAME><CANCELNOTE>过期</CANCELNOTE></AboutInfor>");
                        }
                        else if (DR["State"].ToString() == "2")
                        {
                            // State 2 carries the same reformatted visit date, but as VISITDATE
                            // and with no cancellation details.
                            cancelDate = DR["AppointVisitDate"].ToString().Trim().Substring(0, 4) + "-" + DR["AppointVisitDate"].ToString().Trim().Substring(4, 2) + "-" + DR["AppointVisitDate"].ToString().Trim().Substring(6, 2);
                            AppointStateString.Append("<AboutInfor ABOUTID=\"" + DR["OuterAppointNo"].ToString().Trim() 
                                + "\" STATE=\"" + DR["State"].ToString() + "\"><VISITDATE>" + cancelDate + "</VISITDATE></AboutInfor>");
                        }
                        else
                        {
                            // Any other state is listed by ID and state alone.
                            AppointStateString.Append("<AboutInfor ABOUTID=\"" + DR["OuterAppointNo"].ToString().Trim() + "\" STATE=\"" + DR["State"].ToString() + "\"></AboutInfor>");
                        }
                    }
                }
                catch
                {                    
                }  
                // Query errors are swallowed before this point, so the envelope is still closed,
                // with result code 0 and whatever items were appended.
                AppointStateString.Append("</AboutInfors>");

                //报文尾
                AppointStateString.Append("</ClinicalDocument>");
            }

            return AppointStateString.ToString();

        }
        /// <summary>
        /// 根据机构编码获得机构ID
        /// </summary>
        /// <param name="HospitalCode"></param>
        /// <returns></returns>
        public static string GetHospitalIDByCode(string HospitalCode)
        {
            // An empty string is the not-found signal that both request methods check.
            string HospitalID = "";

            string sql = @"select HospitalID from G_B_hospital where HospitalCode='" + SqlText(HospitalCode) + "'";
            try
            {
                //查取记录
                DataTable dt = DAL.CBase.myDataTable(sql);
                if (dt.Rows.Count > 0)
                {
                    // Takes the first column of the first row, so duplicate codes resolve to
                    // whichever row the database returns first.
                    HospitalID = dt.Rows[0][0].ToString();

                    dt.Dispose();
                }
            }
            catch
            {
                // Any query failure is folded into the same empty not-found result.
                HospitalID = "";
            }

            return HospitalID;
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubling each single quote keeps a value such as it's inside one SQL literal,
            // 'it''s'. Null passes through, and string concatenation then treats it as empty.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
