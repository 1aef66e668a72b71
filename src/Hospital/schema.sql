-- Hospital (HIS business layer): tables of the BLL's jobs; dates are text 'yyyy-MM-dd HH:mm:ss'
CREATE TABLE G_B_Hospital (HospitalID TEXT, HospitalCode TEXT, HospitalName TEXT);
CREATE TABLE Card_Master_Info (CardNo TEXT, PatientID TEXT, HospitalID TEXT);
CREATE TABLE MR_File_Index (SerialNo INTEGER PRIMARY KEY, PatientID TEXT, AdmissionID TEXT, VisitNo TEXT, MRClass TEXT, MRThemeClass TEXT, XMLContent TEXT, HospitalID TEXT);
CREATE TABLE Regist_Appoint (AppointVisitDate TEXT, RegistID TEXT, TimeSlice TEXT, WorkerID TEXT, PatientID INTEGER, InfoFrom INTEGER, AppointFlag INTEGER,
  AppointOperator TEXT, AppointDate TEXT, HospitalID TEXT, OuterAppointNo TEXT, HealthNum TEXT, TrueName TEXT, Sex TEXT, Email TEXT, CardStyle TEXT,
  CardNum TEXT, Tel TEXT, Birthday TEXT);
CREATE TABLE printModel (PMType TEXT, prtModelName TEXT, PrtMPath TEXT, FeeType TEXT, Flag TEXT, HospitalID TEXT);
CREATE TABLE G_B_obill_invoice_class (ClassCode TEXT, ClassName TEXT, HospitalID TEXT);
CREATE TABLE G_B_ibill_invoice_class (ClassCode TEXT, ClassName TEXT, HospitalID TEXT);
CREATE TABLE G_B_Payment_Type (PaymentType TEXT, HospitalID TEXT);
CREATE TABLE G_B_MR_Fee_Class (ClassCode TEXT, ClassName TEXT, No INTEGER, HospitalID TEXT);
CREATE TABLE G_S_BloodType (BloodType TEXT, usedFlag INTEGER);
CREATE TABLE Insurance_VS_Field (InsuranceType TEXT, DataDesc TEXT, SettleField TEXT, HospitalID TEXT);
CREATE TABLE Insurance_Worker_Class (ClassName TEXT, HospitalID TEXT);
CREATE TABLE G_B_Fee_Type (FeeType TEXT, PriceNumerator REAL, PriceDenominator REAL, PriceFlag TEXT, InvoicePrintFlag TEXT, OutpHandleFlag TEXT,
  InpHandleFlag TEXT, ServerInt INTEGER, HospitalID TEXT);
CREATE TABLE G_S_InsuranceType (InsuranceType TEXT, FeeType TEXT, BIZInsuranceFlag TEXT, HospitalID TEXT);
CREATE TABLE Drug_name (DrugCode TEXT, DrugName TEXT, SerialNo INTEGER, DrugSTDCode TEXT, ManufacturerID TEXT, PhoneticCode TEXT, WangCode TEXT, HospitalID TEXT);
CREATE TABLE G_S_Diagnosis (DiagnosisCode TEXT, DiagnosisName TEXT, PhoneticCode TEXT, WangCode TEXT);
CREATE TABLE LOG_System_Temp (LOGTYPE TEXT, LOGVALUE TEXT, MEMO TEXT, OperDate TEXT, HospitalID TEXT, StepCurrent INTEGER, StepLength INTEGER);
CREATE TABLE Log_Info_Temp (PatientID TEXT, AdmissionID TEXT, VisitNo TEXT, Name TEXT, TableName TEXT, LogType TEXT, OldValue TEXT, NewValue TEXT,
  Memo TEXT, Operator TEXT, OperDate TEXT, ClientIP TEXT, HospitalID TEXT);
CREATE TABLE Pat_Order (PatientID TEXT, AdmissionID INTEGER, OrderNo INTEGER, OrderSubNo INTEGER, RepeatFlag TEXT, OrderClass TEXT, OrderCode TEXT, Dosage REAL,
  DosageUnit TEXT, Administration TEXT, Frequency TEXT, Schedule TEXT, FreqCounter INTEGER, FreqInterval INTEGER, FreqIntervalUnit TEXT, StartDate TEXT,
  Duration INTEGER, DurationUnit TEXT, HospitalID TEXT);
CREATE TABLE G_S_Administration (Administration TEXT, OrderPrnForm TEXT);
CREATE TABLE Clinic_Item (ClinicClass TEXT, ClinicCode TEXT, ClinicName TEXT, HospitalID TEXT);
CREATE TABLE Pat_In_Hospital (PatientID TEXT, AdmissionID INTEGER, RoomBedNo TEXT, HospitalID TEXT);
CREATE TABLE Pat_Master_Info (PatientID TEXT, Name TEXT, Sex TEXT, Birthday TEXT, Nation TEXT, HospitalID TEXT);
CREATE TABLE G_S_Nation (NationCode TEXT, NationName TEXT);
