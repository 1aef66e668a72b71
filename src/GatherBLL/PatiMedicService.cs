/*
 * Turns the database rows for one inpatient stay into two text outputs: an HTML-like set of
 * component/section/table fragments for display, and an XML Record for data exchange. Callers
 * first fetch DataTables through the pass-through query methods, which all go to one shared
 * PatiMedicDao. They then hand those tables to GetComponent or GetiPatItemDataXml, and the
 * builders do no querying of their own except GetPatBasicInfo, which pulls medical-record text
 * through GetPatEmr. Row values copied into the output pass through Esc, or Cdata inside CDATA
 * sections, and are concatenated into a StringBuilder. In the XML path each section builder
 * catches its own errors and emits an empty Num="0" element carrying the message, while the HTML
 * path has no handling and lets exceptions escape.
 */
using System;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using System.Security;


namespace GatherBLL
{
    /// <summary>
    /// Holds no per-call state in fields, only the two static references, so one shared instance
    /// can serve every caller.
    /// </summary>
    public class PatiMedicService
    {
        #region 属性

        /// <summary>
        /// Shared data-access object behind every query method. Static initializers run in
        /// declaration order, so it is set before _instance is created.
        /// </summary>
        private static readonly PatiMedicDao _medicDao = PatiMedicDao.GetInstance();

        /// <summary>
        /// The instance handed out by GetInstance. No constructor is declared, so `new
        /// PatiMedicService()` also works and behaves the same.
        /// </summary>
        private static PatiMedicService _instance = new PatiMedicService();
        #endregion

        #region 方法

