/*
 * Reads one outpatient visit's records from the hospital database as DataTables: visit data,
 * prescriptions, dispensed drugs, orders, diagnoses, exams, lab tests and payments. Each query is
 * a SQL string built by concatenation, with every caller value passed through SqlText, and is run
 * by CBase.myDataTable. Every method except GetocPatDrug catches a failure, logs the message, the
 * inner exception and the local time, and throws a new Exception whose message prefixes the
 * original one. Callers reach the methods through the one instance from GetInstance, and the class
 * has no instance fields.
 */
using System;
using System.Text;
using System.Data;
using DAL;

namespace GatherBLL
{
    public class PatoMedicDao
    {
        //创建唯一实例
        private static PatoMedicDao _instance = new PatoMedicDao();      
        //获取唯一实例
        public static PatoMedicDao GetInstance()
        {
            // The static field initializer creates the instance when the class is first used, so
            // every call returns the same object.
            return _instance;
        }

        /// <summary>
        /// The logger is named after PatoMedicDao and is used by the catch blocks below.
        /// </summary>
        static readonly log4net.ILog log =
         log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        //转义SQL字符串中的单引号
        private static string SqlText(string value)
        {
            // Doubling single quotes keeps a value inside its '...' literal, e.g. ab'c becomes
            // ab''c. A null stays null, and C# concatenation then inserts it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        //获取内部异常信息
        private static string InnerText(Exception ex)
        {
            // Returns an empty string when there is no inner exception, so the log lines need no
            // null check.
            return ex.InnerException == null ? "" : ex.InnerException.ToString();
        }
        

        #region 获取病人处方信息-门诊
        /// <summary>
        /// 获取病人处方信息-门诊
        /// </summary>
        public System.Data.DataTable GetoPatRecipe(string VisitNo, string PatientID, string HospitalID)
        {
            // Subquery r lists charged prescription items: detail rows joined to their bill and to
            // an invoice with FeeFlag=1 and no RefundoBillID. The left joins add, when present,
            // the order's dosage and frequency (matched where item No equals RecipeSubNo) and the
            // dispensing operator and date (matched on FeeDate = RecipeDate, with RecipeInOut
            // below 4). Items without a match keep nulls in those columns.
            string strSQL = @"select r.*,d.DispenseOperName,d.DispenseDate,o.Administration,o.Dosage,o.DosageUnit,o.Frequecy from 
                           (
                              select om.FeeDate,m.VisitNo,m.PatientID,m.RecipeNo,m.oBillID,m.InvoiceNo,d.No,d.PriceClass,'ClassName'=(select ClassName from G_B_recipe_Class g where g.ClassCode=d.PriceClass and g.HospitalID=d.HospitalID),
                                d.PriceName,d.PriceCode,d.PriceSpec,d.Unit,d.Price,d.Amount,d.ItemSet,d.Cost,d.Fee,d.InvoiceClass,'InvoiceClassName'=(select ClassName from G_B_obill_invoice_class i where i.ClassCode=d.InvoiceClass and i.HospitalID=d.HospitalID),d.HospitalID 
                                from obill_recipe_Master m inner join oBill_Recipe_Detail d on m.VisitNo=d.VisitNo and m.RecipeNo=d.RecipeNo and m.HospitalID=d.HospitalID and m.oBillID=d.oBillID 
                                inner join obill_master om on m.obillId=om.oBillId and m.HospitalID=om.HospitalID 
                                inner join obill_Invoice i on m.oBillID=i.oBillID and m.InvoiceNo=i.InvoiceNo and m.HospitalID=i.HospitalID 
                                where d.VisitNo='" + SqlText(VisitNo) + @"' and d.HospitalID='" + SqlText(HospitalID) + @"' and i.FeeFlag=1 and i.RefundoBillID is null
                           ) r
                           left join 
                           (
                              select od.VisitNo,od.RecipeNo,RecipeSubNo,Administration,Dosage,DosageUnit,Frequecy,od.HospitalID 
                              from odoct_order od inner join odoct_fee_detail odf on od.VisitNo=odf.VisitNo and od.RecipeNo=odf.RecipeNo and od.OrderNo=odf.OrderNo and od.OrderSubNo=odf.OrderSubNo and od.HospitalID=odf.HospitalID 
                              where od.VisitNo='" + SqlText(VisitNo) + @"' and od.HospitalID='" + SqlText(HospitalID) + @"'
                           ) o on r.VisitNo=o.VisitNo and r.RecipeNo=o.RecipeNo and r.No=o.RecipeSubNo and r.HospitalID=o.HospitalID
                           left join
                           (select RecipeDate,VisitNo,RecipeNo,PatientID,oBillID,DispenseOper,'DispenseOperName'=(select top 1 Name from G_B_Worker w where w.WorkerID=DispenseOper and w.HospitalID=Drug_Recipe_Master.HospitalID),'DispenseDate'=convert(varchar(50), DispenseDate, 20),HospitalID 
                             from Drug_Recipe_Master where VisitNo='" + SqlText(VisitNo) + @"' and HospitalID='" + SqlText(HospitalID) + @"' and RecipeInOut<4
                           ) d 
                           on r.FeeDate=d.RecipeDate and r.VisitNo=d.VisitNo and r.PatientID=d.PatientID and r.oBillID=d.oBillId and r.RecipeNo=d.RecipeNo and r.HospitalID=d.HospitalID ";
            System.Data.DataTable dtPatRecipe = null;
            try
            {
                // An item that matches several order rows or dispensing rows appears once per
                // match, because each left join repeats the row for every match.
                dtPatRecipe = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人处方信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                       + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人处方信息出错:" + ex.Message.ToString().Trim());
            }
            finally
            {
                
            }
            return dtPatRecipe;
        }
        #endregion


        #region 获取门诊病人就诊信息
        /// <summary>
        /// 获取门诊病人就诊信息
        /// </summary>

        public System.Data.DataTable GetoPatVisitInfo(string VisitNo, string PatientID, string HospitalID)
        {
            StringBuilder sb = new StringBuilder();

            // Selects the Regist_Visit row for the visit, patient and hospital, with names looked
            // up by scalar subqueries. Each lookup, such as CardNo for the card with CardFlag=0,
            // must match at most one row or SQL Server raises an error that reaches the catch
            // below. DischargeDate and DischargeMethod are always empty strings, and AgeFomat is
            // the SQL text CommonGather.AgeSql builds from the birthday and visitdate columns.
            // Subquery ti sums Cost and Fee over invoices with CostSourceFlag=1 and FeeFlag=1,
            // e.g. 30 and 20 give 50; with no such invoice the left join leaves null totals.
            string strSQL = @"select v.VisitNo,RegistID,'RegistDate'=convert(varchar(25),RegistDate,120),TimeSlice,SerialNo,PatientID,PatientName,Sex,Birthday,age,FeeType,Dept,'DeptName'=(select DeptName from G_B_Dept g where g.deptID=Dept and g.HospitalID=v.HospitalID), 
                            DeptSpecial,Doctor,'DoctorName'=(select Name from G_B_Worker w where w.WorkerID=Doctor and w.HospitalID=v.HospitalID),'AdmissionDate'=convert(varchar(25),VisitDate,20),'DischargeDate'='','DischargeMethod'='',
                            'CardNo'=(select CardNo from Card_Master_Info c where c.PatientID=v.PatientID and v.HospitalID=c.HospitalID and c.CardFlag=0),g.HospitalName,
                            'AgeFomat'=" + CommonGather.AgeSql("birthday", "visitdate", "Y", "M", "D") + @",v.HospitalID,
                            'BeginVisitDate'=convert(varchar(25),BeginVisitDate,20),'EndVisitDate'=convert(varchar(25),EndVisitDate,20),FeeType,FirstVisitFlag,EmergencyFlag,
                            'ClinicDeptName'=(select ClinicDeptName from G_S_ClinicDept gc inner join G_B_Dept gd on gd.ClinicDeptID=gc.ClinicDeptID where gd.DeptID=v.Dept and gd.HospitalID=v.HospitalID),
                            ti.Cost,ti.Fee,v.HospitalID  
                            from Regist_Visit v inner join G_B_Hospital g on g.HospitalID=v.HospitalID 
                            left join (select m.VisitNo,'Cost'=sum(Cost),'Fee'=sum(Fee),m.HospitalID from obill_invoice i inner join obill_recipe_master m on i.obillID=m.oBillID and i.HospitalID=m.HospitalID where m.VisitNo='" + SqlText(VisitNo) + @"' and m.PatientID='" + SqlText(PatientID) + @"' and m.HospitalID='" + SqlText(HospitalID) + @"' and i.CostSourceFlag=1 and i.FeeFlag=1 group by m.VisitNo,m.HospitalID) ti 
                            on v.VisitNo=ti.VisitNo and v.HospitalID=ti.HospitalID
                            where v.visitNo='" + SqlText(VisitNo) + @"' and v.PatientID='" + SqlText(PatientID) + @"' and v.HospitalID='" + SqlText(HospitalID) + @"' ";
            System.Data.DataTable dtPatiVisitInfo = null;
            try
            {
                dtPatiVisitInfo = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人就诊信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                        + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人就诊信息出错:" + ex.Message.ToString().Trim());
            }
            finally
            {
                
            }
            return dtPatiVisitInfo;
        }
        #endregion


        #region 获取病人药品信息-门诊
        /// <summary>
        /// 获取病人药品信息-门诊
        /// </summary>
        public System.Data.DataTable GetoPatDrug(string VisitNo, string PatientID, string HospitalID)
        {
            // Starts from dispensed drug rows (Drug_Recipe_Detail with its master) and left-joins
            // order data whose OrderClass compares below 'D', matched where ItemNo equals
            // RecipeSubNo. Dosage is cast to decimal(8,2): 2.5 becomes 2.50, and a value needing
            // more than six integer digits makes the query fail with an overflow. NOT EXISTS drops
            // each recipe that has a Drug_ReRecipe_Master row with the same visit, recipe date,
            // recipe number and hospital.
            string strSQL = @"select m.OrderDoctor, m.PatientID,m.VisitNo,'DrugClass'=t.OrderClass,'DrugClassName'=t.OrderClassName,d.DrugCode,d.DrugName,d.Price,d.Amount,d.ItemSet,d.Cost,d.Fee,
                            'Dosage'=cast(t.Dosage as decimal(8,2)),t.DosageUnit,t.Administration,t.Frequecy,
                            m.DispenseOper,'DispenseOperName'=(select Name from G_B_Worker w where w.WorkerID=m.DispenseOper and w.HospitalID=m.HospitalID),'DispenseDate'=convert(varchar(25),m.DispenseDate,120) from 
                            Drug_Recipe_Detail d inner join Drug_Recipe_Master m on m.RecipeDate=d.RecipeDate and m.VisitNo=d.VisitNo and m.RecipeNo=d.RecipeNo and m.HospitalID=d.HospitalID 
                            left join 
                            (
                              select o.VisitNo,o.PatientID,o.HospitalID,o.RecipeNo,f.RecipeSubNo,o.OrderClass,'OrderClassName'=(select ClassName from G_B_Clinic_Class g where g.ClassCode=o.OrderClass and g.HospitalID=o.HospitalID),
                              Dosage,DosageUnit,Administration,Frequecy from oDoct_Order o inner join oDoct_Fee_Detail f on o.VisitNo=f.VisitNo and o.PatientID=f.PatientID and o.OrderNo=f.OrderNo and o.OrderSubNo=f.OrderSubNo and o.HospitalID=f.HospitalID 
                              where o.PatientID='" + SqlText(PatientID) + @"' and o.VisitNo='" + SqlText(VisitNo) + @"' and o.HospitalID='" + SqlText(HospitalID) + @"' and o.OrderClass<'D'
                            ) t on d.VisitNo=t.VisitNo and m.PatientID=t.PatientID and d.RecipeNo=t.RecipeNo and d.ItemNo=t.RecipeSubNo and m.HospitalID=t.HospitalID
                            where m.PatientID='" + SqlText(PatientID) + @"' and m.VisitNo='" + SqlText(VisitNo) + @"' and m.HospitalID='" + SqlText(HospitalID) + @"' and not exists
                            (
                              select 1 from Drug_ReRecipe_Master t where t.VisitNo=m.VisitNo and t.RecipeDate=m.RecipeDate and t.RecipeNo=m.RecipeNo and t.HospitalID=m.HospitalID
                            )";

            System.Data.DataTable dtDoctMainDataTable = null;
            try
            {
                dtDoctMainDataTable = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人药品信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                             + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人药品信息出错:" + ex.Message.ToString().Trim());
            }
            finally
            { 
                
            }
            return dtDoctMainDataTable;

        }
        #endregion


        #region 获取病人非药品医嘱信息-门诊
        /// <summary>
        /// 获取病人非药品医嘱信息-门诊
        /// </summary>
        public System.Data.DataTable GetocPatDrug(string VisitNo, string PatientID, string HospitalID)
        {
            // Returns orders with OrderFlag '3' joined to their fee details. Both OrderClass and
            // the fee PriceClass must compare below 'D', and an order with several fee rows
            // appears once per fee row, each with its own Amount.
            string strSQL = @" select o.VisitNo,o.PatientID,o.HospitalID,o.RecipeNo,f.RecipeSubNo,o.OrderClass,'OrderClassName'=(select ClassName from G_B_Clinic_Class g where g.ClassCode=o.OrderClass and g.HospitalID=o.HospitalID),
                              o.OrderCode,o.OrderText,Dosage,DosageUnit,Administration,Frequecy,f.Amount from oDoct_Order o inner join oDoct_Fee_Detail f on o.VisitNo=f.VisitNo and o.PatientID=f.PatientID and o.OrderNo=f.OrderNo and o.OrderSubNo=f.OrderSubNo and o.HospitalID=f.HospitalID and f.PriceClass<'D'
                              where o.PatientID='" + SqlText(PatientID) + @"' and o.VisitNo='" + SqlText(VisitNo) + @"' and o.OrderFlag='3' and o.HospitalID='" + SqlText(HospitalID) + @"' and o.OrderClass<'D'";

            // No try/catch surrounds this call, so a database error reaches the caller exactly as
            // CBase.myDataTable throws it and is not logged by this class.
            System.Data.DataTable dtDoctMainDataTable = CBase.myDataTable(strSQL);
            return dtDoctMainDataTable;

        }
        #endregion


        #region 获取门诊病人诊断信息
        /// <summary>
        /// 获取门诊病人诊断信息
        /// </summary>
        public System.Data.DataTable GetoPatDiag(string VisitNo, string HospitalID)
        {
            // Each oDoct_Diag row of the visit gets fixed outpatient values (type code 1, TreatDay
            // 1, OperTreatFlag 0) and the visit date from Regist_Visit. The left join finds the
            // three-character G_S_Diagnosis entry that equals the first three characters of
            // DiagCode, so a DiagCode of ABC.12 picks the entry ABC. When no such entry exists,
            // the Leval columns are null.
            string strSQL = @"select d.DiagNo,'DiagTypeCode'=1,'DiagTypeName'='门诊诊断',d.DiagDesc,d.DiagCode,'DiagDate'=(select convert(varchar(25),VisitDate,120) from regist_visit v where v.VisitNo='" + SqlText(VisitNo) + @"' and v.HospitalID='" + SqlText(HospitalID) + @"'),
                'TreatDay'=1,'TreatResult'='门诊待定','OperTreatFlag'=0,d.Doctor,'DoctorName'=(select Name from G_B_Worker w where w.WorkerID=d.Doctor and w.HospitalID=d.HospitalID),Dept,'DeptName'=(select DeptName from G_B_Dept g where g.deptID=Dept and HospitalID=d.HospitalID),
                'DiagnosisNameLeval'=gs.DiagnosisName,'DiagnosisCodeLeval'=gs.DiagnosisCode
                from oDoct_Diag d left join G_S_Diagnosis gs on substring(gs.DiagnosisCode,1,3)=substring(d.DiagCode,1,3) and len(gs.DiagnosisCode)=3 
                where VisitNo='" + SqlText(VisitNo) + @"' and HospitalID='" + SqlText(HospitalID) + @"' ;";

            System.Data.DataTable dtPatiDiagDataTable = null;
            try
            {
                dtPatiDiagDataTable = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人诊断信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                             + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人诊断信息出错:" + ex.Message.ToString().Trim());
            }
            finally
            {
                
            }
            return dtPatiDiagDataTable;
        }
        #endregion


        #region 获取病人检查信息-门诊
        /// <summary>
        /// 获取病人检查信息-门诊
        /// </summary>
        public System.Data.DataTable GetoPatExam(string VisitNo, string PatientID, string HospitalID)
        {
            // Only exam applications with BillFlag '1' and ResultFlag 7 are returned. The
            // isnull(m.Status,0) > 0 test drops rows with no MEDICAL_APPLY match or with status 0,
            // so that left join acts as an inner join here. ExamItemName joins the exam's item
            // names through FOR XML PATH(''), each followed by '，', so the text ends with that
            // separator and characters such as & come back XML-escaped. Because status 0 is
            // filtered out, only the '1' and '2' cases of ExamStateName can apply, and other
            // values give null.
            string strSQL = @"select a.ExamNo,a.ExamClass,a.ExamSubClass,
                            a.PerformDept,'PerformDeptName'=(select DeptName from G_B_Dept g where g.DeptID=a.PerformDept and g.HospitalID=a.HospitalID),
                            'ExamDoctor'=a.Reporter1,'ExamDoctorName'=a.Reporter1,
                            'ExamDate'=convert(varchar(50),a.ReportDate,20),r.ExamReport,a.PatientID,a.VisitNo,a.HospitalID,
                            'ExamItemName'=(select ExamItem + '，' from Exam_Item i where i.ExamNo=a.ExamNo and i.HospitalID=a.HospitalID  for xml path('')) ,
                            'ExamURL'=r.ReportPath,'ExamState'=m.Status,'ExamStateName'=(case m.Status when '0' then '未登记' when '1' then '已登记' when '2' then '已报告' end)
                            from Exam_Apply a left join Exam_Report r on a.ExamNo=r.ExamNo and a.HospitalID=r.HospitalID left join MEDICAL_APPLY m on m.checkid=a.ExamNo and m.HospitalID=a.HospitalID and m.oPatientID=a.PatientID and m.HospitalID=a.HospitalID 
                            where a.VisitNo='" + SqlText(VisitNo) + @"' and a.PatientID='" + SqlText(PatientID) + @"' and a.HospitalID='" + SqlText(HospitalID) + @"' and a.ResultFlag < 9 and isnull(m.Status,0) > 0 and a.BillFlag='1' and a.ResultFlag =7 ;";

            System.Data.DataTable dtPatientCheckInfo = null;
            try
            {
                // An exam with several Exam_Report rows appears once per report.
                dtPatientCheckInfo = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人检查信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                             + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人检查信息出错:" + ex.Message.ToString().Trim());
            }
            finally
            {
                
            }
            return dtPatientCheckInfo;
        }
        #endregion


        #region 获取病人检验信息-门诊
        /// <summary>
        /// 获取病人检验信息-门诊
        /// </summary>
        public System.Data.DataTable GetoPatLab(string VisitNo, string PatientID, string HospitalID)
        {
            StringBuilder sb = new StringBuilder();

            // Uses the same filters and state text as the exam query, applied to Lis_Apply.
            // LisName joins the test's Lis_Item names, each followed by '，'. Rows need a
            // MEDICAL_APPLY status above 0, BillFlag '1' and ResultFlag 7. No report table is
            // joined; the report text and path come from Lis_Apply itself.
            string strSQL = @"select a.LisNo,a.Modality,a.LisAim,'AimName'=a.LisAim,a.Specimen,'SpecimenName'=(select SpecimenName from G_B_Lis_Specimen g where g.SpecimenCode=a.Specimen and g.HospitalID=a.HospitalID),
                            PerformDept,'PerformDeptName'=(select DeptName from G_B_Dept d where d.deptID=a.PerformDept and HospitalID=a.HospitalID),
                            'ExamDoctor'=a.Reporter,'ExamDoctorName'=a.Reporter,
                            'ExamDate'=convert(varchar(50),a.ReportDate,20),a.LabReoprt,a.PatientID,a.VisitNo,a.HospitalID,
                            'LisName'=(select ItemName+'，' from Lis_Item i where i.LisNo=a.LisNo and i.HospitalID=a.HospitalID  for xml path('')),
                            'LisURL'=a.ReportPath,'LisState'=m.Status,'LisStateName'=(case m.Status when '0' then '未登记' when '1' then '已登记' when '2' then '已报告' end)
                           from Lis_Apply a left join MEDICAL_APPLY m on m.checkid=a.LisNo and m.HospitalID=a.HospitalID and m.oPatientID=a.PatientID and m.HospitalID=a.HospitalID 
                           where a.VisitNo='" + SqlText(VisitNo) + "'and a.PatientID='" + SqlText(PatientID) + "'  and a.HospitalID='" + SqlText(HospitalID) + "' and a.ResultFlag<9 and isnull(m.Status,0)>0  and a.BillFlag='1' and a.ResultFlag=7 ";

            System.Data.DataTable dtPatientLabInfo = null;
            try
            {
                dtPatientLabInfo = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人检验信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                             + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人检验信息出错:" + ex.Message.ToString());
            }
            finally
            {
                
            }
            return dtPatientLabInfo;
        }
        #endregion


        #region 获取病人支付信息-门诊
        /// <summary>
        /// 获取病人支付信息-门诊
        /// </summary>
        /// <param name="VisitNo"></param>
        /// <returns></returns>
        public System.Data.DataTable GetoPatPay(string VisitNo, string PatientID, string HospitalID)
        {
            System.Data.DataTable dt = null;
            string strSQL = "";
            // Sums charged bill lines per invoice class and bill date. Only detail rows with
            // Amount above 0 count, and only on bills that have an invoice with FeeFlag=1. For
            // example, two class A lines on the same FeeDate with Cost 10 and 5 give one row with
            // Cost 15, while class A on another FeeDate gives a separate row.
            strSQL = @"select InvoiceClass,'FeeClassName'=(select ClassName from G_B_obill_invoice_class g where g.ClassCode=InvoiceClass and g.HospitalID=d.HospitalID),
                    'SettleDate'=m.FeeDate,'Cost'=sum(d.Cost),'Fee'=sum(d.Fee) from obill_recipe_detail d inner join obill_master m on d.obillId=m.obillId and d.HospitalID=m.HospitalID 
                    where d.VisitNo='" + SqlText(VisitNo) + @"' and m.PatientID='" + SqlText(PatientID) + @"' and d.HospitalID='" + SqlText(HospitalID) + @"' and d.Amount>0 and exists(select 1 from obill_invoice i where i.obillid=d.obillid and i.HospitalID=d.HospitalID and i.FeeFlag=1) group by d.InvoiceClass,d.HospitalID,m.FeeDate ";
            try
            {
                dt = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人支付信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                              + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人支付信息出错:" + ex.Message.ToString());
            }
            finally
            {
                
            }
            return dt;
        }
        #endregion


        #region 获取病人处方明细信息-门诊
        /// <summary>
        /// 获取病人处方明细信息-门诊
        /// </summary>
        /// <param name="VisitNo"></param>
        /// <returns></returns>
        public System.Data.DataTable GetRecipeDetail(string VisitNo, string PatientID, string HospitalID)
        {
            System.Data.DataTable dt = null;
            string strSQL = "";
            // Applies the same charged-and-not-refunded filter as subquery r in GetoPatRecipe and
            // adds the performing and ordering department names. Inside the PharmacologyFlag
            // subquery the alias m means Drug_Master_Info, not the recipe master. The flag is '1'
            // when PriceCode matches a drug whose Pharmacology is '0101', '0' for other drugs, and
            // null when PriceCode has no Drug_Master_Info row.
            strSQL = @"select m.VisitNo,m.PatientID,m.RecipeNo,m.oBillID,om.FeeDate,m.InvoiceNo,d.No,d.PriceClass,'ClassName'=(select ClassName from G_B_recipe_Class g where g.ClassCode=d.PriceClass and g.HospitalID=d.HospitalID),
                    d.PriceName,d.PriceCode,d.PriceSpec,d.Unit,d.Price,d.Amount,d.ItemSet,d.Cost,d.Fee,d.InvoiceClass,'InvoiceClassName'=(select ClassName from G_B_obill_invoice_class i where i.ClassCode=d.InvoiceClass and i.HospitalID=d.HospitalID),d.HospitalID,
                    d.PerformDept,'PerformDeptName'=(select DeptName from G_B_Dept gd where gd.DeptID=d.PerformDept and gd.HospitalID=d.HospitalID),m.OrderDept,'OrderDeptName'=(select DeptName from G_B_Dept gd where gd.DeptID=m.OrderDept and gd.HospitalID=m.HospitalID),
                    'PharmacologyFlag'=(select case when Pharmacology='0101' then '1' else '0' end from Drug_Master_Info m where m.DrugCode=d.PriceCode and m.HospitalID=d.HospitalID)
                    from obill_recipe_Master m inner join oBill_Recipe_Detail d on m.VisitNo=d.VisitNo and m.RecipeNo=d.RecipeNo and m.HospitalID=d.HospitalID and m.oBillID=d.oBillID 
                    inner join obill_master om on m.obillId=om.oBillId and m.HospitalID=om.HospitalID 
                    inner join obill_Invoice i on m.oBillID=i.oBillID and m.InvoiceNo=i.InvoiceNo and m.HospitalID=i.HospitalID 
                    where d.VisitNo='" + SqlText(VisitNo) + @"' and d.HospitalID='" + SqlText(HospitalID) + @"' and i.FeeFlag=1 and i.RefundoBillID is null ";
            try
            {
                dt = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人处方明细信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                              + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人处方明细信息出错:" + ex.Message.ToString());
            }
            finally
            {
                
            }
            return dt;
        }
        #endregion

        #region 获取病人医嘱信息-门诊
        /// <summary>
        /// 获取病人医嘱信息-门诊
        /// </summary>
        /// <param name="VisitNo"></param>
        /// <returns></returns>
        public System.Data.DataTable GetPatOrder(string VisitNo, string PatientID, string HospitalID)
        {
            System.Data.DataTable dt = null;
            string strSQL = "";
            // Returns every order with OrderFlag '3' for the visit and hospital. In the Dosage
            // CASE, SQL Server gives the whole column the higher-precedence type real. The
            // decimal(6,2) branch is rounded to two places but still comes back as real. A value
            // of 10000 or more overflows decimal(6,2) and fails the query.
            strSQL = @"select OrderClass,'ClassName'=(select ClassName from G_B_Clinic_Class g where g.ClassCode=o.OrderClass and g.HospitalID=o.HospitalID),OrderText,'Dosage'=case when OrderClass<'D' then cast(Dosage as decimal(6,2)) else cast(Dosage as real) end,
                    DosageUnit,Administration,Frequecy,FreqDesc,'OrderDeptName'=(select DeptName from G_B_Dept d where d.DeptID=o.Dept and d.HospitalID=o.HospitalID),Dept,
                    'DoctorName'=(select Name from G_B_Worker w where w.WorkerID=Doctor and w.HospitalID=o.HospitalID),Doctor
                    from oDoct_Order o where o.VisitNo='" + SqlText(VisitNo) + @"' and o.OrderFlag='3' and o.HospitalID='" + SqlText(HospitalID) + @"'";
            try
            {
                dt = CBase.myDataTable(strSQL);
            }
            catch (Exception ex)
            {
                log.Error("错误日志:\n获取病人处方明细信息出错，错误信息:" + ex.Message.ToString() + "\n"
                                              + InnerText(ex) + "\n"
     + "操作时间:" + DateTime.Now);
                throw new Exception("获取病人处方明细信息出错:" + ex.Message.ToString());
            }
            finally
            {
                
            }
            return dt;
        }
        #endregion
    }

}
