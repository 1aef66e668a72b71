/*
 * Exercises the hospital business layer against one shared database. A collection fixture creates
 * that database, points the ConnectionString app setting at it and seeds a hospital and a card.
 * Each test inserts its own rows through Db.Exec and calls a PrintModel, PatMrService,
 * RegistAppoint, DBSelect, PageStyle, AutoCompleteData, CommonData, SystemLog or Security method.
 * It then checks the result or reads the table back with Db.Scalar. The database is never reset
 * between tests, so tests use distinct HospitalID, patient and code values to keep their rows
 * apart. One test swaps CBase.strConn and restores it in a finally block.
 */
using System;
using System.Collections;
using System.Data;
using System.Net;
using BLL;
using BLL.PrintModel;
using DAL;
using Example;
using Xunit;

namespace Hospital.Tests
{
    /// <summary>One HIS database for the tests: hospital 1 (code H001) and patient 1001 with card C100.</summary>
    public class HospitalDb
    {
        /// <summary>
        /// Path of the database file made by Db.Create; tests pass it to Db.Exec and Db.Scalar.
        /// </summary>
        public readonly string File;

        /// <summary>
        /// Runs once for the whole collection, so the hospital and card rows inserted here are seen
        /// by every test and must not be inserted again by them.
        /// </summary>
        public HospitalDb()
        {
            File = Db.Create("Hospital");
            // Sets ConnectionString to this file, so code that reads that app setting opens the
            // database seeded here.
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
            // Hospital 1 with code H001 is the UnitCode the appointment tests send; other codes,
            // such as H999, are rejected.
            Db.Exec(File, "insert into G_B_Hospital values ('1','H001','示例医院')");
            // Card C100 belongs to patient 1001 of hospital 1; the booking test expects that
            // patient ID on the stored appointment.
            Db.Exec(File, "insert into Card_Master_Info values ('C100','1001','1')");
        }
    }

    /// <summary>
    /// Ties HospitalDb to classes marked [Collection("Hospital")], so xUnit builds one fixture for
    /// them and does not run them in parallel.
    /// </summary>
    [CollectionDefinition("Hospital")]
    public class HospitalCollection : ICollectionFixture<HospitalDb> { }

    [Collection("Hospital")]
    public class HospitalTests
    {
        private readonly string db;

        /// <summary>
        /// xUnit injects the shared fixture; only its file path is kept.
        /// </summary>
        public HospitalTests(HospitalDb fixture)
        {
            db = fixture.File;
        }

        /// <summary>
        /// Builds an online appointment message with one AboutInfor; only the unit code, outer
        /// appointment ID and card number vary. The patient name contains a single quote, which the
        /// booking test expects to read back unchanged.
        /// </summary>
        private static string Appointment(string unitCode, string aboutId, string cardNo)
        {
            return "<OnlinAboutMes><AboutItems><UnitCode>" + unitCode + "</UnitCode><AboutInfors><AboutInfor><ABOUTID>" + aboutId
                + "</ABOUTID><ABOUTDATE>2024-05-06</ABOUTDATE><HISREGID>R1</HISREGID><TASKTYPE>上午</TASKTYPE><HISDOCID>W7</HISDOCID>"
                + "<INPUTTDATE>2024-05-01 09:00:00</INPUTTDATE><AboutUserInfor><HEALTHNUM>H9</HEALTHNUM><TRUENAME>王'五</TRUENAME><SEX>男</SEX>"
                + "<EMAIL></EMAIL><CARDSTYLE>1</CARDSTYLE><CARDNUM>" + cardNo + "</CARDNUM><TEL>123</TEL><BIRTHDAY>1980-01-02</BIRTHDAY>"
                + "</AboutUserInfor></AboutInfor></AboutInfors></AboutItems></OnlinAboutMes>";
        }

        [Fact]
        public void PrintTemplateIsFoundByTypeAndFeeType()
        {
            Db.Exec(db, "insert into printModel values ('门诊发票','门诊发票A','a.frx','医保','1','1')");
            Assert.Equal("a.frx", PrintModel.GetPrtMPath("门诊发票", "医保", "1"));
        }

