/*
 * Turns outpatient visit data fetched through a shared DAO singleton into XML text for two
 * consumers: HTML-style table sections for a self-service kiosk, and an administrative record XML.
 * The query methods mostly pass their arguments straight to the DAO and return its DataTable. The
 * builder methods read named columns from those tables and concatenate elements with
 * StringBuilder. Both top-level builders, GetComponent and GetoPatItemDataXml, call their section
 * builders in a fixed order and join the results. In the administrative path each section catches
 * its own exceptions and emits an empty element carrying Num="0" and the error message, so one bad
 * table does not blank the whole record.
 */
using System;
using System.Text;
using System.Data;
using log4net;

namespace GatherBLL
{
    public class PatoMedicService
    {
        /// <summary>
        /// One DAO instance shared by every query method of this class; being static, it is also
        /// shared by every caller of the singleton.
        /// </summary>
        private static readonly PatoMedicDao _medicDao = PatoMedicDao.GetInstance();
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Created during type initialization, so GetInstance always returns this same object and
        /// never a new one.
        /// </summary>
        private static PatoMedicService _instance = new PatoMedicService();

        public static PatoMedicService GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Any DAO exception propagates to the caller here; GetoPatVisit wraps the same query and
        /// returns null instead.
        /// </summary>
        public DataTable GetPatVisitInfo(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetoPatVisitInfo(VisitNo, PatientID, HospitalID);
            return _dt;
        }

        public DataTable GetPatDiag(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetoPatDiag(VisitNo, HospitalID);
            return _dt;
        }

        /// <summary>
        /// Calls a different DAO query (GetocPatDrug) than GetPatDrugDt, which calls GetoPatDrug.
        /// </summary>
        public DataTable GetcoPatDrug(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetocPatDrug(VisitNo, PatientID, HospitalID);
            return _dt;
        }

        /// <summary>
        /// 获取病人医嘱，门诊诊断处用
        /// </summary>
        /// <param name="VisitNo"></param>
        /// <param name="PatientID"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public DataTable GetPatOrder(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetPatOrder(VisitNo, PatientID, HospitalID);
            return _dt;
        }


        public DataTable GetPatDrugDt(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetoPatDrug(VisitNo, PatientID, HospitalID);
            return _dt;
        }

        public DataTable GetPatExam(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetoPatExam(VisitNo, PatientID, HospitalID);
            return _dt;
        }

        public DataTable GetPatLab(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetoPatLab(VisitNo, PatientID, HospitalID);
            return _dt;
        }

        public DataTable GetPatPay(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetoPatPay(VisitNo, PatientID, HospitalID);
            return _dt;
        }

        public DataTable GetPatRecipe(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable _dt = _medicDao.GetRecipeDetail(VisitNo, PatientID, HospitalID);
            return _dt;
        }


        #region 自助机XML
        /// <summary>
        /// 获取XML Component部件
        /// </summary>
        /// <param name="dtAdmiss"></param>
        /// <param name="dtDiag"></param>
        /// <param name="dtOrder"></param>
        /// <param name="dtExam"></param>
        /// <param name="dtLab"></param>
        /// <returns></returns>
        public string GetComponent(DataTable dtAdmiss, DataTable dtDiag, DataTable dtOrder, DataTable dtExam, DataTable dtLab)
        {
            // Sections are appended in this order with no enclosing element: visit, diagnoses,
            // orders, then one combined exam/lab table. An exception from any section, such as an
            // empty visit table, escapes this method because none of them catch.
            StringBuilder _sb = new StringBuilder();
            _sb.Append(GetAdmissComponent(dtAdmiss));
            _sb.Append(GetDiagComponent(dtDiag));
            _sb.Append(GetOrderComponent(dtOrder));
            _sb.Append(GetExamComponent(dtExam, dtLab));
            return _sb.ToString();
        }

