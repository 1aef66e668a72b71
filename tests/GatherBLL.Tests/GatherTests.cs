/*
 * Integration tests that drive the gathering layer against the database file of the shared
 * GatherDb fixture and parse the returned text as XML. The inpatient, outpatient and
 * chronic-disease documents are built through the CommonGather singleton and checked field by
 * field with XPath. The lower service and DAO singletons are called directly to pin down filtering
 * and error rules. The consultation, gather-list and real-time methods take an XML parameter
 * string and return XML. Rows inserted by one test stay in the shared file, and the static
 * connection string one test changes is put back in a finally block.
 */
using System;
using System.Data;
using System.Xml;
using Example;
using Xunit;

namespace GatherBLL.Tests
{
    [Collection("GatherBLL")]
    public class GatherTests
    {
        /// <summary>
        /// Path of the database file, used only by the Db helper to run raw SQL alongside the code
        /// under test.
        /// </summary>
        private readonly string db;

        public GatherTests(GatherDb fixture)
        {
            db = fixture.File;
        }

        /// <summary>
        /// Drops everything up to and including the first "?&gt;" before parsing, so an XML
        /// declaration never reaches LoadXml. When the text has no "?&gt;", IndexOf gives -1 and
        /// Substring(1) would cut the first character. That is why callers of GetGatherPat prepend
        /// "?&gt;": the index is then 0 and exactly those two characters go.
        /// </summary>
        private static XmlDocument Xml(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text.Substring(text.IndexOf("?>") + 2));
            return doc;
        }

        /// <summary>
        /// Throws NullReferenceException when the XPath matches nothing, so a missing element fails
        /// the test with an error rather than an unequal value.
        /// </summary>
        private static string Text(XmlDocument doc, string xpath)
        {
            return doc.SelectSingleNode(xpath).InnerText;
        }

        [Fact]
        public void InpatientMedicationIsGatheredIntoTheDocument()
        {
            // P1 in hospital 1 with REPL builds the full document, and the assertions reach the
            // patient header, drug, diagnosis, examination, fee and complaint sections.
            XmlDocument doc = Xml(CommonGather.GetInstance().GetiPatXML("P1", "1", "1", "REPL"));
            Assert.Equal("张三", Text(doc, "//recordTarget/patientRole/patient/name"));
            Assert.Equal("1", doc.SelectSingleNode("//Record/Drugs/@Num").Value);
            Assert.Equal("阿莫西林胶囊", Text(doc, "//Record/Drugs/Drug/DrugName"));
            Assert.Equal("15", Text(doc, "//Record/Drugs/Drug/SendAmount"));
            Assert.Equal("口服 tid 一次0.5g", Text(doc, "//Record/Drugs/Drug/DocMes"));
            Assert.Equal("肺炎", Text(doc, "//Record/Medicals/Medical/Level1Attention"));
            Assert.Equal("胸部CT，增强", Text(doc, "//Record/Labors/Labor/LaborName"));
            Assert.Equal("280", Text(doc, "//Record/Pays/Pay/PayTotal"));
            Assert.Contains("发热3天", Text(doc, "//Record/BaseInfo/MainMes"));
            // Age is written as a number with a unit letter: 44Y here, and 2M for P4 below.
            Assert.Equal("44Y", doc.SelectSingleNode("//item[@code='HR02.03.001']/@value").Value);
        }

        [Fact]
        public void InpatientRules()
        {
            // returned in full, or never dispensed: no drugs
            Assert.Equal("0", Xml(CommonGather.GetInstance().GetiPatXML("P2", "1", "1", "REPL")).SelectSingleNode("//Record/Drugs/@Num").Value);
            XmlDocument doc = Xml(CommonGather.GetInstance().GetiPatXML("P4", "1", "1", "REPL"));
            Assert.Equal("0", doc.SelectSingleNode("//Record/Drugs/@Num").Value);
            Assert.Equal("2M", doc.SelectSingleNode("//item[@code='HR02.03.001']/@value").Value);
            // without REPL only the header is written; the collect log keeps one row per stay
            Assert.Null(Xml(CommonGather.GetInstance().GetiPatXML("P4", "1", "1", "ADD")).SelectSingleNode("//component"));
            // The REPL and ADD calls for P4 leave a single log row, so gathering the same stay
            // again does not add a second one.
            Assert.Equal(1L, Db.Scalar(db, "select count(*) from Pat_Collect_Log where PatientID='P4'"));
            // stopped orders are left out
            Assert.Equal(1, PatiMedicService.GetInstance().GetPatOrder("P1", "1", "1").Rows.Count);
            // The using block disposes the fee reader even when an assertion inside it fails.
            using (IDataReader fee = PatiMedicDao.GetInstance().GetPatFee("P1", "1", "1"))
            {
                Assert.True(fee.Read());
                Assert.Equal("西药费", fee["InvoiceName"]);
                Assert.Equal(18.75, Convert.ToDouble(fee["CostDec4"]));
            }
        }