        [Fact]
        public void PrintTemplateFallbacks()
        {
            // Three prescription templates: one tied to 医保, one with a NULL fee type, and one for
            // 自费 whose fifth column is '0' instead of '1'.
            Db.Exec(db, "insert into printModel values ('处方','西药处方','x.frx','医保','1','1'),('处方','通用处方','g.frx',NULL,'1','1'),('处方','旧处方','old.frx','自费','0','1')");
            // Although a 自费 row exists, its '0' flag keeps it from matching, so the lookup falls
            // back to the template with the NULL fee type.
            Assert.Equal("g.frx", PrintModel.GetPrtMPath("处方", "自费", "1"));
            // With "2" as the last argument nothing matches, and the result is an empty string,
            // not null.
            Assert.Equal("", PrintModel.GetPrtMPath("处方", "自费", "2"));
            // The ByName lookup matches the name fragment 西药 and still returns x.frx for 公费, a fee
            // type that no row names.
            Assert.Equal("x.frx", PrintModel.GetPrtMPathByName("处方", "西药", "公费", "1"));
            // ByNameFlag finds old.frx, the 自费 row that GetPrtMPath passed over.
            Assert.Equal("old.frx", PrintModel.GetPrtMPathByNameFlag("处方", "旧", "医保", "1"));
            string path = "";
            // GetPrtMPaths returns name,path pairs, each ended by '|', and also sets path through
            // the ref argument. For 医保 only the x.frx row qualifies; the NULL-fee template is not
            // added.
            Assert.Equal("西药处方,x.frx|", PrintModel.GetPrtMPaths("处方", "医保", ref path, "1"));
            Assert.Equal("x.frx", path);
            // For 公费 two pairs come back. The '|' separators are counted: the result splits into
            // three parts, the last one empty.
            Assert.Equal(2, PrintModel.GetPrtMPaths("处方", "公费", ref path, "1").Split('|').Length - 1);
        }

        [Fact]
        public void PrintTemplateLookupLeavesTheDatabaseWritable()
        {
            Db.Exec(db, "insert into printModel values ('病历','病历A','b.frx','医保','1','1')");
            Assert.Equal("b.frx", PrintModel.GetPrtMPathByName("病历", "病历", "医保", "1"));
            SystemLog.WriteSystemLog("提示", "after print", "", "6");
            Assert.Equal(1L, Db.Scalar(db, "select count(*) from LOG_System_Temp where HospitalID='6'"));
        }