        /// <summary>
        /// Returns the same shared instance on every call.
        /// </summary>
        public static PatiMedicService GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Replaces the five XML special characters (&lt;, &gt;, &amp;, ", ') with entities, so a
        /// value like a&lt;b becomes a&amp;lt;b. The result can sit in element text or inside a
        /// double-quoted attribute.
        /// </summary>
        private static string Esc(string value)
        {
            return SecurityElement.Escape(value);
        }

        /// <summary>
        /// Lets any text sit inside a CDATA section by splitting each "]]&gt;" across two sections.
        /// "x]]&gt;y" becomes "x]]]]&gt;&lt;![CDATA[&gt;y", which inside the surrounding
        /// &lt;![CDATA[ … ]]&gt; parses back to "x]]&gt;y". Null becomes an empty string.
        /// </summary>
        private static string Cdata(string value)
        {
            return value == null ? "" : value.Replace("]]>", "]]]]><![CDATA[>");
        }

        /// <summary>
        /// 获取患者住院基本信息
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatAdmissInfo(string PatientID,string AdmissionID,string HospitalID)
        {
            // Pass-through to the DAO with the same three keys. GetAdmissComponent and
            // GetPatBasicInfo read columns from this table such as InpNo, CardNo, AdmissionDate
            // and FeeType.
            DataTable dt = _medicDao.GetPatAdmissionInfo(PatientID, AdmissionID, HospitalID);
            return dt;
        }

        /// <summary>
        /// 获取患者诊断
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatDiag(string PatientID, string AdmissionID, string HospitalID)
        {
            
            // Returns the rows consumed by GetDiagComponent and by the XML builder
            // GetPatiDiag(DataTable); that builder's name differs from this method's by one letter
            // and by its parameter list.
            DataTable dt = _medicDao.GetPatiDiag(PatientID, AdmissionID, HospitalID);

            return dt;
        }

        /// <summary>
        /// 获取患者医嘱
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatOrder(string PatientID, string AdmissionID, string HospitalID)
        {
            // Order rows feed only GetOrderComponent; the XML record has no order section.
            DataTable dt = _medicDao.GetPatOrder(PatientID, AdmissionID, HospitalID);
            return dt;
        }

        /// <summary>
        /// 获取患者处方
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatDrugDt(string PatientID, string AdmissionID, string HospitalID)
        {
            // Drug rows feed only the XML builder GetPatDrug(DataTable); the HTML output has no
            // drug section.
            DataTable dt = _medicDao.GetPatDrug(PatientID, AdmissionID, HospitalID);
            return dt;
        }

        /// <summary>
        /// 获取患者检查
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatExam(string PatientID, string AdmissionID, string HospitalID)
        {
            // This three-string overload queries; the GetPatExam(DataTable) overload further down
            // builds XML from its result.
            DataTable dt = _medicDao.GetPatExam(PatientID, AdmissionID, HospitalID);
            return dt;
        }

        /// <summary>
        /// 获取患者检验
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatLab(string PatientID, string AdmissionID, string HospitalID)
        {
            // Query overload; the GetPatLab(DataTable) overload turns its rows into lab Labor
            // elements.
            DataTable dt = _medicDao.GetPatLab(PatientID, AdmissionID, HospitalID);
            return dt;
        }

        /// <summary>
        /// 获取患者统收费
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatPay(string PatientID, string AdmissionID, string HospitalID)
        {
            // Summary fee rows consumed by GetPatPayFee(DataTable), which reads FeeClassName, Fee
            // and SettleDate.
            DataTable dt = _medicDao.GetPatPayFee(PatientID, AdmissionID, HospitalID);
            return dt;
        }

        /// <summary>
        /// 获取患者统收费明细
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatFeeDetail(string PatientID, string AdmissionID, string HospitalID)
        {
            // Itemised fee rows consumed by GetPatFeeDetail(DataTable).
            DataTable dt = _medicDao.GetPatFeeDetail(PatientID, AdmissionID, HospitalID);
            return dt;
        }

        /// <summary>
        /// 组合完整的HTML组件
        /// </summary>
        /// <param name="dtAdmiss"></param>
        /// <param name="dtDiag"></param>
        /// <param name="dtOrder"></param>
        /// <param name="dtExam"></param>
        /// <param name="dtLab"></param>
        /// <returns></returns>
        public string GetComponent(DataTable dtAdmiss, DataTable dtDiag, DataTable dtOrder, DataTable dtExam, DataTable dtLab)
        {
            // Appends four sections in a fixed order: admission, diagnoses, orders, then exams and
            // labs sharing one table. There is no try/catch, so an exception in any section (such
            // as an empty admission table) reaches the caller and no partial text is returned.
            StringBuilder sb = new StringBuilder();

            sb.Append(this.GetAdmissComponent(dtAdmiss));
            sb.Append(this.GetDiagComponent(dtDiag));
            sb.Append(this.GetOrderComponent(dtOrder));
            sb.Append(this.GetExamComponent(dtExam,dtLab));

            return sb.ToString();
        }


        /// <summary>
        /// Renders only the first row of the admission table as a single ten-column table row and
        /// ignores any extra rows. An empty table makes Rows[0] throw IndexOutOfRangeException.
        /// </summary>
        public string GetAdmissComponent(DataTable dtAdmiss)
        {
            StringBuilder sb = new StringBuilder();
            DataRow drAdmiss = dtAdmiss.Rows[0];

            sb.Append("<component><section>");
            sb.Append("<title>住院信息</title>");
            sb.Append("<text><table>");
            sb.Append("<tr><th>住院号</th><th>入院科室</th><th>入院日期</th><th>入院方式</th><th>入院病情</th><th>住院目的</th><th>主治医师</th><th>出院方式</th><th>出院科室</th><th>出院日期</th></tr>");
            // The order of cells here must match the ten headers above, so adding a column means
            // editing both strings.
            sb.Append("<tr><td>" + Esc(drAdmiss["InpNo"].ToString().Trim()) + "</td><td>" + Esc(drAdmiss["AdmissionDeptName"].ToString().Trim()) + "</td><td>" + Esc(drAdmiss["AdmissionDate"].ToString().Trim()) + "</td>" +
                "<td>" + Esc(drAdmiss["AdmissionType"].ToString().Trim()) + "</td><td>" + Esc(drAdmiss["AdmissionCondition"].ToString().Trim()) + "</td><td>" + Esc(drAdmiss["AdmissionAim"].ToString().Trim()) + "</td>" +
                "<td>" + Esc(drAdmiss["AttendDoctorName"].ToString().Trim()) + "</td><td>" + Esc(drAdmiss["DischargeMethod"].ToString().Trim()) + "</td><td>" + Esc(drAdmiss["DischargeDeptName"].ToString().Trim()) + "</td>" +
                "<td>" + Esc(drAdmiss["DischargeDate"].ToString().Trim()) + "</td></tr>");
            sb.Append("</table></text>");
            sb.Append("</section></component>");
            return sb.ToString();
        }

        /// <summary>
        /// 组合诊断信息
        /// </summary>
        /// <param name="dtDiag"></param>
        /// <returns></returns>
        public string GetDiagComponent(DataTable dtDiag)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<component><section>");
            sb.Append("<title>诊断信息</title>");
            sb.Append("<text><table>");
            sb.Append("<tr><th>诊断类别</th><th>诊断</th><th>ICD10</th><th>诊断医生</th><th>诊断时间</th><th>诊疗结果</th><th>手术治疗</th></tr>");

            DataRow dr = null;
            // Writes one row per diagnosis; an empty table still produces the header row and a
            // valid section.
            for (int i = 0; i < dtDiag.Rows.Count; i++)
            {
                dr = dtDiag.Rows[i];
                // Only the first two cells are trimmed, so the others keep any surrounding spaces.
                // OperTreatFlag is compared untrimmed with "1", and any other value shows as 非手术,
                // including the empty text DBNull gives.
                sb.Append("<tr><td>" + Esc(dr["DiagTypeName"].ToString().Trim()) + "</td><td>" + Esc(dr["DiagDesc"].ToString().Trim()) + "</td><td>" + Esc(dr["DiagCode"].ToString()) + "</td>" +
                    "<td>" + Esc(dr["DoctorName"].ToString()) + "</td><td>" + Esc(dr["DiagDate"].ToString()) + "</td><td>" + Esc(dr["TreatResult"].ToString()) + "</td>" +
                "<td>" + (dr["OperTreatFlag"].ToString() == "1" ? "手术治疗" : "非手术") + "</td></tr>");
            }
            sb.Append("</table></text>");
            sb.Append("</section></component>");
            return sb.ToString();
        }

