/*
 * Builds and runs read-only SQL Server queries that gather one inpatient stay's records: the
 * admission, diagnoses, dispensed drugs, exams, lab tests, unbilled and settled fees, cost lines
 * and orders. Every public method takes the same patient, admission and hospital IDs. Each method
 * escapes them with SqlText, embeds them as string literals in a SELECT, and passes the text to
 * DAL.CBase. The result comes back as a DataTable, except for the fee summary, which is an open
 * IDataReader. On failure, a method logs the error and throws a new Exception that carries only
 * the message, so callers have one catch shape for every query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DAL;
namespace GatherBLL
{
    public class PatiMedicDao
    {
        /// <summary>
        /// Created once when the type initialises and returned by GetInstance. The class keeps no
        /// per-call state, so callers can share this object; any concurrency limits come from
        /// DAL.CBase.
        /// </summary>
        private static PatiMedicDao _instance = new PatiMedicDao();
        /// <summary>
        /// The logger is named after the declaring type, found through reflection, so log4net
        /// configuration can target this class by its full name.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public static PatiMedicDao GetInstance() { return _instance; }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal without ending
        /// it, for example O'Neil becomes O''Neil. A null value stays null, and string
        /// concatenation then adds nothing between the quotes.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取病人基本信息
        /// </summary>
        public DataTable GetPatAdmissionInfo(string PatientID, string AdmissionID,  string HospitalID)
        {
            // AgeFomat is the age at admission. It is given in full years if above 0, else in
            // full months if above 0, else in days, so a birth on the last day of a year and an
            // admission the next day gives "1D". A birthday after AdmissionDate gives a negative
            // year count, and the CASE then returns null. Each scalar subquery here must return at
            // most one row, or SQL Server raises an error for the whole query.
            string strSQL = @"select PatientID,AdmissionID,InpNo,'AgeFomat'=(select " + CommonGather.AgeSql("birthday", "AdmissionDate", "Y", "M", "D") + @" from pat_master_info mi where mi.PatientID=a.PatientID and mi.HospitalID=a.HospitalID),
                            Cost,Fee,DischargeMethod,
                            'AdmissionDate'=convert(varchar(25),AdmissionDate,120),AdmissionDept,'AdmissionDeptName'=(select DeptName from G_B_Dept d where d.deptID=AdmissionDept and d.HospitalID='" + SqlText(HospitalID) + @"'),
                            'DischargeDate'=convert(varchar(25),DischargeDate,120),DischargeDept,'DischargeDeptName'=(select DeptName from G_B_Dept d where d.deptID=DischargeDept and d.HospitalID='" + SqlText(HospitalID) + @"'),
                            AttendDoctor,'AttendDoctorName'=(select Name from G_B_Worker w where w.WorkerID=AttendDoctor and w.HospitalID=a.HospitalID),a.HospitalID,g.HospitalName,
                            'CardNo'=(select CardNo from Card_Master_Info c where c.PatientID=a.PatientID and a.HospitalID=c.HospitalID and c.CardFlag=0),
                            'GeneticDisease'=(select GeneticDisease from Pat_Extension_Info e where e.patientID=a.PatientID and e.HospitalID=a.HospitalID),
                            'FeeType'=a.FeeType,a.AdmissionType,a.AdmissionAim,AdmissionCondition,'ClinicDeptName'=(select ClinicDeptName from G_S_ClinicDept gc inner join G_B_Dept gd on gd.ClinicDeptID=gc.ClinicDeptID where gd.DeptID=a.AdmissionDept and gd.HospitalID=a.HospitalID)
                           from Pat_Admission_Info a 
                           inner join G_B_Hospital g on a.HospitalID=g.HospitalID
                           where a.PatientID='" + SqlText(PatientID) + @"' and a.AdmissionID='" + SqlText(AdmissionID) + @"' and a.HospitalID='" + SqlText(HospitalID) + @"'";
            // Stays null only if the query throws, and in that case the catch rethrows, so a
            // caller never receives null from this method.
            DataTable dt = null;
            try
            {
                dt = DAL.CBase.myDataTable(strSQL);

            }
            catch (Exception e)
            {
                // The log keeps the message, the inner exception and the local time. The rethrown
                // exception below carries only the trimmed message, so the original stack trace is
                // kept only in this log.
                log.Error("错误日志:\n获取病人基本信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人基本信息出错:" + e.Message.ToString().Trim());

            }
            return dt;
        }

        /// <summary>
        /// 获取病人诊断信息
        /// </summary>
        public DataTable GetPatiDiag(string PatientID, string AdmissionID, string HospitalID)
        {
            // TreatDay falls back to whole days from admission to discharge, or to today while the
            // stay is open; admitted five day-boundaries ago and not yet discharged gives 5. A
            // null TreatResult or OperTreatFlag gets a fixed default. The inner join on
            // G_S_DiagType drops diagnoses whose type code has no match. The left join pairs each
            // code with the three-character category that shares its first three characters, so a
            // code such as ABC12 gains ABC. A category code that appears more than once repeats
            // the diagnosis row.
            string strSQL = "select dd.DiagTypeCode,dd.DiagTypeName,'DiagDesc'=d.DiagnosisDesc,'DiagCode'=d.DiagnosisCode,'DiagDate'=convert(varchar(25),d.DiagnosisDate,120),\r\n" +
"'TreatDay'=isnull(d.TreatDay,datediff(dd,a.AdmissionDate,isnull(a.DischargeDate,getdate()))),'TreatResult'=isnull(d.TreatResult,'好转'),'OperTreatFlag'=isnull(d.OperTreatFlag,0),'Doctor'=AttendDoctor,'DoctorName'=(select Name from G_B_Worker w where w.workerID=AttendDoctor and w.HospitalID=d.HospitalID),'Dept'=a.AdmissionDept,'DeptName'=(select DeptName from G_B_Dept gd where gd.DeptID=a.AdmissionDept and gd.HospitalID=a.HospitalID),\r\n"+
"'DiagnosisNameLeval'=gs.DiagnosisName,'DiagnosisCodeLeval'=gs.DiagnosisCode             \r\n"+
"from Pat_Diagnosis d inner join G_S_DiagType dd on d.DiagnosisType=dd.DiagTypeCode inner join Pat_Admission_Info a on d.PatientID=a.PatientID and d.AdmissionID=a.AdmissionID and d.HospitalID=a.HospitalID "+
"left join G_S_Diagnosis gs on substring(gs.DiagnosisCode,1,3)=substring(d.DiagnosisCode,1,3) and len(gs.DiagnosisCode)=3  "+
"where d.PatientID='" + SqlText(PatientID) + "' and d.AdmissionID='" + SqlText(AdmissionID) + "' and d.HospitalID='" + SqlText(HospitalID) + "' ;";
            DataTable dt = null;
            try
            {
                dt = DAL.CBase.myDataTable(strSQL);

            }
            catch (Exception e)
            {
                // Same log-then-rethrow pattern as the admission query, with a diagnosis-specific
                // message.
                log.Error("错误日志:\n获取病人诊断信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人诊断信息出错:" + e.Message.ToString().Trim());

            }
            return dt;
        }

        /// <summary>
        /// 获取病人药品信息
        /// </summary>
        public DataTable GetPatDrug(string PatientID, string AdmissionID, string HospitalID)
        {
            // Each row is one Drug_Dispense line joined to its Pat_Order row, limited to order
            // classes that sort below 'D' as strings. DispenseAmount is net of the Drug_ReDispense
            // sum for the same order line and the same dispense date. For example, 10 dispensed
            // with 3 redispensed gives 7, and a line whose whole 10 is redispensed is dropped by
            // the final > 0 filter. The nolock hint reads Pat_Order without waiting on writers'
            // locks, so uncommitted rows can appear.
            string strSQL = "select dd.PatientID,'AdmissionID'=VisitID,'DrugClass'=d.OrderClass,'DrugClassName'=(select ClassName from G_B_Clinic_Class g where g.ClassCode=d.OrderClass and g.HospitalID=d.HospitalID),\r\n"+
"DrugCode,'DrugName'=d.OrderDesc,'DispenseAmount'=dd.DispenseAmount-isnull(tt.DispenseAmount,0),\r\n" +
"'DispenseOperName'=(select Name from G_B_Worker w where w.WorkerID=DispenseOper and w.HospitalID='" + SqlText(HospitalID) + "'),'DispenseDate'=convert(varchar(25),OperDate,120),\r\n"+
"'Dosage'=cast(Dosage as decimal(8,2)),DosageUnit,Administration,Frequency,Schedule ,DoctorName,StartDate\r\n" +
"from Drug_Dispense dd inner join \r\n(\r\n  select PatientID,AdmissionID,OrderNo,OrderSubNo,OrderClass,OrderCode,OrderDesc,Dosage,DosageUnit,Administration,Frequency,Schedule,HospitalID,'StartDate'=convert(varchar(25),StartDate,20),Doctor,'DoctorName'=(select Name from G_B_Worker w where w.WorkerID=Doctor and w.HospitalID='"+SqlText(HospitalID)+"') from Pat_Order (nolock) where PatientID='" + SqlText(PatientID) + "' and AdmissionID='"+SqlText(AdmissionID)+"' and HospitalID='"+SqlText(HospitalID)+"' and OrderClass<'D'\r\n) d on dd.PatientID=d.PatientID and dd.VisitID=d.AdmissionID and dd.OrderNo=d.OrderNo and dd.OrderSubNo=d.OrderSubNo and dd.HospitalID=d.HospitalID \r\n"+
"left join \r\n(\r\n  select PatientID,'AdmissionID'=VisitID,OrderNo,OrderSubNo,HospitalID,DispenseDate,'DispenseAmount'=sum(DispenseAmount) from Drug_ReDispense \r\n  where PatientID='" + SqlText(PatientID) + "' and VisitID='" + SqlText(AdmissionID) + "' and HospitalID='" + SqlText(HospitalID) + "' group by PatientID,VisitID,OrderNo,OrderSubNo,HospitalID,DispenseDate\r\n) tt on dd.PatientID=tt.PatientID and dd.VisitID=tt.AdmissionID and dd.OrderNo=tt.OrderNo and dd.OrderSubNo=tt.OrderSubNo and dd.HospitalID=tt.HospitalID and dd.DispenseDate=tt.DispenseDate \r\n"+
"where dd.patientID='" + SqlText(PatientID) + "' and dd.VisitID='" + SqlText(AdmissionID) + "' and dd.HospitalID='" + SqlText(HospitalID) + "' and dd.DispenseAmount-isnull(tt.DispenseAmount,0)>0 ";
            DataTable dt = null;
            try
            {
                dt = DAL.CBase.myDataTable(strSQL);

            }
            catch (Exception e)
            {
                // Same log-then-rethrow pattern, with a drug-specific message.
                log.Error("错误日志:\n获取病人药品信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人药品信息出错:" + e.Message.ToString().Trim());

            }
            return dt;
        }

        /// <summary>
        /// 获取病人检查信息
        /// </summary>
        public DataTable GetPatExam(string PatientID, string AdmissionID, string HospitalID)
        {
            // ExamItemName joins every item name of the exam with FOR XML PATH(''), each followed
            // by a separator character, so the text ends with that separator and is null when
            // there are no items. Rows need ResultFlag 7, BillFlag '1' and a MEDICAL_APPLY row
            // with Status above 0. Because of that WHERE test, an exam with no MEDICAL_APPLY match
            // has a null Status and is dropped despite the left join. ExamStateName is null for
            // any status other than '0', '1' or '2'.
            string strSQL = "select a.ExamNo,a.ExamClass,a.ExamSubClass,\r\n" +
                            "                            a.PerformDept,'PerformDeptName'=(select DeptName from G_B_Dept g where g.DeptID=a.PerformDept and g.HospitalID=a.HospitalID),\r\n" +
                            "                            'ExamDoctor'=a.Reporter1,'ExamDoctorName'=a.Reporter1,\r\n" +
                            "                            'ExamDate'=convert(varchar(50),a.ReportDate,20),r.ExamReport,a.ExamUID,a.PatientID,a.AdmissionID,a.HospitalID,\r\n" +
                            "                            'ExamItemName'=(select ExamItem + '，' from Exam_Item i where i.ExamNo=a.ExamNo and i.HospitalID=a.HospitalID  for xml path('')),\r\n"+
                            "                            'ExamURL'=r.ReportPath,'ExamState'=m.Status,'ExamStateName'=(case m.Status when '0' then '未登记' when '1' then '已登记' when '2' then '已报告' end)\r\n" +
                            "                            from Exam_Apply a left join Exam_Report r on a.ExamNo=r.ExamNo and a.HospitalID=r.HospitalID left join MEDICAL_APPLY m on m.checkid=a.ExamNo and m.HospitalID=a.HospitalID and m.oPatientID=a.PatientID and m.HospitalID=a.HospitalID where a.PatientID='" + SqlText(PatientID) + "' and a.AdmissionID='"+SqlText(AdmissionID)+"' and a.HospitalID='"+SqlText(HospitalID)+"' and ResultFlag<9 and a.ResultFlag=7 and a.BillFlag='1' and m.Status>0 ;";
            DataTable dt = null;
            try
            {
                dt = DAL.CBase.myDataTable(strSQL);

            }
            catch (Exception e)
            {
                // Same log-then-rethrow pattern, with an exam-specific message.
                log.Error("错误日志:\n获取病人检查信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人检查信息出错:" + e.Message.ToString().Trim());

            }
            return dt;
        }

        /// <summary>
        /// 获取病人检验信息
        /// </summary>
        public DataTable GetPatLab(string PatientID, string AdmissionID, string HospitalID)
        {
            // Mirrors the exam query for Lis_Apply. It uses the same filter on ResultFlag,
            // BillFlag and MEDICAL_APPLY status and the same FOR XML PATH concatenation with a
            // trailing separator. Rows lacking a MEDICAL_APPLY match drop out. The report text and
            // path come straight from Lis_Apply, with no separate report table.
            string strSQL = "select a.LisNo,a.Modality,a.LisAim,'AimName'=a.LisAim,a.Specimen,'SpecimenName'=(select SpecimenName from G_B_Lis_Specimen g where g.SpecimenCode=a.Specimen and g.HospitalID=a.HospitalID),\r\n" +
                            "                            PerformDept,'PerformDeptName'=(select DeptName from G_B_Dept d where d.deptID=a.PerformDept and HospitalID=a.HospitalID),\r\n"+
                            "                            'ExamDoctor'=a.Reporter,'ExamDoctorName'=a.Reporter,\r\n" +
                            "                            'ExamDate'=convert(varchar(50),a.ReportDate,20),a.LabReoprt,a.ExamUID,a.PatientID,a.AdmissionID,a.HospitalID,\r\n" +
                            "                            'LisName'=(select ItemName+'，' from Lis_Item i where i.LisNo=a.LisNo and i.HospitalID=a.HospitalID  for xml path('')),\r\n"+
                            "                            'LisURL'=a.ReportPath,'LisState'=m.Status,'LisStateName'=(case m.Status when '0' then '未登记' when '1' then '已登记' when '2' then '已报告' end)\r\n" +
                            "                           from Lis_Apply a left join MEDICAL_APPLY m on m.checkid=a.LisNo and m.HospitalID=a.HospitalID and m.oPatientID=a.PatientID and m.HospitalID=a.HospitalID where a.PatientID='" + SqlText(PatientID) + "' and a.AdmissionID='" + SqlText(AdmissionID) + "' and a.HospitalID='" + SqlText(HospitalID) + "' and ResultFlag<9 and ResultFlag=7 and a.BillFlag=1 and m.Status>0 ;";

            DataTable dt = null;
            try
            {
                dt = DAL.CBase.myDataTable(strSQL);

            }
            catch (Exception e)
            {
                // Same log-then-rethrow pattern, with a lab-specific message.
                log.Error("错误日志:\n获取病人检验信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人检验信息出错:" + e.Message.ToString().Trim());

            }
            return dt;
        }

        /// <summary>
        /// 获取病人总费用
        /// </summary>
        public IDataReader GetPatFee(string PatientID, string AdmissionID, string HospitalID)
        {
            // The empty assignment is overwritten at once by the query text below.
            string strSQL = "";
            // Sums, per invoice class, only cost lines whose InvoiceNo is null. The CASE compares
            // the class with itself, so the name lookup runs for a non-null class, and a null
            // class gives a null InvoiceName. CostDec4 uses the line's own Price, then a
            // Price_List price valid on BillDate (StartDate <= BillDate < StopDate, where a null
            // StopDate never expires), then 0. That price times Amount over PackageAmount gives,
            // for example, 2.5 × 3 / 1 = 7.5. A PackageAmount of 0 makes SQL Server fail the whole
            // query under default settings.
            strSQL = "select InpInvoicClass,\r\n"+
                       "                       case InpInvoicClass when InpInvoicClass then (select ClassName from G_B_ibill_invoice_class GBIC where GBIC.ClassCode=InpInvoicClass and GBIC.HospitalID='" + SqlText(HospitalID) + "')  end as 'InvoiceName',\r\n" +
                       "                       cast(sum(Cost) as decimal(10,2)) as Cost,cast(sum(Fee) as decimal(10,2)) as Fee,cast(sum(isnull(PCD.Price,isnull(pl.price,0))*pcd.Amount/pcd.PackageAmount) as decimal(12,4)) as 'CostDec4' \r\n" +
                     "                    from Pat_Cost_Detail PCD (nolock) left join Price_List PL \r\n"+
                   "                    on PL.Class=PCD.PriceClass and PL.Code=PCD.PriceCode and PL.Specification=PCD.PriceSpec and PL.Unit=PCD.PackageUnit and PL.HospitalID=PCD.HospitalID \r\n" +
                    "                    and billdate>= PL.StartDate and (PL.StartDate <= BillDate And isnull(PL.StopDate,'2099-01-01')>BillDate) and PL.HospitalID='" + SqlText(HospitalID) + "' \r\n" +
                    "                    where PCD.PatientID='" + SqlText(PatientID) + "' and PCD.AdmissionID='" + SqlText(AdmissionID) + "' and PCD.InvoiceNo is null and PCD.HospitalID='"+SqlText(HospitalID)+"' group by InpInvoicClass ";

            // Unlike the other methods, this returns an open reader. The caller has to read it and
            // then close or dispose it.
            IDataReader dr=null;
            try
            {
                dr = DAL.CBase.ExecuteReader(strSQL);

            }
            catch (Exception e)
            {
                // Same log-then-rethrow pattern, with a fee message shared with GetPatPayFee.
                log.Error("错误日志:\n获取病人费用信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人费用信息出错:" + e.Message.ToString().Trim());
            }
            return dr;
        }

        /// <summary>
        /// 获取病人已支付费用
        /// </summary>
        public DataTable GetPatPayFee(string PatientID, string AdmissionID, string HospitalID)
        {
            string strSQL="";
            // Lists each settled invoice's detail lines for settlements with FeeFlag 1 and a
            // positive master Cost. The FeeClass column is the detail's FeeClassName code, and the
            // name comes from the invoice-class table of the given hospital.
            strSQL = "select 'FeeClass'=FeeClassName,'FeeClassName'=(select ClassName from G_B_ibill_invoice_class g where g.ClassCode=FeeClassName and g.HospitalID='"+SqlText(HospitalID)+"'),d.Fee,'SettleDate'=convert(varchar(25),m.SettleDate,120) \r\n"+
"from Pat_Cost_Settle_Detail d inner join Pat_Cost_Settle_Master m on d.InvoiceNo=m.InvoiceNo and d.HospitalID=m.HospitalID\r\n" +
                    "                    where m.PatientID='" + SqlText(PatientID) + "' and m.AdmissionID='" + SqlText(AdmissionID) + "' and m.HospitalID='" + SqlText(HospitalID) + "' and m.FeeFlag=1 and m.Cost>0  ";

            DataTable dt = null;
            try
            {
                dt = DAL.CBase.myDataTable(strSQL);

            }
            catch (Exception e)
            {
                // Same log-then-rethrow pattern, with the same message as the fee summary, so the
                // log alone does not tell the two apart.
                log.Error("错误日志:\n获取病人费用信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人费用信息出错:" + e.Message.ToString().Trim());

            }
            return dt;
        }

        /// <summary>
        /// 获取病人费用明细
        /// </summary>
        public DataTable GetPatFeeDetail(string PatientID, string AdmissionID, string HospitalID)
        {
            string strSQL = "";
            // Returns every cost line of the stay, invoiced or not. Price is |Cost / Amount| to
            // four places, so Cost -12 with Amount 4 gives 3.0000, and an Amount of 0 fails the
            // query under default settings. PharmacologyFlag is '1' only for a drug whose
            // Pharmacology code equals '0101' exactly, '0' for other drugs, and null when
            // PriceCode matches no drug.
            strSQL = "select PatientID,AdmissionID,ItemNo,PriceClass,'ClassName'=(select ClassName from G_B_recipe_Class g where g.ClassCode=d.PriceClass and g.HospitalID=d.HospitalID),\r\n"+
                    "                    PriceCode,PriceName,PriceSpec,Amount,Unit,OrderDept,'OrderDeptName'=(select DeptName from G_B_Dept gd where gd.DeptID=d.OrderDept and gd.HospitalID=d.HospitalID),\r\n" +
                    "                    PerformDept,'PerformDeptName'=(select DeptName from G_B_Dept gd where gd.DeptID=d.PerformDept and gd.HospitalID=d.HospitalID),Cost,Fee,'Price'=abs(cast(Cost/Amount as decimal(12,4))),\r\n" +
                    "                    'PharmacologyFlag'=(select case when Pharmacology='0101' then '1' else '0' end from Drug_Master_Info m where m.DrugCode=d.PriceCode and m.HospitalID=d.HospitalID) \r\n" +
                    "                    from Pat_Cost_Detail d where d.PatientID='" + SqlText(PatientID) + "' and d.AdmissionID='" + SqlText(AdmissionID) + "' and d.HospitalID='" + SqlText(HospitalID) + "' ;";

            DataTable dt = null;
            try
            {
                dt = DAL.CBase.myDataTable(strSQL);

            }
            catch (Exception e)
            {
                // Same log-then-rethrow pattern, with a cost-detail message.
                log.Error("错误日志:\n获取病人费用明细信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人费用明细信息出错:" + e.Message.ToString().Trim());

            }
            return dt;
        }

        /// <summary>
        /// 获取病人医嘱信息
        /// </summary>
        public DataTable GetPatOrder(string PatientID, string AdmissionID, string HospitalID)
        {
            // Dosage keeps two decimals in decimal(6,2) for order classes that sort below 'D', the
            // same range the drug query uses, and is a real number for the rest. Orders whose
            // description contains the fixed text in the charindex test are left out. Rows sort by
            // OrderClass only, so the order within a class is not fixed.
            string strSQL = "select RepeatFlag,OrderClass,'ClassName'=(select ClassName from G_B_Clinic_Class g where g.ClassCode=o.OrderClass and g.HospitalID=o.HospitalID),OrderDesc,'Dosage'=case when OrderClass<'D' then cast(Dosage as decimal(6,2)) else cast(Dosage as real) end,\r\n"+
                            "                            DosageUnit,Administration,Frequency,Schedule,'StartDate'=convert(varchar(25),StartDate,20),'OrderDeptName'=(select DeptName from G_B_Dept d where d.DeptID=o.OrderDept and d.HospitalID=o.HospitalID),OrderDept,\r\n"+
                            "                            'DoctorName'=(select Name from G_B_Worker w where w.WorkerID=Doctor and w.HospitalID=o.HospitalID),Doctor,\r\n"+
                            "                            'StopDate'=convert(varchar(25),StopDate,20),'StopDoctorName'=(select name from G_B_Worker w where w.WorkerID=StopDoctor and w.HospitalID=o.HospitalID),StopDoctor \r\n"+
                            "                            from Pat_Order o where PatientID='" + SqlText(PatientID) + "' and AdmissionID='" + SqlText(AdmissionID) + "' and HospitalID='" + SqlText(HospitalID) + "' and charindex('停止',OrderDesc)=0 order by OrderClass";

            DataTable dt = null;
            try
            {
                dt = DAL.CBase.myDataTable(strSQL);

            }
            catch (Exception e)
            {
                // Same log-then-rethrow pattern. Its message text is the same as the one in
                // GetPatLab, so the log alone does not show which of the two queries failed.
                log.Error("错误日志:\n获取病人检验信息出错，错误信息:" + e.Message.ToString() + "\n" + e.InnerException + "\n操作时间:" + System.DateTime.Now);
                throw new Exception("获取病人检验信息出错:" + e.Message.ToString().Trim());

            }
            return dt;
        }

    }

}