        [Fact]
        public void PrintOrderCountsTheTimesGivenOnThePrintDay()
        {
            // Reference rows for hospital 5: administration 口服 of class 长期, drug M1, a nation, and
            // patient P5 in bed 3-12, born on the last day of a year.
            Db.Exec(db, "insert into G_S_Administration values ('口服','长期'); insert into Clinic_Item values ('A','M1','阿莫西林','5'); insert into G_S_Nation values ('01','汉族');"
                + " insert into Pat_Master_Info values ('P5','张三','男','2000-12-31','01','5'); insert into Pat_In_Hospital values ('P5',1,'3-12','5')");
            // Four long-term orders for P5 with different start times, schedules and durations;
            // GetPrintOrder counts, for each order, its times that fall on the print day.
            Db.Exec(db, "insert into Pat_Order (PatientID,AdmissionID,OrderNo,OrderSubNo,OrderClass,OrderCode,Administration,Schedule,FreqCounter,FreqInterval,FreqIntervalUnit,StartDate,Duration,DurationUnit,HospitalID) values"
                + " ('P5',1,1,1,'A','M1','口服','08-12-16',NULL,NULL,NULL,'2024-05-01 09:00:00',NULL,NULL,'5'),('P5',1,2,1,'A','M1','口服','08-12-16',NULL,NULL,NULL,'2024-05-02 10:00:00',NULL,NULL,'5'),"
                + " ('P5',1,3,1,'A','M1','口服','',1,8,'小时','2024-05-01 10:00:00',1,'日','5'),('P5',1,4,1,'A','M1','口服','08',NULL,NULL,NULL,'2024-04-20 08:00:00',3,'日','5')");
            // Runs before P6's order exists, with empty patient and admission arguments.
            DataTable dt = PrintModel.GetPrintOrder("长期", "2024-05-02 15:30", "", "", "5", "1");
            // The expected counts, in insertion order, are 3, 2, 1 and 0. The order that started
            // the day before keeps all three of 08-12-16. The order starting at 10:00 on the print
            // day keeps 12 and 16. The one-day 8-hourly order gives 1. The order whose three-day
            // duration ended before the print day gives 0.
            Assert.Equal(new[] { 3, 2, 1, 0 }, Array.ConvertAll(dt.Select(), r => Convert.ToInt32(r["TimeCount"])));
            // Age is a long computed against today. For a birth on a year's last day, the birthday
            // this year is reached only on that day. In year Y the expected age is therefore
            // Y-2001 until that day and Y-2000 on it.
            Assert.Equal(new object[] { "阿莫西林", "3-12", "汉族", DateTime.Now.Year - (DateTime.Now.Date < new DateTime(DateTime.Now.Year, 12, 31) ? 2001L : 2000L) }, new[] { dt.Rows[0]["ClinicName"], dt.Rows[0]["RoomBedNo"], dt.Rows[0]["NationName"], dt.Rows[0]["Age"] });
            // An order for another patient, P6, so that the next call has a row it must filter
            // out.
            Db.Exec(db, "insert into Pat_Order (PatientID,AdmissionID,OrderNo,OrderSubNo,OrderClass,OrderCode,Administration,Schedule,StartDate,HospitalID) values ('P6',1,5,1,'A','M1','口服','08','2024-05-01 08:00:00','5')");
            // Restricting to P5 and admission 1 returns exactly the four P5 orders.
            Assert.Equal(4, PrintModel.GetPrintOrder("长期", "2024-05-02 15:30", "P5", "1", "5", "1").Rows.Count);
        }

        [Fact]
        public void NurseOrderPrintDescribesEachDrugWithItsOwnDosage()
        {
            // Administration 静滴 has an empty class, and all three drugs belong to hospital 11.
            Db.Exec(db, "insert into G_S_Administration values ('静滴',''); insert into Clinic_Item values ('A','G1','葡萄糖','11'),('A','Q1','青霉素','11'),('A','V1','维生素C','11')");
            // Order 1 has two sub-orders, 葡萄糖 and 青霉素, and order 2 has one drug, so the
            // description should group the drugs by order.
            Db.Exec(db, "insert into Pat_Order (PatientID,AdmissionID,OrderNo,OrderSubNo,OrderClass,OrderCode,Dosage,DosageUnit,Administration,Schedule,StartDate,HospitalID) values"
                + " ('P11',1,1,1,'A','G1',250,'ml','静滴','08','2009-01-20 08:00:00','11'),('P11',1,1,2,'A','Q1',2,'g','静滴','08','2009-01-20 08:00:00','11'),('P11',1,2,1,'A','V1',1,'片','静滴','08','2009-01-20 08:00:00','11')");
            // The XML joins the sub-orders of one order into a single 医嘱描述 element. Each drug is
            // followed by its own dosage, its unit and the literal characters \r\n, which are
            // escaped backslashes and not a line break.
            string xml = PrintModel.GetXmlInurseOrderss("");
            Assert.Contains("<医嘱描述>葡萄糖   250   ml   \\r\\n青霉素   2   g   \\r\\n</医嘱描述>", xml);
            Assert.Contains("<医嘱描述>维生素C   1   片   \\r\\n</医嘱描述>", xml);
        }

