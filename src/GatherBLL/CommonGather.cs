/*
 * Builds CDA-style clinical document XML strings for inpatient stays, outpatient visits and
 * chronic-disease reports, using patient data tables read through DAL.CBase and two medical
 * service singletons. GetiPatXML and GetoPatXML each load the patient master row and the stay or
 * visit row, and write a collection UID to Pat_Collect_Log the first time one is seen. They then
 * join the XML declaration, the shared header from GetCommonHeadXml and, only when the event flag
 * is "repl", a body assembled from further tables. Each body opens an item element through
 * GetCommonItemXml, and the caller closes it after appending the service-supplied item data.
 * Values placed into SQL text pass through SqlValue, and values placed into XML pass through
 * XmlValue or CDataValue.
 */
using System;
using System.Data;
using System.Text;
using log4net;

namespace GatherBLL
{
    public class CommonGather
    {
        /// <summary>
        /// Service singletons shared by every caller: _imedicService is used by the inpatient
        /// methods, and _omedicService by the outpatient and chronic-disease methods.
        /// </summary>
        private static readonly PatiMedicService _imedicService = PatiMedicService.GetInstance();
        private static readonly PatoMedicService _omedicService = PatoMedicService.GetInstance();
        //--获取导出服务类 单例
        public static CommonGather GetInstance()
        {
            return _instance;
        }
        /// <summary>
        /// Static initializers run in textual order, so both service singletons above exist before
        /// this single instance is created. GetInstance always hands back this same object.
        /// </summary>
        private static CommonGather _instance = new CommonGather();

        #region 公共接口方法

