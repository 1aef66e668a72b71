-- GatherBLL (hospital data gathering): tables of the gathering jobs; dates are text 'yyyy-MM-dd HH:mm:ss'
CREATE TABLE G_B_Hospital (HospitalID TEXT, HospitalCode TEXT, HospitalName TEXT);
CREATE TABLE G_B_Dept (DeptID TEXT, DeptName TEXT, ClinicDeptID TEXT, HospitalID TEXT);
CREATE TABLE G_S_ClinicDept (ClinicDeptID TEXT, ClinicDeptName TEXT);
CREATE TABLE G_B_Worker (WorkerID TEXT, Name TEXT, HospitalID TEXT);
CREATE TABLE G_S_CertificateClass (CertificateClassName TEXT, CertificateClassNo TEXT);
CREATE TABLE G_S_DiagType (DiagTypeCode TEXT, DiagTypeName TEXT);
CREATE TABLE G_S_Diagnosis (DiagnosisCode TEXT, DiagnosisName TEXT);
CREATE TABLE G_B_Clinic_Class (ClassCode TEXT, ClassName TEXT, HospitalID TEXT);
CREATE TABLE G_B_recipe_Class (ClassCode TEXT, ClassName TEXT, HospitalID TEXT);
CREATE TABLE G_B_ibill_invoice_class (ClassCode TEXT, ClassName TEXT, HospitalID TEXT);
CREATE TABLE G_B_obill_invoice_class (ClassCode TEXT, ClassName TEXT, HospitalID TEXT);
CREATE TABLE G_B_Lis_Specimen (SpecimenCode TEXT, SpecimenName TEXT, HospitalID TEXT);
CREATE TABLE Pat_Master_Info (PatientID TEXT, OutpNo TEXT, InpNo TEXT, Name TEXT, enName TEXT, Sex TEXT, Birthday TEXT, Nation TEXT, BloodType TEXT,
  CertificateClass TEXT, CertificateNo TEXT, Marriage TEXT, HospitalID TEXT);
CREATE TABLE Pat_Extension_Info (PatientID TEXT, organization TEXT, Address TEXT, MobilePhone TEXT, GeneticDisease TEXT, Allergic TEXT, HospitalID TEXT);
CREATE TABLE Card_Master_Info (CardNo TEXT, PatientID TEXT, CardFlag INTEGER, UsageFlag TEXT, HospitalID TEXT);
CREATE TABLE Pat_Collect_Log (PatientID TEXT, AdmissionID TEXT, VisitNo TEXT, CollectUID TEXT, CollectDate TEXT, OutInFlag INTEGER, Memo TEXT, HospitalID TEXT);
CREATE TABLE MR_File_Index (SerialNo INTEGER PRIMARY KEY, PatientID TEXT, AdmissionID TEXT, VisitNo TEXT, MRClass TEXT, MRThemeClass TEXT, XMLContent TEXT, HospitalID TEXT);
-- inpatients
CREATE TABLE Pat_Admission_Info (PatientID TEXT, AdmissionID INTEGER, InpNo TEXT, Cost REAL, Fee REAL, FeeType TEXT, AdmissionType TEXT, AdmissionAim TEXT,
  AdmissionCondition TEXT, AdmissionDate TEXT, AdmissionDept TEXT, DischargeDate TEXT, DischargeDept TEXT, DischargeMethod TEXT, AttendDoctor TEXT, HospitalID TEXT);
CREATE TABLE Pat_Diagnosis (PatientID TEXT, AdmissionID INTEGER, DiagnosisType TEXT, DiagnosisDesc TEXT, DiagnosisCode TEXT, DiagnosisDate TEXT, TreatDay INTEGER,
  TreatResult TEXT, OperTreatFlag INTEGER, HospitalID TEXT);