        [Fact]
        public void PrintSampleXmlIsFilledFromTheHospitalsConfiguration()
        {
            // Invoice classes 01 and 02; only 西药费 belongs to hospital 1.
            Db.Exec(db, "insert into G_B_obill_invoice_class values ('01','西药费','1'),('02','检查费','2')");
            string xml = PrintModel.GetXmlInVoice("Invoice", "1");
            // Each invoice class of the hospital is filled with the sample value 3456.78, so 检查费
            // of hospital 2 must be absent.
            Assert.Contains("<西药费>3456.78</西药费>", xml);
            Assert.DoesNotContain("检查费", xml);
            // The type name must match exactly: "invoice" in lower case yields an empty string.
            Assert.Equal("", PrintModel.GetXmlInVoice("invoice", "1"));

            // Insurance fields Dec01 and Str01 for the 城镇 insurance type of hospital 1.
            Db.Exec(db, "insert into Insurance_VS_Field values ('城镇','统筹','Dec01','1'),('城镇','备注','Str01','1')");
            Db.Exec(db, "insert into Insurance_Worker_Class values ('在职','1')");
            xml = PrintModel.GetXmloBillInsurMaster("1");
            // Element names combine insurance, worker class and field as 接口_城镇_在职_统筹 with value 0;
            // the Str01 field 备注 is left out.
            Assert.Contains("<接口_城镇_在职_统筹>0</接口_城镇_在职_统筹>", xml);
            Assert.DoesNotContain("备注", xml);
        }

        [Fact]
        public void MedicalRecordXmlBecomesHtml()
        {
            // The headstring holds escaped markup for a title and a subtitle. The body has a
            // titled div, an input with a unit and a select with text, each of which MrXml2Html
            // turns into HTML.
            string mr = "<emrtextdoc><headstring>&lt;h&gt;&lt;t&gt;入院记录&lt;/t&gt;&lt;x/&gt;&lt;s&gt;内科&lt;/s&gt;&lt;/h&gt;</headstring>"
                + "<body><div title=\"主诉\">发热3天</div><input unit=\"℃\"/><select text=\"阴性\"/></body></emrtextdoc>";
            // XMLContent is passed as parameter @p0, so the markup is stored unchanged.
            Db.Exec(db, "insert into MR_File_Index (PatientID,AdmissionID,VisitNo,MRClass,MRThemeClass,XMLContent,HospitalID) values ('1001','1','+','7','入院记录',@p0,'1')", mr);
            // GetMrXml returns the stored XML exactly as inserted.
            Assert.Equal(mr, PatMrService.GetMrXml("1001", "1", "7", "入院记录", "+", "1"));
            // The HTML is decoded before the checks, so they compare plain markup.
            string html = WebUtility.HtmlDecode(PatMrService.MrXml2Html("1001", "1", "7", "入院记录", "+", "1"));
            Assert.Contains("<h3>入院记录</h3>", html);
            Assert.Contains("<div style=\"text-align:center;\">内科</div>", html);
            // The div title becomes an h3 heading before its text. The input's unit and the
            // select's text follow as plain text.
            Assert.Contains("<h3>主诉</h3><p/>发热3天<p />℃阴性</div>", html);
        }

        [Fact]
        public void MedicalRecordRules()
        {
            // Two records share the same key and differ only in content, so the lookup has to
            // choose between them.
            Db.Exec(db, "insert into MR_File_Index (PatientID,AdmissionID,VisitNo,MRClass,MRThemeClass,XMLContent,HospitalID) values ('1002','0','V1','2','门诊病历','<a/>','1'),('1002','0','V1','2','门诊病历','<b/>','1')");
            // an outpatient record is also found under its old theme name; the first by SerialNo wins
            Assert.Equal("<a/>", PatMrService.GetMrXml("1002", "0", "2", "门诊病人病历", "V1", "1"));
            // A theme that has no record gives an empty string.
            Assert.Equal("", PatMrService.GetMrXml("1002", "0", "2", "门诊其他", "V1", "1"));
            // For a patient with no record of the class, the HTML carries a message naming the
            // theme instead of throwing.
            Assert.Contains("该病人没有类别为入院记录的病历", WebUtility.HtmlDecode(PatMrService.MrXml2Html("9999", "1", "7", "入院记录", "+", "1")));
        }

        [Fact]
        public void AppointmentIsBookedFromTheOnlineXml()
        {
            // A booked item replies with result code 0 and ABOUTID state 1.
            string reply = RegistAppoint.InsertRegistAppoint(Appointment("H001", "A1", "C100"));
            Assert.Contains("<result code=\"0\" desc=\"\"></result><Method>2</Method><AboutInfors><ABOUTID State=\"1\">A1</ABOUTID></AboutInfors>", reply);
            // The stored row has the card's patient, the date as yyyyMMdd and the name with its
            // quote intact.
            Assert.Equal("1001|20240506|王'五", Db.Scalar(db, "select PatientID||'|'||AppointVisitDate||'|'||TrueName from Regist_Appoint where OuterAppointNo='A1'"));
        }