        /// <summary>
        /// 门诊信息Component
        /// </summary>
        /// <param name="dtAdmiss"></param>
        /// <returns></returns>
        public string GetAdmissComponent(DataTable dtAdmiss)
        {
            StringBuilder _sb = new StringBuilder();
            // Reads the first row without a count check, so an empty visit table throws
            // IndexOutOfRangeException to the caller; any further rows are ignored.
            DataRow _row = dtAdmiss.Rows[0];
            _sb.Append("<component><section>");
            _sb.Append("<title>门诊信息</title>");
            _sb.Append("<text><table>");
            _sb.Append("<tr><th>门诊号</th><th>门诊科室</th><th>门诊时间</th><th>费别</th><th>急诊标识</th><th>复诊</th><th>主治医师</th></tr>");
            // Flag columns are compared as trimmed strings: only "1" maps to the first label, and
            // anything else, including an empty value from DBNull, maps to the second.
            _sb.Append("<tr><td>" + _row["VisitNo"].ToString().Trim() + "</td>" +
                       "<td>" + _row["DeptName"].ToString().Trim() + "</td>" +
                       "<td>" + _row["AdmissionDate"].ToString().Trim() + "</td>" +
                       "<td>" + _row["FeeType"].ToString().Trim() + "</td>" +
                       "<td>" + (_row["EmergencyFlag"].ToString().Trim() == "1" ? "急诊" : "非急诊") + "</td>" +
                       "<td>" + (_row["FirstVisitFlag"].ToString().Trim() == "1" ? "初诊" : "复诊") + "</td>" +
                       "<td>" + _row["DoctorName"].ToString().Trim() + "</td></tr>");
            _sb.Append("</table></text>");
            _sb.Append("</section></component>");
            return _sb.ToString();
        }