CREATE TABLE Pat_Order (PatientID TEXT, AdmissionID INTEGER, OrderNo INTEGER, OrderSubNo INTEGER, RepeatFlag TEXT, OrderClass TEXT, OrderCode TEXT, OrderDesc TEXT,
  Dosage REAL, DosageUnit TEXT, Administration TEXT, Frequency TEXT, Schedule TEXT, StartDate TEXT, StopDate TEXT, OrderDept TEXT, Doctor TEXT, StopDoctor TEXT, HospitalID TEXT);
CREATE TABLE Drug_Dispense (PatientID TEXT, VisitID INTEGER, OrderNo INTEGER, OrderSubNo INTEGER, DrugCode TEXT, DispenseAmount REAL, DispenseDate TEXT,
  DispenseOper TEXT, OperDate TEXT, HospitalID TEXT);
CREATE TABLE Drug_ReDispense (PatientID TEXT, VisitID INTEGER, OrderNo INTEGER, OrderSubNo INTEGER, DispenseAmount REAL, DispenseDate TEXT, HospitalID TEXT);
CREATE TABLE Pat_Cost_Detail (PatientID TEXT, AdmissionID INTEGER, ItemNo INTEGER, PriceClass TEXT, PriceCode TEXT, PriceName TEXT, PriceSpec TEXT, Price REAL,
  Amount REAL, PackageAmount REAL, PackageUnit TEXT, Unit TEXT, Cost REAL, Fee REAL, InpInvoicClass TEXT, OrderDept TEXT, PerformDept TEXT, BillDate TEXT,
  InvoiceNo TEXT, HospitalID TEXT);
CREATE TABLE Price_List (Class TEXT, Code TEXT, Specification TEXT, Unit TEXT, Price REAL, StartDate TEXT, StopDate TEXT, HospitalID TEXT);
CREATE TABLE Pat_Cost_Settle_Master (InvoiceNo TEXT, PatientID TEXT, AdmissionID INTEGER, SettleDate TEXT, FeeFlag INTEGER, Cost REAL, HospitalID TEXT);
CREATE TABLE Pat_Cost_Settle_Detail (InvoiceNo TEXT, FeeClassName TEXT, Fee REAL, HospitalID TEXT);
CREATE TABLE Drug_Master_Info (DrugCode TEXT, Pharmacology TEXT, HospitalID TEXT);
-- examinations and lab tests
CREATE TABLE Exam_Apply (ExamNo TEXT, ExamClass TEXT, ExamSubClass TEXT, PerformDept TEXT, Reporter1 TEXT, ReportDate TEXT, ExamUID TEXT, PatientID TEXT,
  AdmissionID INTEGER, VisitNo TEXT, ResultFlag INTEGER, BillFlag TEXT, HospitalID TEXT);
CREATE TABLE Exam_Report (ExamNo TEXT, ExamReport TEXT, ReportPath TEXT, HospitalID TEXT);
CREATE TABLE Exam_Item (ExamNo TEXT, ExamItem TEXT, HospitalID TEXT);
CREATE TABLE Lis_Apply (LisNo TEXT, Modality TEXT, LisAim TEXT, Specimen TEXT, PerformDept TEXT, Reporter TEXT, ReportDate TEXT, LabReoprt TEXT, ExamUID TEXT,
  ReportPath TEXT, PatientID TEXT, AdmissionID INTEGER, VisitNo TEXT, ResultFlag INTEGER, BillFlag TEXT, HospitalID TEXT);
CREATE TABLE Lis_Item (LisNo TEXT, ItemName TEXT, HospitalID TEXT);
CREATE TABLE MEDICAL_APPLY (checkid TEXT, oPatientID TEXT, Status INTEGER, HospitalID TEXT);
-- outpatients
CREATE TABLE Regist_Visit (VisitNo TEXT, RegistID TEXT, RegistDate TEXT, TimeSlice TEXT, SerialNo INTEGER, PatientID TEXT, PatientName TEXT, Sex TEXT,
  Birthday TEXT, Age TEXT, FeeType TEXT, Dept TEXT, DeptSpecial TEXT, Doctor TEXT, VisitDate TEXT, BeginVisitDate TEXT, EndVisitDate TEXT,
  FirstVisitFlag TEXT, EmergencyFlag TEXT, RegistOperDate TEXT, RegistStatus INTEGER, HospitalID TEXT);