        [Fact]
        public void AppointmentErrorPaths()
        {
            // XML that cannot be loaded gives result code 2, and an unknown UnitCode gives code 1.
            Assert.Contains("<result code=\"2\" desc=\"加载XML失败", RegistAppoint.InsertRegistAppoint("<OnlinAboutMes>"));
            Assert.Contains("<result code=\"1\" desc=\"注册机构ID在HIS中没有对应的机构信息\">", RegistAppoint.InsertRegistAppoint(Appointment("H999", "A2", "C100")));
            // The appointment rejected for its unit code leaves no row behind.
            Assert.Equal(0L, Db.Scalar(db, "select count(*) from Regist_Appoint where OuterAppointNo='A2'"));
            // an unknown card books for patient 0
            Assert.Contains("<ABOUTID State=\"1\">A3</ABOUTID>", RegistAppoint.InsertRegistAppoint(Appointment("H001", "A3", "NOCARD")));
            Assert.Equal(0L, Db.Scalar(db, "select PatientID from Regist_Appoint where OuterAppointNo='A3'"));
            // an item that can't be read is reported as failed after the ones booked
            string reply = RegistAppoint.InsertRegistAppoint(Appointment("H001", "A4", "C100").Replace("</AboutInfors>", "<AboutInfor><ABOUTID>A5</ABOUTID></AboutInfor></AboutInfors>"));
            // The reply keeps item order: the booked A4 comes first, then the unreadable A5 with
            // state 0 and extra attributes on its ABOUTID.
            Assert.Matches("<ABOUTID State=\"1\">A4</ABOUTID><ABOUTID State=\"0\"[^>]*>A5</ABOUTID>", reply);
            // GetAppointState reports unparsable input the same way, with code 2.
            Assert.Contains("<result code=\"2\"", RegistAppoint.GetAppointState("not xml"));
        }

        [Fact]
        public void AppointmentStatesAreReported()
        {
            Db.Exec(db, "insert into G_B_Hospital values ('2','H002','分院')");
            // AppointFlag values 9, 3 and 1 for branch hospital 2, each with its own visit date.
            Db.Exec(db, "insert into Regist_Appoint (AppointVisitDate,AppointFlag,HospitalID,OuterAppointNo) values ('20240101',9,'2','S9'),('20240102',3,'2','S3'),('20240103',1,'2','S1')");
            string reply = RegistAppoint.GetAppointState("<ClinicalDocument><UnitCode>H002</UnitCode></ClinicalDocument>");
            // Flag 9 becomes STATE 1 with CANCEL elements, dated from AppointVisitDate reformatted
            // with dashes.
            Assert.Contains("<AboutInfor ABOUTID=\"S9\" STATE=\"1\"><CANCELDATE>2024-01-01</CANCELDATE><CANCELNAME>系统</CANCELNAME><CANCELNOTE>过期</CANCELNOTE></AboutInfor>", reply);
            // Flag 3 becomes STATE 2 with the visit date, and flag 1 becomes STATE 3 with no child
            // elements.
            Assert.Contains("<AboutInfor ABOUTID=\"S3\" STATE=\"2\"><VISITDATE>2024-01-02</VISITDATE></AboutInfor>", reply);
            Assert.Contains("<AboutInfor ABOUTID=\"S1\" STATE=\"3\"></AboutInfor>", reply);
        }