        public string GetDiagComponent(DataTable dtDiag)
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append("<component><section>");
            _sb.Append("<title>诊断信息</title>");
            _sb.Append("<text><table>");
            _sb.Append("<tr><th>诊断</th><th>ICD10</th><th>诊断医生</th><th>诊断时间</th><th>手术治疗</th></tr>");
            DataRow _row = null;
            // With zero rows the section still renders, with only the header row.
            for (int i = 0; i < dtDiag.Rows.Count; i++)
            {
                _row = dtDiag.Rows[i];
                // A surgery flag of exactly "1" renders as surgical treatment; no trimming is
                // applied before the comparison.
                _sb.Append("<tr><td>" + _row["DiagDesc"].ToString().Trim() + "</td>" +
                           "<td>" + _row["DiagCode"].ToString() + "</td>" +
                           "<td>" + _row["DoctorName"].ToString() + "</td>" +
                           "<td>" + _row["DiagDate"].ToString() + "</td>" +
                           "<td>" + (_row["OperTreatFlag"].ToString() == "1" ? "手术治疗" : "非手术") + "</td></tr>");
            }
            _sb.Append("</table></text>");
            _sb.Append("</section></component>");
            return _sb.ToString();
        }

        public string GetOrderComponent(DataTable dtOrder)
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append("<component><section>");
            _sb.Append("<title>医嘱信息</title>");
            _sb.Append("<text><table>");
            _sb.Append("<tr><th>医嘱类别</th><th>医嘱名称</th><th>用量</th><th>用药方法</th><th>执行频率</th><th>执行时刻</th><th>开单医生</th></tr>");
            DataRow _row = null;
            for (int i = 0; i < dtOrder.Rows.Count; i++)
            {
                _row = dtOrder.Rows[i];
                // Column names such as "Frequecy" are looked up exactly as written and must match
                // the DAO's column names, or the indexer throws ArgumentException.
                _sb.Append("<tr><td>" + _row["ClassName"].ToString() + "</td>" +
                           "<td>" + _row["OrderText"].ToString() + "</td>" +
                           "<td>" + _row["Dosage"].ToString().Trim() + _row["DosageUnit"].ToString().Trim() + "</td>" +
                           "<td>" + _row["Administration"].ToString() + "</td>" +
                           "<td>" + _row["Frequecy"].ToString() + "</td>" +
                           "<td>" + _row["FreqDesc"].ToString() + "</td>" +
                           "<td>" + _row["DoctorName"].ToString() + "</td></tr>");
            }
            _sb.Append("</table></text>");
            _sb.Append("</section></component>");
            return _sb.ToString();
        }

        public string GetExamComponent(DataTable dtExam, DataTable dtLab)
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append("<component><section>");
            _sb.Append("<title>检查检验</title>");
            _sb.Append("<text><table>");
            _sb.Append("<tr><th>名称</th><th>结论</th><th>检查医生</th><th>时间</th><th>状态</th></tr>");
            DataRow _row = null;
            // Shared by both loops below to hold the trimmed item name before its last character
            // is cut.
            string strClass = "";
            int i;
            for (i = 0; i < dtExam.Rows.Count; i++)
            {
                _row = dtExam.Rows[i];
                strClass = _row["ExamItemName"].ToString().Trim();
                // An empty name stays empty, which avoids Substring(0, -1) throwing; otherwise the
                // last character is dropped, so "ABCD" shows as "ABC" and a one-character name
                // shows as empty.
                _sb.Append("<tr><td>" + (strClass == "" ? "" : strClass.Substring(0, strClass.Length - 1)) + "</td>" +
                           "<td>" + _row["ExamReport"].ToString().Trim() + "</td>" +
                           "<td>" + _row["ExamDoctorName"].ToString().Trim() + "</td>" +
                           "<td>" + _row["ExamDate"].ToString().Trim() + "</td>" +
                           "<td>" + _row["ExamStateName"].ToString() + "</td></tr>");
            }
            // Lab rows go into the same table after the exam rows and reuse the same five columns;
            // the lab report column is read under the name "LabReoprt".
            for (i = 0; i < dtLab.Rows.Count; i++)
            {
                _row = dtLab.Rows[i];
                strClass = _row["LisName"].ToString().Trim();
                _sb.Append("<tr><td>" + (strClass == "" ? "" : strClass.Substring(0, strClass.Length - 1)) + "</td>" +
                           "<td>" + _row["LabReoprt"].ToString().Trim() + "</td>" +
                           "<td>" + _row["ExamDoctorName"].ToString().Trim() + "</td>" +
                           "<td>" + _row["ExamDate"].ToString().Trim() + "</td>" +
                           "<td>" + _row["LisStateName"].ToString() + "</td></tr>");
            }
            _sb.Append("</table></text>");
            _sb.Append("</section></component>");
            return _sb.ToString();
        }

        #region 行政XML
        /// <summary>
        /// 获取门诊病历XML
        /// </summary>
        /// <param name="dtVisit"></param>
        /// <param name="dtDiag"></param>
        /// <param name="dtDrug"></param>
        /// <param name="dtExam"></param>
        /// <param name="dtLab"></param>
        /// <param name="dtPay"></param>
        /// <param name="dtRecipeDetail"></param>
        /// <returns></returns>
        public string GetoPatItemDataXml(DataTable dtVisit, DataTable dtDiag, DataTable dtDrug, DataTable dtExam, DataTable dtLab, DataTable dtPay, DataTable dtRecipeDetail)
        {
            StringBuilder _sb = new StringBuilder();
            try
            {
                // Num is fixed at "2" here and does not depend on the input tables.
                _sb.Append("<Record Num=\"2\" des=\"病历信息包含 费用，诊断，处方，检验\">");
                // Each of the five section builders catches its own exceptions and returns an
                // empty element with Num="0", so a single failing table leaves the other sections
                // intact.
                _sb.Append(GetoPatVisitInfo(dtVisit));
                _sb.Append(GetoPatDiag(dtDiag));
                _sb.Append(GetoPatDrug(dtDrug));
                _sb.Append(GetoPatExamLab(dtExam, dtLab));
                _sb.Append(GetoPatPayFee(dtPay));
                _sb.Append("</Record>");
            }
            catch (Exception ex)
            {
                // The partial output is discarded and replaced by an empty Record with Num="0" and
                // the exception message in the des attribute.
                _sb = new StringBuilder();
                _sb.Append("<Record Num=\"0\" des=\"" + ex.Message.ToString() + "\">");
                _sb.Append("</Record>");
            }
            return _sb.ToString();
        }

        /// <summary>
        /// 获取门诊病历基本信息XML
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetoPatVisitInfo(DataTable dt)
        {
            StringBuilder _sb = new StringBuilder();
            DataRow _row = null;
            try
            {
                // An empty table yields a null row, and the method then emits an empty <BaseInfo
                // Num="2"></BaseInfo> instead of throwing.
                _row = dt.Rows.Count > 0 ? dt.Rows[0] : null;
                _sb.Append("<BaseInfo Num=\"2\">");
                if (_row != null)
                {
                    _sb.Append("<PType>1</PType>");
                    _sb.Append("<HealthNum><![CDATA[" + _row["CardNo"].ToString().Trim() + "]]></HealthNum>");
                    _sb.Append("<HospitalNum></HospitalNum>");
                    _sb.Append("<PatienTID>" + _row["PatientID"].ToString().Trim() + "</PatienTID>");
                    _sb.Append("<UnitName>" + _row["HospitalName"].ToString().Trim() + "</UnitName>");
                    _sb.Append("<UnitCode>" + _row["HospitalID"].ToString().Trim() + "</UnitCode>");
                    _sb.Append("<FirstDoc>" + _row["DoctorName"].ToString().Trim() + "</FirstDoc>");
                    _sb.Append("<FirstClass>" + _row["DeptName"].ToString() + "</FirstClass>");
                    _sb.Append("<FirstDate>" + _row["AdmissionDate"].ToString().Trim() + "</FirstDate>");
                    // The medical record text comes from GetPatEmr using the row's own PatientID,
                    // VisitNo and HospitalID and is wrapped in CDATA; if that lookup fails, the
                    // element holds an empty CDATA section.
                    _sb.Append("<MainMes><![CDATA[" + GetPatEmr(_row["PatientID"].ToString().Trim(), _row["VisitNo"].ToString().Trim(), _row["HospitalID"].ToString().Trim()) + "]]></MainMes>");
                    _sb.Append("<SickHistory></SickHistory>");
                    _sb.Append("<SickSampleInfor></SickSampleInfor>");
                    _sb.Append("<Pay>" + _row["Fee"].ToString() + "</Pay>");
                    _sb.Append("<Cost>" + _row["Cost"].ToString() + "</Cost>");
                    _sb.Append("<FeeType>" + _row["FeeType"].ToString() + "</FeeType>");
                    _sb.Append("<FirstLevel1Dept>" + _row["ClinicDeptName"].ToString() + "</FirstLevel1Dept>");
                    _sb.Append("<Admission>");
                    _sb.Append("<AdmissionType></AdmissionType>");
                    _sb.Append("<AdmissionAim></AdmissionAim>");
                    _sb.Append("<AdmissionCondition></AdmissionCondition>");
                    _sb.Append("<DischargeDate></DischargeDate>");
                    _sb.Append("</Admission>");
                    _sb.Append("<Regist>");
                    _sb.Append("<VisitNo>" + _row["VisitNo"].ToString().Trim() + "</VisitNo>");
                    _sb.Append("<RegistID>" + _row["RegistID"].ToString().Trim() + "</RegistID>");
                    _sb.Append("<RegistDate>" + _row["RegistDate"].ToString().Trim() + "</RegistDate>");
                    _sb.Append("<BeginVisitDate>" + _row["BeginVisitDate"].ToString().Trim() + "</BeginVisitDate>");
                    _sb.Append("<EndVisitDate>" + _row["EndVisitDate"].ToString().Trim() + "</EndVisitDate>");
                    // Both flags are normalized to "1" or "0": a trimmed value of "1" gives "1",
                    // and any other value, including empty, gives "0".
                    _sb.Append("<FirstVisitFlag>" + (_row["FirstVisitFlag"].ToString().Trim() == "1" ? "1" : "0") + "</FirstVisitFlag>");
                    _sb.Append("<EmergencyFlag>" + (_row["EmergencyFlag"].ToString().Trim() == "1" ? "1" : "0") + "</EmergencyFlag>");
                    _sb.Append("</Regist>");
                }
                _sb.Append("</BaseInfo>");
            }
            catch (Exception ex)
            {
                // On any error, such as a missing column, the partly built element is dropped and
                // an empty BaseInfo is returned with Num="0" and the message in desc.
                _sb = new StringBuilder();
                _sb.Append("<BaseInfo Num=\"0\" desc=\"" + ex.Message.ToString() + "\">");
                _sb.Append("</BaseInfo>");
            }
            return _sb.ToString();
        }

        /// <summary>
        /// Same DAO query as GetPatVisitInfo, but any exception is swallowed and null is returned,
        /// so callers must check for null.
        /// </summary>
        public DataTable GetoPatVisit(string VisitNo, string PatientID, string HospitalID)
        {
            DataTable dt = null;
            try
            {
                dt = _medicDao.GetoPatVisitInfo(VisitNo, PatientID, HospitalID);
            }
            catch (Exception)
            {
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// 获取XML门诊诊断XML
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetoPatDiag(DataTable dt)
        {
            StringBuilder _sb = new StringBuilder();
            DataRow _row = null;
            try
            {
                // Num is the row count, so zero diagnoses give <Medicals Num="0"></Medicals> with
                // no children.
                _sb.Append("<Medicals Num=\"" + dt.Rows.Count.ToString() + "\">");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    _row = dt.Rows[i];
                    // The Level attribute takes DiagNo and the code attribute takes DiagTypeCode,
                    // both trimmed.
                    _sb.Append("<Medical Level=\"" + _row["DiagNo"].ToString().Trim() + "\" code=\"" + _row["DiagTypeCode"].ToString().Trim() + "\">");
                    _sb.Append("<VisitType>" + _row["DiagTypeName"].ToString() + "</VisitType>");
                    _sb.Append("<VisitDept code=\"" + _row["Dept"].ToString() + "\">" + _row["DeptName"].ToString().Trim() + "</VisitDept>");
                    _sb.Append("<VisitDoc code=\"" + _row["Doctor"].ToString().Trim() + "\">" + _row["DoctorName"].ToString().Trim() + "</VisitDoc>");
                    _sb.Append("<VisitDate>" + _row["DiagDate"].ToString().Trim() + "</VisitDate>");
                    _sb.Append("<Attention>" + _row["DiagDesc"].ToString().Trim() + "</Attention>");
                    _sb.Append("<AttentionIcd>" + _row["DiagCode"].ToString().Trim() + "</AttentionIcd>");
                    _sb.Append("<VisitResult>" + _row["TreatResult"].ToString().Trim() + "</VisitResult>");
                    _sb.Append("<IsSurgery>" + _row["OperTreatFlag"].ToString() + "</IsSurgery>");
                    _sb.Append("<Level1Attention>" + _row["DiagnosisNameLeval"].ToString() + "</Level1Attention>");
                    _sb.Append("<Level1AttentionIcd>" + _row["DiagnosisCodeLeval"].ToString().Trim() + "</Level1AttentionIcd>");
                    _sb.Append("</Medical>");
                }
                _sb.Append("</Medicals>");
            }
            catch (Exception ex)
            {
                // Replaces any partial output, so callers see either every diagnosis or none, plus
                // the error text in desc.
                _sb = new StringBuilder();
                _sb.Append("<Medicals Num=\"0\" desc=\"" + ex.Message.ToString() + "\">");
                _sb.Append("</Medicals>");
            }
            return _sb.ToString();
        }

        /// <summary>
        /// 获取门诊病历
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="VisitNo"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        public string GetPatEmr(string PatientID, string VisitNo, string HospitalID)
        {
            string _input = "";

            try
            {
                // Any exception from the record conversion is swallowed and an empty string is
                // returned, so a missing record never stops the visit XML from being built.
                _input = BLL.PatMrService.MrXml2Html(PatientID, "0", "2", "门诊病人病历", VisitNo, HospitalID);
            }
            catch
            {
                _input = "";
            }
            return _input;
        }

        /// <summary>
        /// 获取处方XML
        /// </summary>
        /// <param name="dtRecipe"></param>
        /// <returns></returns>
        public string GetoPatDrug(DataTable dtRecipe)
        {
            StringBuilder _sb = new StringBuilder();
            DataRow _row = null;
            try
            {
                // Num is the number of rows in the passed table.
                _sb.Append("<Drugs Num=\"" + dtRecipe.Rows.Count.ToString() + "\">");
                for (int i = 0; i < dtRecipe.Rows.Count; i++)
                {
                    _row = dtRecipe.Rows[i];
                    _sb.Append("<Drug>");
                    _sb.Append("<DrugName code=\"" + _row["DrugCode"].ToString().Trim() + "\">" + _row["DrugName"].ToString().Trim() + "</DrugName>");
                    _sb.Append("<DrugStyle code=\"" + _row["DrugClass"].ToString().Trim() + "\">" + _row["DrugClassName"].ToString().Trim() + "</DrugStyle>");
                    _sb.Append("<SendAmount>" + _row["Amount"].ToString().Trim() + "</SendAmount>");
                    // The usage line joins administration, frequency, a fixed word, dosage and
                    // unit: "oral", "bid", "2", "mg" give "oral bid 一次2mg".
                    _sb.Append("<DocMes>" + _row["Administration"].ToString().Trim() + " " + _row["Frequecy"].ToString().Trim() + " 一次" + _row["Dosage"].ToString().Trim() + _row["DosageUnit"].ToString() + "</DocMes>");
                    _sb.Append("<SendDoc>" + _row["DispenseOperName"].ToString().Trim() + "</SendDoc>");
                    _sb.Append("<SendDate>" + _row["DispenseDate"].ToString().Trim() + "</SendDate>");
                    _sb.Append("</Drug>");
                }
                _sb.Append("</Drugs>");
                // Disposes the caller's table, but only when the whole loop succeeds; on an
                // exception the catch runs and this call is skipped.
                dtRecipe.Dispose();
            }
            catch (Exception ex)
            {
                _sb = new StringBuilder();
                _sb.Append("<Drugs Num=\"0\" desc=\"" + ex.Message + "\">");
                _sb.Append("</Drugs>");
            }
            return _sb.ToString();
        }
        /// <summary>
        /// Wraps exam and lab entries in one Labors element. GetoPatExam and GetoPatLab throw
        /// instead of catching, so their errors end here.
        /// </summary>
        public string GetoPatExamLab(DataTable dtExam, DataTable dtLab)
        {
            StringBuilder _sb = new StringBuilder();

            try
            {
                // Num is the sum of both row counts: 2 exams and 3 labs give Num="5". A null table
                // throws here and lands in the catch below.
                _sb.Append("<Labors Num=\"" + (dtExam.Rows.Count + dtLab.Rows.Count).ToString() + "\">");
                _sb.Append(GetoPatExam(dtExam));
                _sb.Append(GetoPatLab(dtLab));
                _sb.Append("</Labors>");
            }
            catch (Exception ex)
            {
                // A failure in either the exam or the lab part discards both, producing an empty
                // Labors element with Num="0".
                _sb = new StringBuilder();
                _sb.Append("<Labors Num=\"0\" desc=\"" + ex.Message.ToString() + "\">");
                _sb.Append("</Labors>");
            }
            return _sb.ToString();
        }
        /// <summary>
        /// 获取门诊检查XML
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetoPatExam(DataTable dt)
        {
            // Returns bare Labor elements with no wrapper or count; GetoPatExamLab supplies both.
            StringBuilder _sb = new StringBuilder();
            string strClass = "";
            DataRow _row = null;
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    _row = dt.Rows[i];
                    strClass = _row["ExamItemName"].ToString().Trim();
                    // code="1" marks an exam entry; GetoPatLab uses code="2", which tells the two
                    // kinds apart inside the shared Labors element.
                    _sb.Append("<Labor code=\"1\">");
                    // Same trimming rule as the kiosk table: an empty name stays empty, and
                    // otherwise the last character is removed.
                    _sb.Append("<LaborName code=\"" + _row["ExamClass"].ToString().Trim() + "\">" + (strClass == "" ? "" : strClass.Substring(0, strClass.Length - 1)) + "</LaborName>");
                    // ExamSubClass fills both the code attribute and the element text.
                    _sb.Append("<LaborSample code=\"" + _row["ExamSubClass"].ToString().Trim() + "\">" + _row["ExamSubClass"].ToString().Trim() + "</LaborSample>");
                    _sb.Append("<LaborClass code=\"" + _row["PerformDept"].ToString().Trim() + "\">" + _row["PerformDeptName"].ToString().Trim() + "</LaborClass>");
                    _sb.Append("<LaborDoc code=\"" + _row["ExamDoctor"].ToString().Trim() + "\">" + _row["ExamDoctorName"].ToString().Trim() + "</LaborDoc>");
                    _sb.Append("<LaborResult>" + _row["ExamReport"].ToString().Trim() + "</LaborResult>");
                    _sb.Append("<LaborDate>" + _row["ExamDate"].ToString().Trim() + "</LaborDate>");
                    _sb.Append("<LaborChkID>" + _row["ExamNo"].ToString().Trim() + "</LaborChkID >");
                    _sb.Append("<LaborStatus code=\"" + _row["ExamState"].ToString() + "\">" + _row["ExamStateName"].ToString().Trim() + "</LaborStatus>");
                    _sb.Append("<LaborDOCURL><![CDATA[" + _row["ExamURL"].ToString().Trim() + "]]></LaborDOCURL>");
                    // The UID is a fixed prefix followed by PatientID, ".0.", VisitNo, "." and
                    // HospitalID: "P1", "V2", "H3" give the prefix plus "P1.0.V2.H3". Only
                    // PatientID is trimmed.
                    _sb.Append("<LaborUID>1.3.6.1.4.1.19376.1.8." + _row["PatientID"].ToString().Trim() + ".0." + _row["VisitNo"].ToString() + "." + _row["HospitalID"].ToString() + "</LaborUID>");
                    _sb.Append("</Labor>");
                }
            }
            catch (System.Exception ex)
            {
                // Re-throws with a prefixed message so that GetoPatExamLab's catch records which
                // part failed.
                throw new Exception("组合检查XML错误，" + ex.Message.ToString());
            }
            return _sb.ToString();
        }

        /// <summary>
        /// 获取门诊检验XML
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetoPatLab(DataTable dt)
        {
            StringBuilder _sb = new StringBuilder();
            DataRow _row = null;
            string strClass = "";
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    _row = dt.Rows[i];
                    strClass = _row["LisName"].ToString().Trim();
                    _sb.Append("<Labor code=\"2\">");
                    // Lab entries take the name from LisName and the code from Modality, with the
                    // same last-character removal as exams.
                    _sb.Append("<LaborName code=\"" + _row["Modality"].ToString().Trim() + "\">" + (strClass == "" ? "" : strClass.Substring(0, strClass.Length - 1)) + "</LaborName>");
                    // AimName fills both the code attribute and the element text.
                    _sb.Append("<LaborSample code=\"" + _row["AimName"].ToString().Trim() + "\">" + _row["AimName"].ToString().Trim() + "</LaborSample>");
                    _sb.Append("<LaborClass code=\"" + _row["PerformDept"].ToString().Trim() + "\">" + _row["PerformDeptName"].ToString().Trim() + "</LaborClass>");
                    _sb.Append("<LaborDoc code=\"" + _row["ExamDoctor"].ToString().Trim() + "\">" + _row["ExamDoctorName"].ToString().Trim() + "</LaborDoc>");
                    // The report column is looked up under the exact name "LabReoprt".
                    _sb.Append("<LaborResult>" + _row["LabReoprt"].ToString().Trim() + "</LaborResult>");
                    _sb.Append("<LaborDate>" + _row["ExamDate"].ToString().Trim() + "</LaborDate>");
                    _sb.Append("<LaborChkID>" + _row["LisNo"].ToString().Trim() + "</LaborChkID >");
                    _sb.Append("<LaborStatus code=\"" + _row["LisState"].ToString() + "\">" + _row["LisStateName"].ToString().Trim() + "</LaborStatus>");
                    _sb.Append("<LaborDOCURL><![CDATA[" + _row["LisURL"].ToString().Trim() + "]]></LaborDOCURL>");
                    // Built the same way as the exam UID, from this row's PatientID, VisitNo and
                    // HospitalID.
                    _sb.Append("<LaborUID>1.3.6.1.4.1.19376.1.8." + _row["PatientID"].ToString().Trim() + ".0." + _row["VisitNo"].ToString() + "." + _row["HospitalID"].ToString() + "</LaborUID>");
                    _sb.Append("</Labor>");
                }
            }
            catch (System.Exception ex)
            {
                // The prefixed message reaches GetoPatExamLab, which turns it into an empty Labors
                // element.
                throw new Exception("组合检验XML错误，" + ex.Message.ToString());
            }
            return _sb.ToString();
        }

        /// <summary>
        /// 获取门诊费用XML
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetoPatPayFee(DataTable dt)
        {
            StringBuilder _sb = new StringBuilder();
            DataRow _row = null;
            try
            {
                // Num equals the row count; zero rows give an empty Pays element.
                _sb.Append("<Pays Num=\"" + dt.Rows.Count.ToString() + "\">");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    _row = dt.Rows[i];
                    _sb.Append("<Pay>");
                    _sb.Append("<PayType>" + _row["FeeClassName"].ToString().Trim() + "</PayType>");
                    _sb.Append("<PayTotal>" + _row["Cost"].ToString().Trim() + "</PayTotal>");
                    _sb.Append("<PayValue>" + _row["Fee"].ToString().Trim() + "</PayValue>");
                    // SettleDate is concatenated as an object, so its ToString is used implicitly:
                    // DBNull gives an empty string, and a DateTime uses the current culture's
                    // format.
                    _sb.Append("<PayDate>" + _row["SettleDate"] + "</PayDate>");
                    _sb.Append("</Pay>");
                }
                _sb.Append("</Pays>");
            }
            catch (Exception ex)
            {
                _sb = new StringBuilder();
                // On error the whole Pays element is replaced by an empty one with Num="0" and the
                // trimmed message in desc.
                _sb.Append("<Pays Num=\"0\" desc=\"" + ex.Message.ToString().Trim() + "\"></Pays>");
            }
            return _sb.ToString();
        }
        /// <summary>
        /// 获取门诊处方帐单XML
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetRecipeDetail(DataTable dt)
        {
            StringBuilder _sb = new StringBuilder();
            try
            {
                //处方单表            
                DataView dv = new DataView(dt);
                //获取收费处方单，循环取出处方单下详细处方
                DataTable dtFeeDetail = dv.ToTable(true, new string[] { "RecipeNo" });
                //处方单详细表
                DataTable dtRecipFeeDetail = null;
                DataRow _RecipeRow = null;
                                
                string oBillID = "";                    //发票号
                string FeeDate = "";                    //发药日期
                string ItemXml = "";
                // Running totals for the current recipe only; they are reset after each recipe is
                // written.
                double Totalcost = 0, Totalfee = 0;     //处方中所有记录费用
                // Num counts distinct recipe numbers, not item rows.
                _sb.Append("<Recipes Num=\"" + dtFeeDetail.Rows.Count.ToString() + "\">");
                for (int i = 0; i < dtFeeDetail.Rows.Count; i++)
                {
                    //根据处方号获取处方中所有医嘱
                    dv = new DataView(dt);
                    // Selects every item row of the current recipe, using the trimmed recipe
                    // number as the filter value. If no rows match, nothing is written for that
                    // recipe.
                    dv.RowFilter = "RecipeNo='" + dtFeeDetail.Rows[i]["RecipeNo"].ToString().Trim() + "'";
                    if (dv.Count > 0)
                    {
                        dtRecipFeeDetail = dv.ToTable();
                        //遍历处方中所有医嘱详细信息
                        for (int j = 0; j < dtRecipFeeDetail.Rows.Count; j++)
                        {
                            //获取处方单中医嘱详细信息
                            _RecipeRow = dtRecipFeeDetail.Rows[j];
                            // Overwritten on every item, so the Output header carries the bill ID
                            // and fee date of the last row in the recipe.
                            oBillID = _RecipeRow["oBillID"].ToString();
                            FeeDate = _RecipeRow["FeeDate"].ToString();
                            //统计处方中详细项目计算价格
                            Totalcost += System.Convert.ToDouble(_RecipeRow["Cost"].ToString());
                            Totalfee += System.Convert.ToDouble(_RecipeRow["Fee"].ToString());
                            // Item XML is accumulated per recipe. No is RecipeNo joined directly
                            // with the row's No, so "R1" and "3" give "R1003" only if No is "003",
                            // otherwise "R13". An empty PharmacologyFlag becomes "0".
                            ItemXml = ItemXml + "<Item>" +
                                       "<No>" + _RecipeRow["RecipeNo"].ToString() + _RecipeRow["No"].ToString() + "</No>" +
                                       "<PriceCode>" + _RecipeRow["PriceCode"].ToString().Trim() + "</PriceCode>" +
                                       "<PriceName>" + _RecipeRow["PriceName"].ToString().Trim() + "</PriceName>" +
                                       "<Cost>" + _RecipeRow["Cost"].ToString() + "</Cost>" +
                                       "<Fee>" + _RecipeRow["Fee"].ToString() + "</Fee>" +
                                       "<Amount>" + _RecipeRow["Amount"].ToString() + "</Amount>" +
                                       "<Price>" + _RecipeRow["Price"].ToString() + "</Price>" +
                                       "<PriceClass Code=\"" + _RecipeRow["PriceClass"].ToString().Trim() + "\">" + _RecipeRow["ClassName"].ToString() + "</PriceClass>" +
                                       "<OrderDept Code=\"" + _RecipeRow["OrderDept"].ToString().Trim() + "\">" + _RecipeRow["OrderDeptName"].ToString().Trim() + "</OrderDept>" +
                                       "<PerformDept Code=\"" + _RecipeRow["PerformDept"].ToString().Trim() + "\">" + _RecipeRow["PerformDeptName"].ToString().Trim() + "</PerformDept>" +
                                       "<PharmacologyFlag>" + (_RecipeRow["PharmacologyFlag"].ToString() == "" ? "0" : _RecipeRow["PharmacologyFlag"].ToString()) + "</PharmacologyFlag>" +
                                       "</Item>";
                        }
                        _sb.Append("<Recipe>");
                        // Cost and Fee are the summed doubles: items costing 10 and 5 with fees 8
                        // and 5 give <Cost>15</Cost><Fee>13</Fee>. They are formatted with
                        // double's default ToString.
                        _sb.Append("<Output><oBillID>" + oBillID + "</oBillID><RecipeNo>" + dtFeeDetail.Rows[i]["RecipeNo"].ToString().Trim() + "</RecipeNo><FeeDate>" + FeeDate + "</FeeDate><Cost>" + Totalcost + "</Cost><Fee>" + Totalfee + "</Fee></Output>");
                        _sb.Append("<Items Num=\"" + dtRecipFeeDetail.Rows.Count.ToString() + "\">");
                        _sb.Append(ItemXml);
                        _sb.Append("</Items>");
                        _sb.Append("</Recipe>");
                        // Without this reset, totals and item XML would carry over into the next
                        // recipe.
                        Totalcost = 0;
                        Totalfee = 0;
                        ItemXml = "";
                    }
                }
                _sb.Append("</Recipes>");
            }
            catch (Exception ex)
            {
                _sb = new StringBuilder();
                // On any error the output is a single empty Items element with Num="0" and the
                // trimmed message in desc, in place of the Recipes element.
                _sb.Append("<Items Num=\"0\" desc=\"" + ex.Message.ToString().Trim() + "\"></Items>");
            }
            return _sb.ToString();
        }
        #endregion
        #endregion
    }
}