        /// <summary>
        /// Builds an eleven-column order table with one row per order. A trimmed RepeatFlag of "1"
        /// is what separates long-term from temporary orders.
        /// </summary>
        public string GetOrderComponent(DataTable dtOrder)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<component><section>");
            sb.Append("<title>医嘱信息</title>");
            sb.Append("<text><table>");
            sb.Append("<tr><th>长临嘱</th><th>医嘱类别</th><th>医嘱名称</th><th>用量</th><th>用药方法</th><th>执行频率</th><th>执行时刻</th><th>开单医生</th><th>起用时间</th><th>停止医生</th><th>停止时间</th></tr>");

            DataRow dr = null;
            for (int i = 0; i < dtOrder.Rows.Count; i++)
            {
                dr = dtOrder.Rows[i];
                // RepeatFlag is checked three times: for the label, the stop doctor and the stop
                // date. Example: flag "1", Dosage "0.5", DosageUnit "g" shows 长嘱, dose "0.5g" and
                // the real stop fields. Any other flag shows 临嘱 and "-" in both stop columns.
                // Dosage and unit are joined before escaping.
                sb.Append("<tr><td>" + (dr["RepeatFlag"].ToString().Trim() == "1" ? "长嘱" : "临嘱") + "</td><td>" + Esc(dr["ClassName"].ToString()) + "</td><td>" + Esc(dr["OrderDesc"].ToString()) + "</td>" +
                    "<td>" + Esc(dr["Dosage"].ToString().Trim() + dr["DosageUnit"].ToString().Trim()) + "</td><td>" + Esc(dr["Administration"].ToString()) + "</td><td>" + Esc(dr["Frequency"].ToString()) + "</td>" +
                "<td>" + Esc(dr["Schedule"].ToString()) + "</td><td>" + Esc(dr["DoctorName"].ToString()) + "</td>" +
                "<td>" + Esc(dr["StartDate"].ToString()) + "</td>" +
                "<td>" + (dr["RepeatFlag"].ToString().Trim() == "1" ? Esc(dr["StopDoctorName"].ToString()) : "-") + "</td>" +
                "<td>" + (dr["RepeatFlag"].ToString().Trim() == "1" ? Esc(dr["StopDate"].ToString()) : "-") + "</td></tr>"
                );
            }
            sb.Append("</table></text>");
            sb.Append("</section></component>");
            return sb.ToString();
        }

        /// <summary>
        /// Exam rows come first, then lab rows, in one four-column table. Both tables must be
        /// non-null, since there is no error handling.
        /// </summary>
        public string GetExamComponent(DataTable dtExam, DataTable dtLab)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<component><section>");
            sb.Append("<title>检查检验</title>");
            sb.Append("<text><table>");
            sb.Append("<tr><th>名称</th><th>报告</th><th>检查医生</th><th>时间</th></tr>");

            DataRow dr = null;
            string tempName = "";
            for (int i = 0; i < dtExam.Rows.Count; i++)
            {
                dr = dtExam.Rows[i];
                tempName = dr["ExamItemName"].ToString().Trim();
                // Substring drops the last character of the trimmed name, so "abcd" prints as
                // "abc" and a one-character name prints as empty. The empty check is needed
                // because Substring(0, -1) would throw.
                sb.Append("<tr><td>" + (tempName == "" ? "" : Esc(tempName.Substring(0, tempName.Length - 1))) + "</td><td>" + Esc(dr["ExamReport"].ToString().Trim()) + "</td><td>" + Esc(dr["ExamDoctorName"].ToString().Trim()) + "</td><td>" + Esc(dr["ExamDate"].ToString().Trim()) + "</td></tr>");
            }