        [Fact]
        public void SelectBuilderQueriesWithConditionsAndOrder()
        {
            Db.Exec(db, "insert into Drug_name (DrugCode,DrugName,HospitalID) values ('S1','阿莫西林','5'),('S2','布洛芬','5'),('S3','头孢','6')");
            // Tables, columns and conditions are joined into one SELECT. False orders by DrugCode
            // descending, so S2 comes before S1.
            DataTable dt = DBSelect.SeletDataTable(new[] { "Drug_name" }, new[] { "DrugCode", "DrugName" }, new ArrayList { "HospitalID='5'" }, "DrugCode", false);
            Assert.Equal(new object[] { "S2", "S1" }, new[] { dt.Rows[0]["DrugCode"], dt.Rows[1]["DrugCode"] });
            // DataRows returns the count of matching rows, here the two hospital-5 drugs.
            Assert.Equal(2, DBSelect.DataRows("Drug_name", new[] { "DrugCode" }, new ArrayList { "HospitalID='5'" }));
            // SeletTable hands back an open reader, which the using block disposes.
            using (IDataReader reader = DBSelect.SeletTable("Drug_name", new[] { "DrugName" }, new ArrayList { "DrugCode='S3'" }))
            {
                Assert.True(reader.Read());
                Assert.Equal("头孢", reader["DrugName"]);
            }
            // Conditions are joined with " and " after " where ".
            Assert.Equal("Select a,b from T1,T2 where x=1 and y=2", DBSelect.GetSqlByCondition(new[] { "T1", "T2" }, new[] { "a", "b" }, new ArrayList { "x=1", "y=2" }));
            // An empty condition list drops the where clause entirely.
            Assert.Equal("Select a from T1", DBSelect.GetSqlByCondition(new[] { "T1" }, new[] { "a" }, new ArrayList()));
        }

        [Fact]
        public void PageStyleReadsOnePageAndShowsThePager()
        {
            Db.Exec(db, "insert into Drug_name (DrugCode,DrugName,HospitalID) values ('P1','a','7'),('P2','b','7'),('P3','c','7'),('P4','d','7'),('P5','e','7')");
            // "CN" selects the wording of the pager text checked below.
            PageStyle page = new PageStyle("CN");
            // OrderType 1 sorts descending. Five rows P5..P1 at two per page put P3 and P2 on page
            // 2.
            CommonQuery query = new CommonQuery { TableName = "Drug_name", ReturnFields = "DrugCode", Where = "HospitalID='7'", Orderfld = "DrugCode", OrderType = 1, PageSize = 2, PageIndex = 2 };
            DataTable dt = page.GetList(query);
            Assert.Equal(new object[] { "P3", "P2" }, new[] { dt.Rows[0]["DrugCode"], dt.Rows[1]["DrugCode"] });
            // GetList also sets TotalRecord to the full match count, not just the page size.
            Assert.Equal(5, page.TotalRecord);
            string pager = page.GetShowPageStr("2", 1, 5);
            // Five records at two per page round up to three pages.
            Assert.StartsWith("第2页/共3页&nbsp;&nbsp;第每2条/共5条", pager);
            Assert.Contains("<b>2</b>", pager);
            // The current page is bold, and the next-page link calls ExecSearch with page 3.
            Assert.Contains("onclick=\"ExecSearch(3)\">下一页</a>", pager);
        }

        [Fact]
        public void PageStyleGivesAnEmptyPageWhenTheQueryFails()
        {
            PageStyle page = new PageStyle("EN");
            // A query on a missing table does not throw: GetList returns an empty table and
            // TotalRecord stays 0.
            DataTable dt = page.GetList(new CommonQuery { TableName = "NoSuchTable", ReturnFields = "x", Where = "", Orderfld = "x", PageSize = 10, PageIndex = 1 });
            Assert.Equal(0, dt.Rows.Count);
            Assert.Equal(0, page.TotalRecord);
        }