        /// <summary>
        ///获取病人基本信息 
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatMasterInfo(string PatientID, string HospitalID)
        {
            // The inner join returns no row for a patient without a Pat_Extension_Info row, and
            // GetCommonHeadXml then fails on Rows[0]. The left join keeps patients whose
            // certificate class has no match, which leaves CertificateClassNo as DBNull. Each
            // quote in the inputs is doubled by SqlValue before concatenation.
            string sql = "select m.PatientID,m.OutpNo,m.InpNo,m.Name,m.enName,m.Sex,m.Birthday,m.Nation,m.BloodType,m.CertificateClass,m.CertificateNo,s.CertificateClassNo,m.Marriage,"
                      + "\r\ne.organization,e.Address,e.MobilePhone,e.GeneticDisease,e.Allergic from Pat_Master_info m (nolock) inner join Pat_Extension_Info e (nolock) on m.PatientID=e.PatientID and m.HospitalID=e.HospitalID"
                      + "\r\nleft join G_S_CertificateClass s on m.CertificateClass=s.CertificateClassName"
                      + "\r\nwhere m.PatientID='" + SqlValue(PatientID) + "' and m.HospitalID='" + SqlValue(HospitalID) + "' ;";
            DataTable dt = DAL.CBase.myDataTable(sql);
            return dt;
        }
        /// <summary>
        /// 获取病人文档集ID UID
        /// </summary>
        /// <param name="_patId"></param>
        /// <returns></returns>
        public string GetPatUID(string _patId, string visitDate)
        {
            // Produces the fixed prefix, a 14-digit timestamp from visitDate, a two-digit random
            // part and the patient id, all joined by dots. Convert.ToDateTime throws
            // FormatException on text it cannot parse, and a null visitDate yields
            // DateTime.MinValue.
            string uid = "1.3.6.1.4.1.19376.1.8." + Convert.ToDateTime(visitDate).ToString("yyyyMMddHHmmss") + "." + GetRanDom() + "." + _patId;
            return uid;
        }
        /// <summary>
        /// 随机数
        /// </summary>
        /// <returns></returns>
        public string GetRanDom()
        {
            // Next's upper bound is exclusive, so the result is always two digits, 10 through 98.
            lock (random)
            {
                return random.Next(10, 99).ToString();
            }
        }
        /// <summary>
        /// Shared by all calls. GetRanDom locks on it because a System.Random instance is not safe
        /// for concurrent use.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// 获取公共文档头
        /// </summary>
        /// <param name="_patmasterdt">病人基本信息</param>
        /// <param name="_uid">病例集ID</param>
        /// <returns></returns>
        public string GetCommonHeadXml(string _uid, string AccessNo, DataTable _patmasterdt)
        {
            StringBuilder sb = new StringBuilder();
            // Only the first row of the master table is read, so the table must hold at least one
            // row or an IndexOutOfRangeException is thrown.
            DataRow dw = _patmasterdt.Rows[0];
            //CDA规则类型
            sb.Append("<realmCode code=\"CH\"/>");
            //文档相关信息
            sb.Append("<typeId root=\"2.16.840.1.113883.1.3\" extension=\"POCD_HD000040\"/>");
            sb.Append("<templateId root=\"2.16.840.1.113883.3.27.1776\"/>");
            // The document id carries the access number as extension and the UID as root. The
            // setId below reuses the same UID with a fixed extension.
            sb.Append("<id extension=\"" + XmlValue(AccessNo) + "\" root=\"" + XmlValue(_uid) + "\"/>");
            sb.Append("<setId extension=\"BB35\" root=\"" + XmlValue(_uid) + "\"/>");
            sb.Append("<title></title>");
            // This is the generation date, not the visit date, so rebuilding the same record on
            // another day changes this value.
            sb.Append("<effectiveTime value=\"" + System.DateTime.Now.ToString("yyyyMMdd") + "\"/>");
            sb.Append("<confidentialityCode code=\"N\" codeSystem=\"2.16.840.1.113883.5.25\"/>");
            sb.Append("<languageCode code=\"zh-cn\" codeSystem=\"2.16.840.1.113883.6.121\"/>");
            sb.Append("<versionNumber value=\"1\"/>");
            //病人信息
            sb.Append("<recordTarget>");
            sb.Append("<patientRole>");
            sb.Append("<id extension=\"" + XmlValue(dw["PatientID"].ToString().Trim()) + "\" root=\"ZK-HIS\"/>");//病人标识
            // CertificateClassNo comes from the left join, so a certificate class with no match
            // turns into an empty root attribute via DBNull.ToString.
            sb.Append("<id extension=\"" + XmlValue(dw["CertificateNo"].ToString().Trim()) + "\" root=\"" + XmlValue(dw["CertificateClassNo"].ToString().Trim()) + "\"/>");//证件信息
            sb.Append("<addr>" + XmlValue(dw["Address"].ToString().Trim()) + "</addr><telecom value=\"tel:" + XmlValue(dw["MobilePhone"].ToString().Trim()) + "\" />");//地址 电话
            // Only an exact trimmed 男 maps to M, and every other Sex value, empty included, maps
            // to F. Birthday must hold parseable date text, because Convert.ToDateTime throws on
            // the empty string that DBNull.ToString returns.
            sb.Append("<patient><name>" + XmlValue(dw["Name"].ToString().Trim()) + "</name><administrativeGenderCode code=\"" + (dw["Sex"].ToString().Trim() == "男" ? "M" : "F") + "\" codeSystem=\"2.16.840.1.113883.5.1\"/><birthTime value=\"" + Convert.ToDateTime(dw["Birthday"].ToString()).ToString("yyyyMMdd") + "\"/></patient>");
            sb.Append("</patientRole>");
            sb.Append("</recordTarget>");
            //档案创建者信息to编辑注书者信息
            sb.Append("<author>");
            // From here to the end of the header, every section (author, legal authenticator,
            // custodian, recipient) has a fixed element structure whose attribute values and names
            // are all left empty.
            sb.Append("<time value=\"\"/>");

            sb.Append("<assignedAuthor>");
            sb.Append("<id extension=\"\" root=\"\"/><addr></addr><telecom value=\"\" />");
            sb.Append("<assignedPerson><name></name></assignedPerson><representedOrganization><name></name></representedOrganization>");//公司：编辑或者注书
            sb.Append("</assignedAuthor>");

            sb.Append("</author>");
            //责任审核护士信息
            sb.Append("<legalAuthenticator>");
            sb.Append("<time value=\"\"/><signatureCode code=\"S\"/>");
            sb.Append("<assignedEntity><id extension=\"\" root=\"\"/>");
            sb.Append("<assignedPerson><name></name></assignedPerson><representedOrganization><name></name></representedOrganization>");//公司：编辑或者注书
            sb.Append("</assignedEntity>");
            sb.Append("</legalAuthenticator>");
            //文档保存服务机构信息
            sb.Append("<custodian>");
            sb.Append("<assignedCustodian>");
            sb.Append("<representedCustodianOrganization>");
            sb.Append("<id extension=\"\" root=\"\" authcode=\"\" /><name></name><telecom value=\"\" /><addr></addr>");
            sb.Append("</representedCustodianOrganization>");
            sb.Append("</assignedCustodian>");
            sb.Append("</custodian>");
            //文档目标相关机构信息
            sb.Append("<informationRecipient>");
            sb.Append("<intendedRecipient>");
            sb.Append("<id extension=\"\" root=\"\"/><informationRecipient><name></name></informationRecipient><receivedOrganization></receivedOrganization><addr></addr><telecom value=\"\" use=\"\"/>");
            sb.Append("</intendedRecipient>");
            sb.Append("</informationRecipient>");

            // The returned fragment has no enclosing root. Callers place it directly inside their
            // ClinicalDocument element, after the XML declaration.
            return sb.ToString();
        }