        [Fact]
        public void OutpatientVisitIsGatheredIntoTheDocument()
        {
            // The outpatient call takes the visit number first and the patient ID second, the
            // reverse of the inpatient call.
            XmlDocument doc = Xml(CommonGather.GetInstance().GetoPatXML("V1", "P3", "1", "REPL"));
            Assert.Equal("V1", Text(doc, "//Record/BaseInfo/Regist/VisitNo"));
            Assert.Equal("头孢克肟", Text(doc, "//Record/Drugs/Drug/DrugName"));
            Assert.Equal("2", Text(doc, "//Record/Drugs/Drug/SendAmount"));
            Assert.Equal("门诊待定", Text(doc, "//Record/Medicals/Medical/VisitResult"));
            Assert.Equal("36", Text(doc, "//Record/Pays/Pay/PayTotal"));
            Assert.Contains("咽痛2天", Text(doc, "//Record/BaseInfo/MainMes"));
            // Birthday 2023-12-20 and visit 2024-01-10 are 21 days apart (11 days left in December
            // plus 10 in January), so the age is formatted in days as 21D.
            Db.Exec(db, "insert into Regist_Visit (VisitNo,PatientID,Birthday,VisitDate,HospitalID) values ('V7','P7','2023-12-20','2024-01-10 09:00:00','1')");
            Assert.Equal("21D", PatoMedicService.GetInstance().GetoPatVisit("V7", "P7", "1").Rows[0]["AgeFomat"]);
        }

        [Fact]
        public void OutpatientErrorPaths()
        {
            // an unknown visit has no rows to build the document from
            Assert.Equal(0, PatoMedicDao.GetInstance().GetoPatDrug("V9", "P3", "1").Rows.Count);
            Assert.ThrowsAny<Exception>(() => CommonGather.GetInstance().GetoPatXML("V9", "P3", "1", "REPL"));
            // a failing database: the visit reads as null, the DAO throws its own message
            string conn = DAL.CBase.strConn;
            DAL.CBase.strConn = "Data Source=/nonexistent/dir/his.db";
            try
            {
                // The service swallows the failure and returns null, while the DAO wraps it in an
                // Exception whose message starts with its own prefix.
                Assert.Null(PatoMedicService.GetInstance().GetoPatVisit("V1", "P3", "1"));
                Assert.StartsWith("获取病人药品信息出错:", Assert.Throws<Exception>(() => PatoMedicDao.GetInstance().GetoPatDrug("V1", "P3", "1")).Message);
            }
            finally
            {
                DAL.CBase.strConn = conn;
            }
        }

        [Fact]
        public void ChronicDiseaseDocumentListsTheVisitsDrugs()
        {
            XmlDocument doc = Xml(CommonGather.GetInstance().GetChronicXML("V1", "P3", "op", "1", "示例医院"));
            Assert.Equal("急性上呼吸道感染", Text(doc, "//Record/BaseInfo/Diagnose"));
            Assert.Equal("口服 bid 一次0.1g", Text(doc, "//Record/Drugs/Drug/DocMes"));
        }

        [Fact]
        public void ConsultationPatientsAreListedByDept()
        {
            // With flag 0 the patients are grouped by department, and the code attribute matches
            // the number of patients listed: 2 here, and 1 once a name filter is added.
            XmlDocument doc = Xml(ConsultPatDao.GetConsultPatService("<root><param><flag>0</flag></param></root>"));
            Assert.Equal("2", doc.SelectSingleNode("/result/@code").Value);
            Assert.Equal("外科", doc.SelectSingleNode("//dept/@name").Value);
            // accessNo joins fields with "|": a leading kind, which is 2 for the inpatient P1 and
            // 1 for the outpatient P3, then the patient ID, then fields from the stay or visit.
            Assert.Equal("2|P1|1|1", Text(doc, "//patient[pid='P1']/accessNo"));
            Assert.Equal("1|P3|V1|1", Text(doc, "//patient[pid='P3']/accessNo"));
        }