            for (int i = 0; i < dtLab.Rows.Count; i++)
            {
                dr = dtLab.Rows[i];
                tempName = dr["LisName"].ToString().Trim();
                // Lab names are shortened the same way. The report comes from the column
                // LabReoprt, and the doctor and date use the exam column names ExamDoctorName and
                // ExamDate.
                sb.Append("<tr><td>" + (tempName == "" ? "" : Esc(tempName.Substring(0, tempName.Length - 1))) + "</td><td>" + Esc(dr["LabReoprt"].ToString().Trim()) + "</td><td>" + Esc(dr["ExamDoctorName"].ToString().Trim()) + "</td><td>" + Esc(dr["ExamDate"].ToString().Trim()) + "</td></tr>");
            }
            sb.Append("</table></text>");
            sb.Append("</section></component>");
            return sb.ToString();
        }

        /// <summary>
        /// 组合成XML
        /// </summary>
        /// <param name="dtAdmiss"></param>
        /// <param name="dtDiag"></param>
        /// <param name="dtDrug"></param>
        /// <param name="dtExam"></param>
        /// <param name="dtLab"></param>
        /// <param name="dtPay"></param>
        /// <param name="dtDetail"></param>
        /// <returns></returns>
        public string GetiPatItemDataXml(string PatientID, string AdmissionID, string HospitalID, DataTable dtPatMaster, DataTable dtAdmiss, DataTable dtDiag, DataTable dtDrug, DataTable dtExam, DataTable dtLab, DataTable dtPay, DataTable dtDetail)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The wrapper always says Num="1". The section order is base info, diagnoses,
                // drugs, exams and labs, pay summary, then fee detail. The three key strings are
                // used only by GetPatBasicInfo.
                sb.Append("<Record Num=\"1\" des=\"病历信息包含 费用，诊断，处方，检验\">");
                sb.Append(GetPatBasicInfo(PatientID, AdmissionID, HospitalID, dtAdmiss));
                sb.Append(GetPatiDiag(dtDiag));
                sb.Append(GetPatDrug(dtDrug));
                sb.Append(GetPatExamLib(dtExam,dtLab));
                sb.Append(GetPatPayFee(dtPay));
                sb.Append(GetPatFeeDetail(dtDetail));
                sb.Append("</Record>");
            }
            catch (Exception ex)
            {
                // Discards everything built so far and returns an empty Record with Num="0" and
                // the escaped message in the des attribute. Each section builder traps its own
                // errors, so this runs only for exceptions they let through.
                sb = new StringBuilder();
                sb.Append("<Record Num=\"0\" des=\"" + Esc(ex.Message.ToString()) + "\">");
                sb.Append("</Record>");
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// 组合病人基础信息
        /// </summary>
        /// <param name="PatientID">病人ID</param>
        /// <param name="AdmissionID">住院次数</param>
        /// <param name="HospitalID">医院ID</param>
        /// <param name="dt">结果集</param>
        /// <returns></returns>
        public string GetPatBasicInfo(string PatientID, string AdmissionID, string HospitalID, DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            DataRow drBasic = null;
            try
            {
                // With no rows the result is <BaseInfo Num="1"></BaseInfo> with no children, and
                // GetPatEmr is not called.
                drBasic = dt.Rows.Count > 0 ? dt.Rows[0] : null;
                sb.Append("<BaseInfo Num=\"1\">");
                if (drBasic != null)
                {
                    // PType is written as the constant 2 for every record.
                    sb.Append("<PType>2</PType>");
                    // CardNo goes into a CDATA section through Cdata instead of being
                    // entity-escaped like the neighbouring fields.
                    sb.Append("<HealthNum><![CDATA[" + Cdata(drBasic["CardNo"].ToString().Trim()) + "]]></HealthNum>");
                    sb.Append("<HospitalNum>" + Esc(drBasic["InpNo"].ToString().Trim()) + "</HospitalNum>");
                    sb.Append("<PatienTID>" + Esc(drBasic["PatientID"].ToString().Trim()) + "</PatienTID>");
                    sb.Append("<UnitName>" + Esc(drBasic["HospitalName"].ToString().Trim()) + "</UnitName>");
                    sb.Append("<UnitCode>" + Esc(drBasic["HospitalID"].ToString().Trim()) + "</UnitCode>");
                    sb.Append("<FirstDoc>" + Esc(drBasic["AttendDoctorName"].ToString().Trim()) + "</FirstDoc>");
                    sb.Append("<FirstClass>" + Esc(drBasic["AdmissionDeptName"].ToString().Trim()) + "</FirstClass>");
                    sb.Append("<FirstDate>" + Esc(drBasic["AdmissionDate"].ToString().Trim()) + "</FirstDate>");
                    sb.Append("<FeeType>" + Esc(drBasic["FeeType"].ToString().Trim()) + "</FeeType>");
                    sb.Append("<FirstLevel1Dept>" + Esc(drBasic["ClinicDeptName"].ToString().Trim()) + "</FirstLevel1Dept>");
                    // GetPatEmr returns an empty string on any failure, so a failed record lookup
                    // yields an empty CDATA section rather than aborting BaseInfo.
                    sb.Append("<MainMes><![CDATA[" + Cdata(GetPatEmr(PatientID, AdmissionID, HospitalID)) + "]]></MainMes>");
                    sb.Append("<SickHistory>" + Esc(drBasic["GeneticDisease"].ToString().Trim()) + "</SickHistory>");
                    // SickSampleInfor and every child of Regist below are written empty, so these
                    // elements appear whatever the data.
                    sb.Append("<SickSampleInfor></SickSampleInfor>");
                    // Pay comes from column Fee and Cost from column Cost, both untrimmed.
                    sb.Append("<Pay>" + Esc(drBasic["Fee"].ToString()) + "</Pay>");
                    sb.Append("<Cost>" + Esc(drBasic["Cost"].ToString()) + "</Cost>");
                    sb.Append("<Admission>");
                    sb.Append("<AdmissionType>" + Esc(drBasic["AdmissionType"].ToString()) + "</AdmissionType>");
                    sb.Append("<AdmissionAim>" + Esc(drBasic["AdmissionAim"].ToString()) + "</AdmissionAim>");
                    sb.Append("<AdmissionCondition>" + Esc(drBasic["AdmissionCondition"].ToString()) + "</AdmissionCondition>");
                    sb.Append("<DischargeDate>" + Esc(drBasic["DischargeDate"].ToString()) + "</DischargeDate>");
                    sb.Append("</Admission>");
                    sb.Append("<Regist>");
                    sb.Append("<VisitNo></VisitNo>");
                    sb.Append("<RegistID></RegistID>");
                    sb.Append("<RegistDate></RegistDate>");
                    sb.Append("<BeginVisitDate></BeginVisitDate>");
                    sb.Append("<EndVisitDate></EndVisitDate>");
                    sb.Append("<FirstVisitFlag></FirstVisitFlag>");
                    sb.Append("<EmergencyFlag></EmergencyFlag>");
                    sb.Append("</Regist>");
                }
                sb.Append("</BaseInfo>");
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                // The failure element names its attribute desc, whereas the Record wrapper uses
                // des.
                sb.Append("<BaseInfo Num=\"0\" desc=\"" + Esc(ex.Message.ToString().Trim()) + "\">");
                sb.Append("</BaseInfo>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 组合病人诊断信息
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetPatiDiag(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            DataRow dr = null;
            
            try
            {
                // Num is the row count, written before the loop: three rows give Num="3" and three
                // Medical children. An empty table gives Num="0" with no children and no desc.
                sb.Append("<Medicals Num=\"" + dt.Rows.Count.ToString() + "\">");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    // Both the Level and code attributes are taken from DiagTypeCode.
                    sb.Append("<Medical Level=\"" + Esc(dr["DiagTypeCode"].ToString().Trim()) + "\" code=\"" + Esc(dr["DiagTypeCode"].ToString().Trim()) + "\">");
                    sb.Append("<VisitType>" + Esc(dr["DiagTypeName"].ToString()) + "</VisitType>");
                    sb.Append("<VisitDept code=\"" + Esc(dr["Dept"].ToString()) + "\">" + Esc(dr["DeptName"].ToString().Trim()) + "</VisitDept>");
                    sb.Append("<VisitDoc code=\"" + Esc(dr["Doctor"].ToString().Trim()) + "\">" + Esc(dr["DoctorName"].ToString().Trim()) + "</VisitDoc>");
                    sb.Append("<VisitDate>" + Esc(dr["DiagDate"].ToString()) + "</VisitDate>");
                    sb.Append("<Attention>" + Esc(dr["DiagDesc"].ToString().Trim()) + "</Attention>");
                    sb.Append("<AttentionIcd>" + Esc(dr["DiagCode"].ToString().Trim()) + "</AttentionIcd>");
                    sb.Append("<VisitResult>" + Esc(dr["TreatResult"].ToString().Trim()) + "</VisitResult>");
                    // Writes the raw flag value, whereas GetDiagComponent turns it into a label.
                    sb.Append("<IsSurgery>" + Esc(dr["OperTreatFlag"].ToString()) + "</IsSurgery>");
                    sb.Append("<Level1Attention>" + Esc(dr["DiagnosisNameLeval"].ToString()) + "</Level1Attention>");
                    sb.Append("<Level1AttentionIcd>" + Esc(dr["DiagnosisCodeLeval"].ToString().Trim()) + "</Level1AttentionIcd>");
                    sb.Append("</Medical>");
                }
                sb.Append("</Medicals>");
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append("<Medicals Num=\"0\" desc=\"" + Esc(ex.Message.ToString()) + "\">");
                sb.Append("</Medicals>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 组合病人处方
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetPatDrug(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataRow dr = null;
                // Num equals the number of Drug children that follow when the loop completes.
                sb.Append("<Drugs Num=\"" + dt.Rows.Count.ToString() + "\">");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    sb.Append("<Drug>");
                    sb.Append("<DrugName code=\"" + Esc(dr["DrugCode"].ToString().Trim()) + "\">" + Esc(dr["DrugName"].ToString().Trim()) + "</DrugName>");
                    sb.Append("<DrugStyle code=\"" + Esc(dr["DrugClass"].ToString().Trim()) + "\">" + Esc(dr["DrugClassName"].ToString().Trim()) + "</DrugStyle>");
                    sb.Append("<SendAmount>" + Esc(dr["DispenseAmount"].ToString().Trim()) + "</SendAmount>");
                    // Joins route, frequency and dose into one text. Administration "oral",
                    // Frequency "tid", Dosage "1", DosageUnit "tablet" gives "oral tid 一次1tablet".
                    // The unit is the only part not trimmed.
                    sb.Append("<DocMes>" + Esc(dr["Administration"].ToString().Trim() + " " + dr["Frequency"].ToString().Trim() + " 一次" + dr["Dosage"].ToString().Trim() + dr["DosageUnit"].ToString()) + "</DocMes>");
                    sb.Append("<SendDoc>" + Esc(dr["DispenseOperName"].ToString().Trim()) + "</SendDoc>");
                    sb.Append("<SendDate>" + Esc(dr["DispenseDate"].ToString().Trim()) + "</SendDate>");
                    sb.Append("</Drug>");
                }
                sb.Append("</Drugs>");
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append("<Drugs Num=\"0\" desc=\"" + Esc(ex.Message.ToString()) + "\">");
                sb.Append("</Drugs>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取病人病历
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="AdmissionID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public string GetPatEmr(string PatientID, string AdmissionID, string HospitalID)
        {
            string str = "";
            try
            {
                // Calls PatMrService.MrXml2Html with the patient keys and the fixed arguments "7",
                // "入院记录" and "+". Whatever it throws is swallowed and turned into an empty string
                // below.
                str = BLL.PatMrService.MrXml2Html(PatientID, AdmissionID, "7", "入院记录", "+", HospitalID);
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary>
        /// 组合病人检查检验
        /// </summary>
        /// <param name="dtExam"></param>
        /// <param name="dtLab"></param>
        /// <returns></returns>
        public string GetPatExamLib(DataTable dtExam,DataTable dtLab)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Num is the sum of both tables, so 3 exams and 2 labs give Num="5". GetPatExam
                // and GetPatLab rethrow instead of recovering, so a failure in either replaces the
                // whole Labors element and drops rows already built.
                sb.Append("<Labors Num=\"" + (dtExam.Rows.Count+dtLab.Rows.Count).ToString() + "\">");
                sb.Append(GetPatExam(dtExam));
                sb.Append(GetPatLab(dtLab));
                sb.Append("</Labors>");
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append("<Labors Num=\"0\" desc=\"" + Esc(ex.Message.ToString()) + "\">");
                sb.Append("</Labors>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 组合统收费数据
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetPatPayFee(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            DataRow dr = null;
            try
            {
                // Each Pay writes the same Fee value into both PayTotal and PayValue.
                sb.Append("<Pays Num=\"" + dt.Rows.Count.ToString() + "\">");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    sb.Append("<Pay>");
                    sb.Append("<PayType>" + Esc(dr["FeeClassName"].ToString().Trim()) + "</PayType>");
                    sb.Append("<PayTotal>" + Esc(dr["Fee"].ToString().Trim()) + "</PayTotal>");
                    sb.Append("<PayValue>" + Esc(dr["Fee"].ToString().Trim()) + "</PayValue>");
                    sb.Append("<PayDate>" + Esc(dr["SettleDate"].ToString()) + "</PayDate>");
                    sb.Append("</Pay>");
                }
                sb.Append("</Pays>");
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                // The failure element is opened and closed in one append, giving an empty Pays
                // with Num="0" and desc.
                sb.Append("<Pays Num=\"0\" desc=\""+Esc(ex.Message.ToString().Trim())+"\"></Pays>");
                
            }
            return sb.ToString();
        }

        /// <summary>
        /// 组合检查
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetPatExam(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();

            string tempEitemName = "";
            DataRow dr = null;
            try
            {
                // Produces bare Labor elements with no wrapper; GetPatExamLib supplies the
                // surrounding Labors. Exam entries carry code="1" and lab entries code="2".
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    tempEitemName = dr["ExamItemName"].ToString().Trim();
                    sb.Append("<Labor code=\"1\">");
                    // LaborName takes ExamClass as its code and the item name shortened by one
                    // character, the same trimming as in GetExamComponent.
                    sb.Append("<LaborName code=\"" + Esc(dr["ExamClass"].ToString().Trim()) + "\">" + (tempEitemName == "" ? "" : Esc(tempEitemName.Substring(0, tempEitemName.Length - 1))) + "</LaborName>");
                    // ExamSubClass is used as both the code attribute and the element text.
                    sb.Append("<LaborSample code=\"" + Esc(dr["ExamSubClass"].ToString().Trim()) + "\">" + Esc(dr["ExamSubClass"].ToString().Trim()) + "</LaborSample>");
                    sb.Append("<LaborClass code=\"" + Esc(dr["PerformDept"].ToString().Trim()) + "\">" + Esc(dr["PerformDeptName"].ToString().Trim()) + "</LaborClass>");
                    sb.Append("<LaborDoc code=\"" + Esc(dr["ExamDoctor"].ToString().Trim()) + "\">" + Esc(dr["ExamDoctorName"].ToString().Trim()) + "</LaborDoc>");
                    sb.Append("<LaborResult>" + Esc(dr["ExamReport"].ToString().Trim()) + "</LaborResult>");
                    sb.Append("<LaborDate>" + Esc(dr["ExamDate"].ToString().Trim()) + "</LaborDate>");
                    sb.Append("<LaborChkID>" + Esc(dr["ExamNo"].ToString().Trim()) + "</LaborChkID >");
                    sb.Append("<LaborStatus code=\"" + Esc(dr["ExamState"].ToString()) + "\">" + Esc(dr["ExamStateName"].ToString().Trim()) + "</LaborStatus>");
                    sb.Append("<LaborDOCURL><![CDATA[" + Cdata(dr["ExamURL"].ToString().Trim()) + "]]></LaborDOCURL>");
                    // Builds LaborUID from the fixed dotted prefix followed by PatientID,
                    // AdmissionID, a literal 0 and HospitalID joined by dots. Patient "P1",
                    // admission "2" and hospital "H" give prefix + "P1.2.0.H". Only PatientID is
                    // trimmed.
                    sb.Append("<LaborUID>1.3.6.1.4.1.19376.1.8." + Esc(dr["PatientID"].ToString().Trim() + "." + dr["AdmissionID"].ToString() + ".0." + dr["HospitalID"].ToString()) + "</LaborUID>");
                    sb.Append("</Labor>");
                }
               
            }
            catch (Exception ex)
            {
                // Rethrows with a prefixed message and returns no partial text; GetPatExamLib
                // catches it and writes the message into the Labors element.
                throw new Exception("组合检查xml失败，" + ex.Message.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// 组合检验
        /// </summary>
        /// <param name="dtLab"></param>
        /// <returns></returns>
        public string GetPatLab(DataTable dtLab)
        {
            StringBuilder sb = new StringBuilder();
            string tempEitemName = "";
            DataRow dr = null;
            try
            {
                for (int i = 0; i < dtLab.Rows.Count; i++)
                {
                    dr = dtLab.Rows[i];
                    tempEitemName = dr["LisName"].ToString().Trim();
                    sb.Append("<Labor code=\"2\">");
                    // Lab rows take the LaborName code from Modality, shorten LisName by one
                    // character, and use AimName as both the sample code and text.
                    sb.Append("<LaborName code=\"" + Esc(dr["Modality"].ToString().Trim()) + "\">" + (tempEitemName != "" ? Esc(tempEitemName.Substring(0, tempEitemName.Length - 1)) : "") + "</LaborName>");
                    sb.Append("<LaborSample code=\"" + Esc(dr["AimName"].ToString().Trim()) + "\">" + Esc(dr["AimName"].ToString().Trim()) + "</LaborSample>");
                    sb.Append("<LaborClass code=\"" + Esc(dr["PerformDept"].ToString().Trim()) + "\">" + Esc(dr["PerformDeptName"].ToString().Trim()) + "</LaborClass>");
                    sb.Append("<LaborDoc code=\"" + Esc(dr["ExamDoctor"].ToString().Trim()) + "\">" + Esc(dr["ExamDoctorName"].ToString().Trim()) + "</LaborDoc>");
                    sb.Append("<LaborResult>" + Esc(dr["LabReoprt"].ToString().Trim()) + "</LaborResult>");
                    sb.Append("<LaborDate>" + Esc(dr["ExamDate"].ToString().Trim()) + "</LaborDate>");
                    // LisNo fills LaborChkID, playing the role that ExamNo plays for exams.
                    sb.Append("<LaborChkID>" + Esc(dr["LisNo"].ToString().Trim()) + "</LaborChkID >");
                    sb.Append("<LaborStatus code=\"" + Esc(dr["LisState"].ToString()) + "\">" + Esc(dr["LisStateName"].ToString().Trim()) + "</LaborStatus>");
                    sb.Append("<LaborDOCURL><![CDATA[" + Cdata(dr["LisURL"].ToString().Trim()) + "]]></LaborDOCURL>");
                    sb.Append("<LaborUID>1.3.6.1.4.1.19376.1.8." + Esc(dr["PatientID"].ToString().Trim() + "." + dr["AdmissionID"].ToString() + ".0." + dr["HospitalID"].ToString()) + "</LaborUID>");
                    sb.Append("</Labor>");
                }
             
            }
            catch (Exception ex)
            {
                // Uses the same message prefix as GetPatExam, so the message alone does not show
                // whether the exam or the lab rows failed.
                throw new Exception("组合检查xml失败，" + ex.Message.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// 组合患者费用明细
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetPatFeeDetail(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            DataRow dr = null;
            try
            {
                // Always writes exactly one Recipe whose Output fields are empty. Every detail row
                // goes under its Items element, whose Num is the row count.
                sb.Append("<Recipes Num=\"1\">");
                sb.Append("<Recipe>");
                sb.Append("<Output>");
                sb.Append("<oBillID></oBillID>");
                sb.Append("<RecipeNo></RecipeNo>");
                sb.Append("<FeeDate></FeeDate>");
                sb.Append("<Cost></Cost>");
                sb.Append("<Fee></Fee>");
                sb.Append("</Output>");
                sb.Append("<Items Num=\"" + dt.Rows.Count.ToString() + "\">");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    sb.Append("<Item>");
                    sb.Append("<No>" + Esc(dr["ItemNo"].ToString()) + "</No>");
                    sb.Append("<PriceCode>" + Esc(dr["PriceCode"].ToString().Trim()) + "</PriceCode>");
                    sb.Append("<PriceName>" + Esc(dr["PriceName"].ToString().Trim()) + "</PriceName>");
                    sb.Append("<Cost>" + Esc(dr["Cost"].ToString()) + "</Cost>");
                    sb.Append("<Fee>" + Esc(dr["Fee"].ToString()) + "</Fee>");
                    sb.Append("<Amount>" + Esc(dr["Amount"].ToString()) + "</Amount>");
                    sb.Append("<Price>" + Esc(dr["Price"].ToString()) + "</Price>");
                    sb.Append("<PriceClass Code=\"" + Esc(dr["PriceClass"].ToString().Trim())+ "\">"+Esc(dr["ClassName"].ToString())+"</PriceClass>");
                    sb.Append("<OrderDept Code=\""+ Esc(dr["OrderDept"].ToString().Trim())+"\">"+Esc(dr["OrderDeptName"].ToString().Trim())+"</OrderDept>");
                    sb.Append("<PerformDept Code=\""+ Esc(dr["PerformDept"].ToString().Trim())+"\">"+Esc(dr["PerformDeptName"].ToString().Trim())+"</PerformDept>");
                    // An empty PharmacologyFlag becomes "0", which also covers DBNull because its
                    // ToString is empty; any other value is escaped untrimmed.
                    sb.Append("<PharmacologyFlag>" + (dr["PharmacologyFlag"].ToString() == "" ? "0" : Esc(dr["PharmacologyFlag"].ToString())) + "</PharmacologyFlag>");
                    sb.Append("</Item>");
                }
                sb.Append("</Items>");
                sb.Append("</Recipe>");
                sb.Append("</Recipes>");
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                // The failure output is an Items element, not Recipes, carrying Num="0" and the
                // trimmed message in desc.
                sb.Append("<Items Num=\"0\" desc=\""+Esc(ex.Message.ToString().Trim())+"\"></Items>");
            }
            return sb.ToString();
        }
        #endregion


    }
}