        /// <summary>
        /// 组织住院病历体
        /// </summary>
        /// <param name="dtAdmiss">住院数据</param>
        /// <param name="dtDiag">诊断</param>
        /// <param name="dtOrder">医嘱</param>
        /// <param name="dtDrug">药品明细</param>
        /// <param name="dtExam">检查记录</param>
        /// <param name="dtLab">检验项目</param>
        /// <returns></returns>
        public string Get_i_CDABody(string PatientID, string AdmissionID, string HospitalID, DataTable dtMaster, DataTable dtAdmiss, DataTable dtDiag, DataTable dtOrder, DataTable dtDrug, DataTable dtExam, DataTable dtLab, DataTable dtPay, DataTable dtDetail)
        {
            // Unlike the outpatient body, this method does not check dtAdmiss for null, so the
            // stay table must exist and hold a row for GetCommonItemXml.
            StringBuilder sb = new StringBuilder();
            //病历体 Body
            sb.Append("<component>");
            sb.Append("<structuredBody>");
            //病历索引到
            sb.Append(_imedicService.GetComponent(dtAdmiss, dtDiag, dtOrder, dtExam, dtLab));
            //Component
            sb.Append("<component><section>");
            // The same section code line appears in both the inpatient and the outpatient body.
            // Only the chronic-disease body uses a different displayName.
            sb.Append("<code code=\"zk-his\" codeSystem=\"1.2.840.10008.9.9.9\" codeSystemName=\"zkml\" displayName=\"电子病历信息\" />");
            sb.Append("<entry>");
            // GetCommonItemXml leaves its itemdata item element open. The service output that
            // follows becomes its content, and the closing tag two lines below ends it, so these
            // three appends must stay together and in this order.
            sb.Append(GetCommonItemXml("2", dtAdmiss));
            sb.Append(_imedicService.GetiPatItemDataXml(PatientID, AdmissionID, HospitalID, dtMaster, dtAdmiss, dtDiag, dtDrug, dtExam, dtLab,dtPay,dtDetail));
            sb.Append("</item>");
            sb.Append("</entry>");
            sb.Append("</section></component>");
            //Component
            sb.Append("</structuredBody></component>");
            return sb.ToString();

        }
        #endregion

        #region 门诊病历

        /// <summary>
        /// 组织门诊病历体
        /// </summary>
        /// <param name="dtVisit">门诊数据</param>
        /// <param name="dtDiag">门诊诊断</param>
        /// <param name="dtOrder">医嘱</param>
        /// <param name="dtDrug">药品明细</param>
        /// <param name="dtExam">检查记录</param>
        /// <param name="dtLab">检验项目</param>
        /// <returns></returns>
        public string Get_o_CDABody(DataTable dtMaster, DataTable dtVisit, DataTable dtDiag, DataTable dtOrder, DataTable dtDrug, DataTable dtExam, DataTable dtLab, DataTable dtPay, DataTable dtRecipe)
        {
            StringBuilder sb = new StringBuilder();
            //病历体 Body
            sb.Append("<component>");
            sb.Append("<structuredBody>");
            //病历索引到
            sb.Append(_omedicService.GetComponent(dtVisit, dtDiag, dtOrder, dtExam, dtLab));
            //Component
            sb.Append("<component><section>");
            sb.Append("<code code=\"zk-his\" codeSystem=\"1.2.840.10008.9.9.9\" codeSystemName=\"zkml\" displayName=\"电子病历信息\" />");
            sb.Append("<entry>");
            // A null visit table leaves the entry element empty. A non-null table must still have
            // at least one row, because GetCommonItemXml reads Rows[0] without checking.
            if (dtVisit != null)
            {
                sb.Append(GetCommonItemXml("1", dtVisit));
                sb.Append(_omedicService.GetoPatItemDataXml(dtVisit, dtDiag, dtDrug, dtExam, dtLab, dtPay, dtRecipe));
                // Closes the itemdata element that GetCommonItemXml opened above.
                sb.Append("</item>");
            }
            sb.Append("</entry>");
            sb.Append("</section></component>");
            //Component
            //病历体创建
            sb.Append("</structuredBody></component>");
            return sb.ToString();

        }


        #endregion


        #region 公共库