        [Fact]
        public void DrugAutocompleteDataBecomesJavascript()
        {
            // The drug name contains double quotes, which CreateJsData drops so the JavaScript
            // string literal stays well formed.
            Db.Exec(db, "insert into Drug_name (DrugCode,DrugName,PhoneticCode,HospitalID) values ('Q1','维生素\"C\"','WSS','8')");
            string name = "";
            // The ref argument receives the JavaScript variable name.
            DataSet ds = AutoCompleteData.Drug_name(ref name);
            Assert.Equal("drug_name", name);
            // Narrowed to Q1 because other tests in this database also insert Drug_name rows.
            DataView view = new DataView(ds.Tables[0], "DrugCode='Q1'", "", DataViewRowState.CurrentRows);
            string js = AutoCompleteData.CreateJsData(name, view.ToTable());
            // Every column becomes a quoted property, NULL values as empty strings, and each row
            // becomes an object inside a var array.
            Assert.Equal("var drug_name = [ \r\n    { DrugCode : \"Q1\" , DrugName : \"维生素C\" , SerialNo : \"\" , DrugSTDCode : \"\" , ManufacturerID : \"\" , PhoneticCode : \"WSS\" , WangCode : \"\" , HospitalID : \"8\" }\r\n];\r\n\r\n", js);
            Db.Exec(db, "insert into G_S_Diagnosis values ('J11','流感','LG','')");
            Assert.Equal("J11", AutoCompleteData.diagnosis(ref name).Tables[0].Rows[0]["DiagnosisCode"]);
        }

        [Fact]
        public void FeeTypesAreJoinedToTheirInsuranceType()
        {
            Db.Exec(db, "insert into G_B_Fee_Type (FeeType,PriceFlag,HospitalID) values ('医保','1','3'),('自费','0','3')");
            // The insurance rows list fee types between commas. The third column is NULL for 城镇职工
            // and '1' for 商业保险.
            Db.Exec(db, "insert into G_S_InsuranceType values ('城镇职工',',医保,公费,',NULL,'3'),('商业保险',',自费,','1','3')");
            DataTable dt = CommonData.GetFeeTypeInur(new ArrayList { "G_B_Fee_Type.HospitalID='3'" }, "G_B_Fee_Type.FeeType", true);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("城镇职工", dt.Select("FeeType='医保'")[0]["InsuranceType"]);
            // 自费 still comes back, with DBNull as its insurance type, even though the 商业保险 row
            // lists it.
            Assert.Equal(DBNull.Value, dt.Select("FeeType='自费'")[0]["InsuranceType"]);
        }

        [Fact]
        public void SystemAndTableLogsAreWritten()
        {
            SystemLog.WriteSystemLog("错误", "it's broken", "memo", "4");
            // The quote in the message is stored unchanged, and OperDate is filled in.
            Assert.Equal("it's broken", Db.Scalar(db, "select LOGVALUE from LOG_System_Temp where HospitalID='4' and OperDate is not null"));
            SystemLog.WriteTableLog("Pat_Master_Info", "修改", "1001", "1", "+", "张三", "a", "b", "", "admin", "127.0.0.1", "4");
            // WriteTableLog stores the old and new values side by side in Log_Info_Temp.
            Assert.Equal("a>b", Db.Scalar(db, "select OldValue||'>'||NewValue from Log_Info_Temp where HospitalID='4'"));
        }

        [Fact]
        public void SystemLogFallsBackToAFileWhenTheDatabaseFails()
        {
            string file = AppDomain.CurrentDomain.BaseDirectory + "logError.txt";
            string conn = CBase.strConn;
            // A path that cannot be opened makes the log insert fail.
            CBase.strConn = "Data Source=/nonexistent/dir/his.db";
            try
            {
                SystemLog.WriteSystemLog("错误", "lost", "", "4");
            }
            finally
            {
                // Restores the shared connection string so later tests in the collection still
                // reach the database.
                CBase.strConn = conn;
            }
            // The failed statement's SQL text is written to logError.txt in the base directory,
            // encoded as GB2312.
            Assert.Contains("insert into LOG_System_Temp", System.IO.File.ReadAllText(file, System.Text.Encoding.GetEncoding("GB2312")));
        }

        [Fact]
        public void DesEncryptsAndDecrypts()
        {
            string cipher = Security.DesEncrypt("病人1001");
            // The cipher is uppercase hex in 16-character groups, one 8-byte DES block per group.
            Assert.Matches("^([0-9A-F]{16})+$", cipher);
            Assert.Equal("病人1001", Security.DesDecrypt(cipher));
            // Eight hex digits are only 4 bytes, not a whole DES block, so decryption throws.
            Assert.ThrowsAny<Exception>(() => Security.DesDecrypt("00112233"));
        }
    }
}