        [Fact]
        public void ConsultationRulesAndErrors()
        {
            Assert.Equal("1", Xml(ConsultPatDao.GetConsultPatService("<root><param><flag>0</flag><pname>王</pname></param></root>")).SelectSingleNode("/result/@code").Value);
            // A referral row for P1 dated 2024-05-06 must not change the in-date that flag 1
            // reports, which stays at 2024-05-01.
            Db.Exec(db, "insert into Pat_Referrals values ('P1',1,1,NULL,'D01','2024-05-06 10:00:00','1')");
            XmlDocument doc = Xml(ConsultPatDao.GetConsultPatService("<root><param><flag>1</flag></param></root>"));
            Assert.Equal("2024-05-01 08:00:00", Text(doc, "//dept[@code='D01']/patient/indate"));
            // Unparseable input does not throw; the method returns a result element with code 0
            // and a description.
            string error = ConsultPatDao.GetConsultPatService("<root>");
            Assert.Contains("<result code=\"0\" desc=\"传入的XML错误，导致获取会诊病人列表出错", error);
        }

        [Fact]
        public void PatientsToGatherAreListed()
        {
            // Gathering P1 with ADD first makes its ReplFlag read 1 in the type 0 list.
            CommonGather.GetInstance().GetiPatXML("P1", "1", "1", "ADD");
            XmlDocument all = Xml("?>" + ConsultPatDao.GetGatherPat("<root><param><type>0</type></param></root>", "1"));
            Assert.Equal("1", Text(all, "//Pat[PatientID='P1']/ReplFlag"));
            Assert.Equal("44岁", Text(all, "//Pat[PatientID='P1']/Age"));
            // type 1 leaves out the patients gathered already; a date range with no rows gives an empty list
            Assert.Null(Xml("?>" + ConsultPatDao.GetGatherPat("<root><param><type>1</type></param></root>", "1")).SelectSingleNode("//Pat[PatientID='P1']"));
            Assert.Null(Xml("?>" + ConsultPatDao.GetGatherPat("<root><param><sdate>2000-01-01</sdate><edate>2000-12-31</edate></param></root>", "0")).SelectSingleNode("//Pat"));
            Assert.Equal("V1", Text(Xml("?>" + ConsultPatDao.GetGatherPat("<root><param><chs>1</chs></param></root>", "0")), "//Pat/VisAdmiss"));
        }

        [Fact]
        public void RealTimeCountsAreReported()
        {
            // V8 is registered at the current time and the cut-off passed below is one minute
            // later, so the emergency visit falls inside the window.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Db.Exec(db, "insert into Regist_Visit (VisitNo,PatientID,EmergencyFlag,RegistOperDate,RegistStatus,HospitalID) values ('V8','P3','1',@p0,1,'1')", now);
            Db.Exec(db, "insert into Bed_List values (1,1,'1'),(1,0,'1'),(0,0,'1')");
            XmlDocument doc = Xml(ConsultPatDao.GetRealTimeData(DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss"), "1"));
            Assert.Equal("1", Text(doc, "//data[type=12]/count"));
            Assert.Equal("2", Text(doc, "//data[type=22]/count"));
            Assert.Equal("2", Text(doc, "//data[type=31]/count"));
            Assert.Equal("1", Text(doc, "//data[type=32]/count"));
        }

        [Fact]
        public void CommonHelpers()
        {
            // An unknown hospital code yields an empty string, not null.
            Assert.Equal("1", CommonGather.GetHospitalIDByCode("H001"));
            Assert.Equal("", CommonGather.GetHospitalIDByCode("H404"));
            // The UID is a fixed dotted prefix, then the timestamp without separators (2024-05-05
            // 09:00:00 becomes 20240505090000), then a two-digit number not starting with 0, then
            // the patient ID.
            Assert.Matches(@"^1\.3\.6\.1\.4\.1\.19376\.1\.8\.20240505090000\.[1-9]\d\.P3$", CommonGather.GetInstance().GetPatUID("P3", "2024-05-05 09:00:00"));
        }
    }
}