        /// <summary>
        /// 公共Item值
        /// </summary>
        /// <returns></returns>
        public string GetCommonItemXml(string EntrFlag, DataTable _dtpatadmissinfo)
        {
            StringBuilder sb = new StringBuilder();
            DataRow dr = _dtpatadmissinfo.Rows[0];
            // Flag "1" marks an outpatient record, which writes fixed empty discharge items. Any
            // other flag, including the "2" passed by the inpatient body, takes the inpatient
            // branch that reads DischargeDate and DischargeMethod.
            if (EntrFlag == "1")
            {
                sb.Append("<item code=\"HR42.01.012\" subcode=\"\" desc=\"门诊病人\"  value=\"CV4201.01.01\"></item>");
                sb.Append("<item code=\"OutDate\" subcode=\"\" desc=\"出院日期\"  value=\"\"></item>");
                sb.Append("<item code=\"DischargeMethod\" subcode=\"\" desc=\"出院方式\"  value=\"\"></item>");
            }
            else
            {
                sb.Append("<item code=\"HR42.01.012\" subcode=\"\" desc=\"住院病人\"  value=\"CV4201.01.03\"></item>");//入院
                // An empty or DBNull DischargeDate yields an empty value. Any other value must
                // parse as a date and is written as yyyyMMdd.
                sb.Append("<item code=\"OutDate\" subcode=\"\" desc=\"出院日期\"  value=\"" + (dr["DischargeDate"].ToString().Trim() == "" ? "" : Convert.ToDateTime(dr["DischargeDate"].ToString()).ToString("yyyyMMdd")) + "\"></item>");
                sb.Append("<item code=\"DischargeMethod\" subcode=\"\" desc=\"出院方式\"  value=\"" + XmlValue(dr["DischargeMethod"].ToString().Trim()) + "\"></item>");
            }
            sb.Append("<item code=\"EvtSource\" subcode=\"\" desc=\"信息源标识\"  value=\"\"></item>");
            // AdmissionDate is parsed twice, once for the date part and once for the time part. It
            // must be present and parseable in both branches, or Convert.ToDateTime throws.
            sb.Append("<item code=\"Indate\" subcode=\"\" desc=\"就诊日期\"  value=\"" + Convert.ToDateTime(dr["AdmissionDate"].ToString()).ToString("yyyyMMdd") + "\"></item>");
            sb.Append("<item code=\"InTime\" subcode=\"\" desc=\"就诊时间\"  value=\"" + Convert.ToDateTime(dr["AdmissionDate"].ToString()).ToString("HHmmss") + "\"></item>");
            sb.Append("<item code=\"HR02.03.001\" subcode=\"\" desc=\"就诊时年龄\"  value=\"" + XmlValue(dr["AgeFomat"].ToString()) + "\"></item>");
            // This item is deliberately left unclosed so callers can append the record data inside
            // it. Each caller must append the matching closing tag.
            sb.Append("<item code=\"itemdata\" subcode=\"\" desc=\"病历数据\"  value=\"\">");
            return sb.ToString();
        }

