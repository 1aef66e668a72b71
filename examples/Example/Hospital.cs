/*
 * Creates a fresh database, stores its connection string under ConnectionString, and seeds a
 * hospital, a card and one medical-record row. It then books an appointment from an XML message,
 * queries the appointment state and prints the record converted to HTML. The seeded codes recur in
 * the calls: H001 as UnitCode in both messages, C100 as CARDNUM, and patient 1001 with admission 1
 * in the record lookup.
 */
using System;
using System.Net;
using BLL;

namespace Example
{
    /// <summary>Example.exe Hospital: books an online appointment for a patient and prints the patient's record as HTML.</summary>
    public static class HospitalExample
    {
        public static void Run()
        {
            string file = Db.Create("Hospital");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));
            Db.Exec(file, "insert into G_B_Hospital values ('1','H001','示例医院')");
            Db.Exec(file, "insert into Card_Master_Info values ('C100','1001','1')");
            // XMLContent is bound as parameter @p0 from the extra argument. Its headstring holds
            // markup escaped as entities, so the stored text keeps &lt; and &gt; inside that
            // element.
            Db.Exec(file, "insert into MR_File_Index (PatientID,AdmissionID,VisitNo,MRClass,MRThemeClass,XMLContent,HospitalID) values ('1001','1','+','7','入院记录',@p0,'1')",
                "<emrtextdoc><headstring>&lt;h&gt;&lt;t&gt;入院记录&lt;/t&gt;&lt;x/&gt;&lt;s&gt;内科&lt;/s&gt;&lt;/h&gt;</headstring><body><div title=\"主诉\">发热3天</div></body></emrtextdoc>");

            string reply = RegistAppoint.InsertRegistAppoint("<OnlinAboutMes><AboutItems><UnitCode>H001</UnitCode><AboutInfors><AboutInfor>"
                + "<ABOUTID>A1</ABOUTID><ABOUTDATE>2024-05-06</ABOUTDATE><HISREGID>R1</HISREGID><TASKTYPE>上午</TASKTYPE><HISDOCID>W7</HISDOCID><INPUTTDATE>2024-05-01 09:00:00</INPUTTDATE>"
                + "<AboutUserInfor><HEALTHNUM>H9</HEALTHNUM><TRUENAME>王五</TRUENAME><SEX>男</SEX><EMAIL></EMAIL><CARDSTYLE>1</CARDSTYLE><CARDNUM>C100</CARDNUM><TEL>123</TEL><BIRTHDAY>1980-01-02</BIRTHDAY></AboutUserInfor>"
                + "</AboutInfor></AboutInfors></AboutItems></OnlinAboutMes>");
            Console.WriteLine("appointment reply: " + reply);
            Console.WriteLine("appointment state: " + RegistAppoint.GetAppointState("<ClinicalDocument><UnitCode>H001</UnitCode></ClinicalDocument>"));
            // The arguments repeat the seeded MR_File_Index values in the order PatientID,
            // AdmissionID, MRClass, MRThemeClass, VisitNo, HospitalID. The result goes through
            // WebUtility.HtmlDecode, which turns entities such as &lt; back into characters before
            // printing.
            Console.WriteLine("record html: " + WebUtility.HtmlDecode(PatMrService.MrXml2Html("1001", "1", "7", "入院记录", "+", "1")));
        }
    }
}