CREATE TABLE oDoct_Diag (VisitNo TEXT, DiagNo INTEGER, DiagDesc TEXT, DiagCode TEXT, Doctor TEXT, Dept TEXT, HospitalID TEXT);
CREATE TABLE oDoct_Order (VisitNo TEXT, PatientID TEXT, RecipeNo INTEGER, OrderNo INTEGER, OrderSubNo INTEGER, OrderClass TEXT, OrderCode TEXT, OrderText TEXT,
  Dosage REAL, DosageUnit TEXT, Administration TEXT, Frequecy TEXT, FreqDesc TEXT, OrderFlag TEXT, Dept TEXT, Doctor TEXT, HospitalID TEXT);
CREATE TABLE oDoct_Fee_Detail (VisitNo TEXT, PatientID TEXT, RecipeNo INTEGER, RecipeSubNo INTEGER, OrderNo INTEGER, OrderSubNo INTEGER, PriceClass TEXT,
  Amount REAL, HospitalID TEXT);
CREATE TABLE oBill_Master (oBillID TEXT, PatientID TEXT, FeeDate TEXT, HospitalID TEXT);
CREATE TABLE oBill_Invoice (oBillID TEXT, InvoiceNo TEXT, FeeFlag INTEGER, CostSourceFlag INTEGER, RefundoBillID TEXT, Cost REAL, Fee REAL, HospitalID TEXT);
CREATE TABLE oBill_Recipe_Master (oBillID TEXT, VisitNo TEXT, PatientID TEXT, RecipeNo INTEGER, InvoiceNo TEXT, OrderDept TEXT, HospitalID TEXT);
CREATE TABLE oBill_Recipe_Detail (oBillID TEXT, VisitNo TEXT, RecipeNo INTEGER, No INTEGER, PriceClass TEXT, PriceCode TEXT, PriceName TEXT, PriceSpec TEXT,
  Unit TEXT, Price REAL, Amount REAL, ItemSet INTEGER, Cost REAL, Fee REAL, InvoiceClass TEXT, PerformDept TEXT, HospitalID TEXT);
CREATE TABLE Drug_Recipe_Master (RecipeDate TEXT, VisitNo TEXT, RecipeNo INTEGER, PatientID TEXT, oBillID TEXT, OrderDoctor TEXT, DispenseOper TEXT,
  DispenseDate TEXT, RecipeInOut INTEGER, HospitalID TEXT);
CREATE TABLE Drug_Recipe_Detail (RecipeDate TEXT, VisitNo TEXT, RecipeNo INTEGER, ItemNo INTEGER, DrugCode TEXT, DrugName TEXT, Price REAL, Amount REAL,
  ItemSet INTEGER, Cost REAL, Fee REAL, HospitalID TEXT);
CREATE TABLE Drug_ReRecipe_Master (RecipeDate TEXT, VisitNo TEXT, RecipeNo INTEGER, HospitalID TEXT);
-- consultations, referrals, beds
CREATE TABLE Pat_Consultation (PatientID TEXT, AdmissionID INTEGER, RequiredDept TEXT, RequiredDate TEXT, RemoteConFlag INTEGER, HospitalID TEXT);
CREATE TABLE oDoct_Consultation (VisitNo TEXT, RequiredDept TEXT, RequiredDate TEXT, RemoteConFlag INTEGER, HospitalID TEXT);
CREATE TABLE Pat_Referrals (PatientID TEXT, OutInFlag INTEGER, AdmissionID INTEGER, VisitNo TEXT, ApplyDept TEXT, ApplyDate TEXT, HospitalID TEXT);
CREATE TABLE Bed_List (UseFlag INTEGER, BusyFlag INTEGER, HospitalID TEXT);