        /// <summary>
        /// 获取住院病历XML 
        /// </summary>
        /// <param name="PatientID">病人ID</param>
        /// <param name="AdmissionID">住院次数</param>
        /// <param name="HospitalID">院区ID</param>
        /// <param name="EvtFlag">记录状态</param>
        /// <returns></returns>
        public string GetiPatXML(string PatientID, string AdmissionID, string HospitalID, string EvtFlag)
        {
            StringBuilder sb = new StringBuilder();
            DataTable dtpatmaster = GetPatMasterInfo(PatientID, HospitalID);
            DataTable dtpatadmissinfo = _imedicService.GetPatAdmissInfo(PatientID, AdmissionID, HospitalID);

            //UID
            string _uid = "1.3.6.1.4.1.19376.1.8." + PatientID + "." + AdmissionID + ".0." + HospitalID;
            //Accession
            string _AccessNo = "2|" + PatientID + "|" + AdmissionID + "|" + HospitalID;

            // The UID built above depends only on patient, admission and hospital, so its value is
            // the same on every call. The log insert therefore happens only when no inpatient row
            // exists yet. The header below always uses the freshly built _uid, not the stored
            // value. For example, patient P1, admission 3 and hospital H give the UID suffix
            // P1.3.0.H and the access number 2|P1|3|H.
            string uid = GetiPatUIDBySQL(PatientID, AdmissionID, HospitalID);
            if (uid == "")
            {
                // SetiPatUID swallows database errors, so a failed insert leaves no row, and the
                // next call simply tries again.
                SetiPatUID(PatientID, AdmissionID, HospitalID, _uid, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            // The declaration only states UTF-8. The actual encoding depends on how the caller
            // writes the returned string.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");//xml 头
            sb.Append("<ClinicalDocument>");
            //CDA 文档头
            sb.Append(GetCommonHeadXml(_uid, _AccessNo, dtpatmaster));
            //病历体
            //修改标志
            if (EvtFlag.ToLower() == "repl")
            {
                // These tables are loaded only when EvtFlag equals repl ignoring case. For any
                // other flag the document holds just the header, and these queries never run. A
                // null EvtFlag throws on ToLower.
                DataTable dtDiag = _imedicService.GetPatDiag(PatientID, AdmissionID, HospitalID);
                DataTable dtDrug = _imedicService.GetPatDrugDt(PatientID, AdmissionID, HospitalID);
                DataTable dtOrder = _imedicService.GetPatOrder(PatientID, AdmissionID, HospitalID);
                DataTable dtExam = _imedicService.GetPatExam(PatientID, AdmissionID, HospitalID);
                DataTable dtLab = _imedicService.GetPatLab(PatientID, AdmissionID, HospitalID);
                DataTable dtPay = _imedicService.GetPatPay(PatientID, AdmissionID, HospitalID);
                DataTable dtDetail = _imedicService.GetPatFeeDetail(PatientID, AdmissionID, HospitalID);
                sb.Append(Get_i_CDABody(PatientID, AdmissionID, HospitalID, dtpatmaster, dtpatadmissinfo, dtDiag, dtOrder, dtDrug, dtExam, dtLab, dtPay, dtDetail));
            }
            sb.Append("</ClinicalDocument>");
            return sb.ToString();
        }

        /// <summary>
        /// 获取门诊XML
        /// </summary>
        /// <returns></returns>
        public string GetoPatXML(string VisitNo, string PatientID, string HospitalID, string EvtFlag)
        {
            StringBuilder sb = new StringBuilder();
            DataTable dtpatmaster = GetPatMasterInfo(PatientID, HospitalID);
            // The outpatient UID places a 0 where the admission id goes, and the access number
            // starts with 1, matching the outpatient flag used in GetCommonItemXml.
            DataTable dtpatadmissinfo = _omedicService.GetoPatVisit(VisitNo, PatientID, HospitalID);
            //UID根据His的唯一路径为病人文档唯一路径
            string _uid = "1.3.6.1.4.1.19376.1.8." + PatientID + ".0." + VisitNo + "." + HospitalID;
            //Accession
            string _AccessNo = "1|" + PatientID + "|" + VisitNo + "|" + HospitalID;
            //内部编辑日期
            string collectDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            //uid日志 
            string uid = GetoPatUIDBySQL(PatientID, VisitNo, HospitalID);
            // The lookup is keyed on VisitNo with OutInFlag 0, so inpatient log rows never satisfy
            // it, even for the same patient.
            if (uid == "")
            {
                SetoPatUID(PatientID, VisitNo, HospitalID, _uid, collectDate);
            }
            //EvtFlag修改标志

            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?> ");//xml 头
            // Same assembly order as the inpatient document: declaration, root, header, then the
            // optional body.
            sb.Append("<ClinicalDocument>");
            //CDA 文档头
            sb.Append(GetCommonHeadXml(_uid, _AccessNo, dtpatmaster));
            //病历体
            if (EvtFlag.ToUpper() == "REPL")
            {
                // The flag comparison here uppercases the value instead of lowercasing it. The
                // effect is the same: any casing of repl builds the body.
                DataTable dtDiag = _omedicService.GetPatDiag(VisitNo, PatientID, HospitalID);
                DataTable dtDrug = _omedicService.GetPatDrugDt(VisitNo, PatientID, HospitalID);
                DataTable dtOrder = _omedicService.GetPatOrder(VisitNo, PatientID, HospitalID);
                DataTable dtExam = _omedicService.GetPatExam(VisitNo, PatientID, HospitalID);
                DataTable dtLab = _omedicService.GetPatLab(VisitNo, PatientID, HospitalID);
                DataTable dtPay = _omedicService.GetPatPay(VisitNo, PatientID, HospitalID);
                DataTable dtRecipe = _omedicService.GetPatRecipe(VisitNo, PatientID, HospitalID);
                sb.Append(Get_o_CDABody(dtpatmaster, dtpatadmissinfo, dtDiag, dtOrder, dtDrug, dtExam, dtLab, dtPay, dtRecipe));
            }
            sb.Append("</ClinicalDocument>");
            return sb.ToString();
        }

        /// <summary>
        /// 保存UID日志住院
        /// </summary>
        /// <param name="AdmissionID"></param>
        /// <param name="UID"></param>
        public void SetiPatUID(string PatientID, string AdmissionID, string HospitalID, string UID, string CollectDate)
        {
            // Inpatient rows are written with OutInFlag 1, which is the value GetiPatUIDBySQL
            // filters on. Memo is stored as NULL.
            string sql = "insert into Pat_Collect_Log(PatientID,AdmissionID,VisitNo,CollectUID,CollectDate,OutInFlag,Memo,HospitalID) values('" + SqlValue(PatientID) + "','" + SqlValue(AdmissionID) + "','+','" + SqlValue(UID) + "','" + SqlValue(CollectDate) + "','1',NULL,'" + SqlValue(HospitalID) + "')";
            try
            {
                // Any exception is caught and discarded, so callers are never told whether the log
                // row was written.
                DAL.CBase.ExecuteNonQuery(sql);
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// 保存UID日志门诊
        /// </summary>
        /// <param name="AdmissionID"></param>
        /// <param name="UID"></param>
        public void SetoPatUID(string PatientID, string VisitNo, string HospitalID, string UID, string CollectDate)
        {
            // Outpatient rows store 0 as AdmissionID and OutInFlag 0, which is the value
            // GetoPatUIDBySQL filters on.
            string sql = "insert into Pat_Collect_Log(PatientID,AdmissionID,VisitNo,CollectUID,CollectDate,OutInFlag,Memo,HospitalID) values('" + SqlValue(PatientID) + "','0','" + SqlValue(VisitNo) + "','" + SqlValue(UID) + "','" + SqlValue(CollectDate) + "','0',NULL,'" + SqlValue(HospitalID) + "')";
            try
            {
                DAL.CBase.ExecuteNonQuery(sql);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// 获取住院病人UID 根据AdmissionID找，没有则返回空
        /// </summary>
        /// <param name="AdmissionID"></param>
        /// <returns></returns>
        public string GetiPatUIDBySQL(string PatientID, string AdmissionID, string HospitalID)
        {
            string uid = "";
            string sql = "select CollectUID from Pat_Collect_Log where PatientID='" + SqlValue(PatientID) + "' and AdmissionID='" + SqlValue(AdmissionID) + "' and HospitalID='" + SqlValue(HospitalID) + "' and OutInFlag=1 ;";
            try
            {
                DataTable dt = DAL.CBase.myDataTable(sql);
                // Only the first matching row is used. The method returns an empty string both
                // when no row matches and when the query throws, and GetiPatXML treats both as not
                // yet logged.
                uid = dt.Rows.Count > 0 ? dt.Rows[0]["CollectUID"].ToString().Trim() : "";
            }
            catch (Exception ex) { }
            return uid;
        }
        /// <summary>
        /// 获取门诊病人UID 根据VisitNo找，没有则返回空
        /// </summary>
        /// <param name="AdmissionID"></param>
        /// <returns></returns>
        public string GetoPatUIDBySQL(string PatientID, string VisitNo, string HospitalID)
        {
            string uid = "";
            string sql = "select CollectUID from Pat_Collect_Log where PatientID='" + SqlValue(PatientID) + "' and VisitNo='" + SqlValue(VisitNo) + "' and HospitalID='" + SqlValue(HospitalID) + "' and OutInFlag=0 ;";
            try
            {
                DataTable dt = DAL.CBase.myDataTable(sql);
                // Same contract as the inpatient lookup: the first match, trimmed, or an empty
                // string on no row or on any error.
                uid = dt.Rows.Count > 0 ? dt.Rows[0]["CollectUID"].ToString().Trim() : "";
            }
            catch (Exception ex) { }
            return uid;
        }

        /// <summary>
        /// Maps a hospital code to its HospitalID from the first column of the first matching row.
        /// The result is an empty string when no row matches or the query fails.
        /// </summary>
        public static string GetHospitalIDByCode(string HospitalCode)
        {
            string HospitalID = "";
            string sql = "select HospitalID from G_B_hospital where HospitalCode='" + SqlValue(HospitalCode) + "'";
            try
            {
                DataTable dt = DAL.CBase.myDataTable(sql);
                if (dt.Rows.Count != 0)
                {
                    HospitalID = dt.Rows[0][0].ToString();
                    dt.Dispose();
                }

            }
            catch (Exception ex)
            {
                HospitalID = "";
            }
            return HospitalID;
        }

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        private static string SqlValue(string value)
        {
            // Doubling each single quote keeps the value inside its SQL string literal, so a'b
            // becomes a''b. A null stays null, and string concatenation then turns it into an
            // empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// SQL for the age from birth to at: full years if above 0, else full months, else days,
        /// followed by the given year, month or day mark.
        /// </summary>
        internal static string AgeSql(string birth, string at, string yearMark, string monthMark, string dayMark)
        {
            // The birth and at arguments are inserted as raw T-SQL expressions, such as column
            // names, so they are not quoted. datediff counts calendar boundaries crossed, and one
            // is subtracted when the anniversary falls after at. For someone born in June and
            // evaluated the day before the birthday twenty years later, datediff gives 20 and the
            // result is 19. Months are computed the same way.
            string years = "datediff(yy," + birth + "," + at + ")-case when dateadd(yy,datediff(yy," + birth + "," + at + ")," + birth + ")>" + at + " then 1 else 0 end";
            string months = "datediff(mm," + birth + "," + at + ")-case when dateadd(mm,datediff(mm," + birth + "," + at + ")," + birth + ")>" + at + " then 1 else 0 end";
            // A positive year count wins. With zero years, a positive month count is used,
            // otherwise days. For example, 3 months and 5 days gives 3 followed by monthMark. A
            // negative year count, where at is before birth, matches no branch, and the CASE
            // yields NULL.
            return "case when " + years + ">0 then cast(" + years + " as varchar)+'" + yearMark + "' when " + years + "=0 then (case when " + months + ">0 then cast(" + months + " as varchar)+'" + monthMark + "' else cast(datediff(dd," + birth + "," + at + ") as varchar)+'" + dayMark + "' end ) end";
        }

        /// <summary>
        /// XML文本及属性值转义
        /// </summary>
        private static string XmlValue(string value)
        {
            // SecurityElement.Escape replaces <, >, ", ' and & with entities, which makes the
            // result usable both as element text and inside double-quoted attributes.
            return value == null ? null : System.Security.SecurityElement.Escape(value);
        }

        /// <summary>
        /// CDATA内容转义
        /// </summary>
        private static string CDataValue(string value)
        {
            // A literal ]]> would end the CDATA section early, so it is split across two sections.
            // For example, a]]>b becomes a]]]]><![CDATA[>b, which a parser reads back as a]]>b.
            return value == null ? null : value.Replace("]]>", "]]]]><![CDATA[>");
        }

        #endregion





        #region 慢病

        /// <summary>
        /// 慢病XML
        /// </summary>
        /// <returns></returns>
        public string GetChronicXML(string VisitNo, string PatientID, string OperatorNo, string HospitalID, string HospitalName)
        {
            // Unlike the other two document builders, this one writes no UID log row and always
            // builds the body, with no event flag to check.
            StringBuilder sb = new StringBuilder();
            DataTable dtpatmaster = GetPatMasterInfo(PatientID, HospitalID);
            DataTable dtVisit = _omedicService.GetoPatVisit(VisitNo, PatientID, HospitalID);
            DataTable dtDrug = _omedicService.GetcoPatDrug(VisitNo, PatientID, HospitalID);
            DataTable dtDiag = _omedicService.GetPatDiag(VisitNo, PatientID, HospitalID);
            string _uid = "1.3.6.1.4.1.19376.1.8." + PatientID + ".0." + VisitNo + "." + HospitalID;
            //Accession
            string _AccessNo = "1|" + PatientID + "|" + VisitNo + "|" + HospitalID;
            //内部编辑日期
            string collectDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?> ");//xml 头
            sb.Append("<ClinicalDocument>");
            //CDA 文档头
            sb.Append(GetCommonHeadXml(_uid, _AccessNo, dtpatmaster));
            sb.Append(Get_co_CDABody(dtVisit, dtpatmaster, dtDiag, dtDrug, OperatorNo, collectDate, HospitalName));
            sb.Append("</ClinicalDocument>");
            return sb.ToString();
        }

        /// <summary>
        /// 慢病CDABody
        /// </summary>
        /// <param name="dtVisit"></param>
        /// <param name="dtPatMaster"></param>
        /// <param name="dtDiag"></param>
        /// <param name="dtDrug"></param>
        /// <param name="OperName"></param>
        /// <param name="OperDate"></param>
        /// <param name="HospitalName"></param>
        /// <returns></returns>
        public string Get_co_CDABody(DataTable dtVisit, DataTable dtPatMaster, DataTable dtDiag, DataTable dtDrug, string OperName, string OperDate, string HospitalName)
        {
            StringBuilder sb = new StringBuilder();
            //病历体 Body
            sb.Append("<component>");
            sb.Append("<structuredBody>");
            //Component
            sb.Append("<component><section>");
            sb.Append("<code code=\"zk-his\" codeSystem=\"1.2.840.10008.9.9.9\" codeSystemName=\"zkml\" displayName=\"慢病信息\" />");
            sb.Append("<entry>");
            // A null or empty visit table leaves the entry empty. Otherwise dtDiag must be
            // non-null, and dtPatMaster must hold a row.
            if (dtVisit != null && dtVisit.Rows.Count != 0)
            {
                // Setting RowFilter changes dtDiag.DefaultView itself, so the filter stays on that
                // view after this method. ToTable copies only the rows whose DiagNo is 1.
                DataView dv = dtDiag.DefaultView;
                dv.RowFilter = "DiagNo=1";
                DataTable dtdiagact = dv.ToTable();
                sb.Append("<item code=\"TrueName\" subcode=\"\" value=\"" + XmlValue(dtVisit.Rows[0]["PatientName"].ToString()) + "\"></item>");
                sb.Append("<item code=\"Sex\" subcode=\"\" value=\"" + (dtVisit.Rows[0]["Sex"].ToString() == "男" ? "M" : "F") + "\"></item>");
                // Birthday is written here as yyyy-MM-dd, while the header uses yyyyMMdd. It must
                // parse as a date or Convert.ToDateTime throws.
                sb.Append("<item code=\"BirthDay\" subcode=\"\" value=\"" + Convert.ToDateTime(dtPatMaster.Rows[0]["Birthday"].ToString()).ToString("yyyy-MM-dd") + "\"></item>");
                sb.Append("<item code=\"CardType\" subcode=\"\" value=\"" + XmlValue(dtPatMaster.Rows[0]["CertificateClass"].ToString()) + "\"></item>");
                sb.Append("<item code=\"CardValue\" subcode=\"\" value=\"" + XmlValue(dtPatMaster.Rows[0]["CertificateNo"].ToString()) + "\"></item>");
                sb.Append("<item code=\"Phone\" subcode=\"\"  value=\"" + XmlValue(dtPatMaster.Rows[0]["MobilePhone"].ToString()) + "\"></item>");
                sb.Append("<item code=\"Addres\" subcode=\"\"  value=\"" + XmlValue(dtPatMaster.Rows[0]["Address"].ToString()) + "\"></item>");
                sb.Append("<item code=\"itemdata\" subcode=\"\"  desc=\"HIS慢病信息\" value=\"\">");
                //慢病数据
                sb.Append("<Record Num=\"1\" des=\"HIS慢病信息\">");
                sb.Append("<BaseInfo Num=\"1\">");
                // PatientID goes into a CDATA section, so it is passed through CDataValue rather
                // than XmlValue.
                sb.Append("<PatientID><![CDATA[" + CDataValue(dtPatMaster.Rows[0]["PatientID"].ToString()) + "]]></PatientID>");
                // AdmissionDate is written through DataRow ToString, so its text format follows
                // the current culture rather than a fixed pattern.
                sb.Append("<ConFirmDate desc=\"确诊日期\">" + XmlValue(dtVisit.Rows[0]["AdmissionDate"].ToString()) + "</ConFirmDate>");
                sb.Append("<ConFirmDoc desc=\"确诊医生\">" + XmlValue(dtVisit.Rows[0]["DoctorName"].ToString()) + "</ConFirmDoc>");
                sb.Append("<ConFirmUnit desc=\"确诊医院\">" + XmlValue(dtVisit.Rows[0]["HospitalName"].ToString()) + "</ConFirmUnit>");
                // When no diagnosis has DiagNo 1, an empty CDATA diagnosis is written so the
                // element is always present.
                if (dtdiagact.Rows.Count > 0)
                {
                    sb.Append("<Diagnose desc=\"门诊诊断\"><![CDATA[" + CDataValue(dtdiagact.Rows[0]["DiagDesc"].ToString()) + "]]></Diagnose>");
                }
                else
                {
                    sb.Append("<Diagnose desc=\"门诊诊断\"><![CDATA[]]></Diagnose>");
                }
                sb.Append("<MainState desc=\"主要症状\"></MainState>");
                sb.Append("<ConcurrentState desc=\"并发症\"></ConcurrentState>");
                sb.Append("<DangerItem desc=\"危险因素\"></DangerItem>");
                sb.Append("<HealMethod desc=\"治疗方案\"></HealMethod>");
                sb.Append("<SubDate desc=\"操作日期\">" + XmlValue(OperDate) + "</SubDate>");
                sb.Append("<SubName desc=\"操作人\">" + XmlValue(OperName) + "</SubName>");
                sb.Append("<SubUnit desc=\"操作单位\">" + XmlValue(HospitalName) + "</SubUnit>");
                sb.Append("</BaseInfo>");
                // The drug list is placed inside Record, after BaseInfo, before the Record and
                // item elements are closed.
                sb.Append(GetocDrug(dtDrug, dtVisit));
                sb.Append("</Record>");
                sb.Append("</item>");
            }
            sb.Append("</entry>");
            sb.Append("</section></component>");
            //Component
            //病历体创建
            sb.Append("</structuredBody></component>");
            return sb.ToString();

        }


        /// <summary>
        /// Writes one Drug element per row of dtDrug, with Num set to the row count. An empty table
        /// yields an empty Drugs element with Num 0. dtVisit must hold a row whenever dtDrug has
        /// any rows.
        /// </summary>
        public string GetocDrug(DataTable dtDrug, DataTable dtVisit)
        {
            StringBuilder sb = new StringBuilder();
            DataRow dr = null;
            sb.Append("<Drugs Num=\"" + dtDrug.Rows.Count.ToString() + "\">");
            for (int i = 0; i < dtDrug.Rows.Count; i++)
            {
                dr = dtDrug.Rows[i];
                // DocMes joins Administration, Frequecy, the word 一次, Dosage and DosageUnit. For
                // example, oral, bid, 2 and mg give oral bid 一次2mg. SendDoc and SendDate repeat
                // the visit row's doctor and admission date for every drug.
                sb.Append("<Drug><DrugName code=\"" + XmlValue(dr["OrderCode"].ToString()) + "\">" + XmlValue(dr["OrderText"].ToString()) + "</DrugName><DrugStyle code=\"" + XmlValue(dr["OrderClass"].ToString()) + "\">"
                    + XmlValue(dr["OrderClassName"].ToString()) + "</DrugStyle><SendAmount>" + XmlValue(dr["Amount"].ToString()) + "</SendAmount><DocMes>" + XmlValue(dr["Administration"].ToString() + " " + dr["Frequecy"].ToString() + " 一次" + dr["Dosage"].ToString() + dr["DosageUnit"].ToString()) + "</DocMes> <SendDoc>" + XmlValue(dtVisit.Rows[0]["DoctorName"].ToString()) + "</SendDoc><SendDate>" + XmlValue(dtVisit.Rows[0]["AdmissionDate"].ToString()) + "</SendDate></Drug>");
            }
            sb.Append("</Drugs>");
            return sb.ToString();
        }


        #endregion



    }
}
