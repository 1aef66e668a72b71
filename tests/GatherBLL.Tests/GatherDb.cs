/*
 * Creates one shared HIS test database and sets the ConnectionString app setting to it, so
 * settings-based code opens the new file. The constructor then runs a fixed list of INSERT
 * statements in order. Reference tables for hospital 1 come first, then the patient master and
 * extension rows. After those come admissions, orders, dispensing, exams, costs and settlement,
 * then the medical records, and last the outpatient visit chain and consultations. The rows refer
 * to one another through shared keys: patient id, admission number 1, exam apply E1, bill B1 and
 * visit V1.
 */
using Example;
using Xunit;

namespace GatherBLL.Tests
{
    /// <summary>
    /// One HIS database for the tests, hospital 1: inpatients P1 (medication, exam, fees, record) and P2 (medication),
    /// inpatient P4 without medication, outpatient P3 on visit V1 (recipe, diagnosis, record), and consultations of P1 and V1.
    /// </summary>
    public class GatherDb
    {
        /// <summary>
        /// Path returned by Db.Create for this fixture's database.
        /// </summary>
        public readonly string File;

        public GatherDb()
        {
            File = Db.Create("GatherBLL");
            // Written once here; xUnit builds this fixture before the first test of the GatherBLL
            // collection runs.
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
            // Each entry is one statement that may insert several rows. P4 is admitted with zero
            // amounts and has no order, dispense or cost row. P2's admission leaves the discharge
            // time, department and outcome NULL. P3 has no inpatient number and appears only
            // through visit V1. That visit links the registration, diagnosis, order, fee, bill,
            // invoice, recipe and dispensing rows. Exam E1 belongs to P1's admission 1 and has two
            // items, one report and a MEDICAL_APPLY row.
            string[] rows =
            {
                "insert into G_B_Hospital values ('1','H001','示例医院')",
                "insert into G_B_Dept values ('D01','内科','C1','1'),('D02','外科','C2','1')",
                "insert into G_S_ClinicDept values ('C1','内科系'),('C2','外科系')",
                "insert into G_B_Worker values ('W1','李医生','1'),('W2','赵药师','1')",
                "insert into G_S_CertificateClass values ('身份证','01')",
                "insert into G_S_DiagType values ('1','入院诊断')",
                "insert into G_S_Diagnosis values ('J18','肺炎'),('J06','急性上呼吸道感染')",
                "insert into G_B_Clinic_Class values ('A','西药','1')",
                "insert into G_B_recipe_Class values ('A','西药','1')",
                "insert into G_B_ibill_invoice_class values ('01','西药费','1')",
                "insert into G_B_obill_invoice_class values ('01','西药费','1')",
                "insert into Pat_Master_Info values ('P1','O1','I1','张三','','男','1980-03-04','汉族','A','身份证','110101198003040011','已婚','1'),"
                    + "('P2','O2','I2','李四','','女','1990-07-08','汉族','B','身份证','110101199007080022','未婚','1'),"
                    + "('P3','O3','','王五','','男','2000-01-01','汉族','O','身份证','110101200001010033','未婚','1'),"
                    + "('P4','O4','I4','赵六','','女','2024-03-01','汉族','','身份证','110101202403010044','未婚','1')",
                "insert into Pat_Extension_Info values ('P1','示例单位','北京市东城区','13800000001','','青霉素','1'),('P2','','北京市西城区','13800000002','','','1'),"
                    + "('P3','','北京市朝阳区','13800000003','','','1'),('P4','','北京市海淀区','13800000004','','','1')",
                "insert into Card_Master_Info values ('K1','P1',0,'18','1'),('K3','P3',0,'18','1')",
                "insert into Pat_Admission_Info values ('P1',1,'I1',300,280,'医保','门诊','治疗','一般','2024-05-01 08:00:00','D01','2024-05-10 10:00:00','D01','治愈','W1','1'),"
                    + "('P2',1,'I2',50,50,'自费','急诊','治疗','危','2024-05-03 09:00:00','D02',NULL,NULL,NULL,'W1','1'),"
                    + "('P4',1,'I4',0,0,'自费','门诊','观察','一般','2024-05-06 09:00:00','D01',NULL,NULL,NULL,'W1','1')",
                "insert into Pat_Diagnosis values ('P1',1,'1','社区获得性肺炎','J18.9','2024-05-01 09:00:00',NULL,NULL,0,'1')",
                "insert into Pat_Order values ('P1',1,1,1,'1','A','M001','阿莫西林胶囊',0.5,'g','口服','tid','08-12-16','2024-05-01 09:00:00','2024-05-08 09:00:00','D01','W1','W1','1'),"
                    + "('P1',1,2,1,'0','E','X001','停止 胸部CT',1,'次','','','','2024-05-02 09:00:00',NULL,'D01','W1',NULL,'1'),"
                    + "('P2',1,1,1,'0','A','M002','布洛芬片',0.3,'g','口服','bid','08-16','2024-05-03 09:30:00',NULL,'D02','W1',NULL,'1')",
                "insert into Drug_Dispense values ('P1',1,1,1,'M001',21,'2024-05-01 10:00:00','W2','2024-05-01 10:05:00','1'),('P2',1,1,1,'M002',10,'2024-05-03 10:00:00','W2','2024-05-03 10:05:00','1')",
                "insert into Drug_ReDispense values ('P1',1,1,1,6,'2024-05-01 10:00:00','1'),('P2',1,1,1,10,'2024-05-03 10:00:00','1')",
                "insert into Exam_Apply values ('E1','CT','胸部','D02','W1','2024-05-02 10:00:00','U1','P1',1,NULL,7,'1','1')",
                "insert into Exam_Item values ('E1','胸部CT','1'),('E1','增强','1')",
                "insert into Exam_Report values ('E1','双肺炎症','http://reports/E1','1')",
                "insert into MEDICAL_APPLY values ('E1','P1',2,'1')",
                "insert into Pat_Cost_Detail values ('P1',1,1,'A','M001','阿莫西林胶囊','0.25g*24',NULL,3,2,'盒','盒',60,60,'01','D01','D01','2024-05-01 10:00:00',NULL,'1')",
                "insert into Price_List values ('A','M001','0.25g*24','盒',12.5,'2024-01-01 00:00:00',NULL,'1')",
                "insert into Pat_Cost_Settle_Master values ('INV1','P1',1,'2024-05-10 11:00:00',1,280,'1')",
                "insert into Pat_Cost_Settle_Detail values ('INV1','01',280,'1')",
                "insert into Drug_Master_Info values ('M001','0101','1')",
                "insert into MR_File_Index (PatientID,AdmissionID,VisitNo,MRClass,MRThemeClass,XMLContent,HospitalID) values ('P1','1','+','7','入院记录',"
                    + "'<emrtextdoc><headstring>&lt;h&gt;&lt;t&gt;入院记录&lt;/t&gt;&lt;x/&gt;&lt;s&gt;内科&lt;/s&gt;&lt;/h&gt;</headstring><body><div title=\"主诉\">发热3天</div></body></emrtextdoc>','1'),"
                    + "('P3','0','V1','2','门诊病人病历','<emrtextdoc><headstring>&lt;h&gt;&lt;t&gt;门诊病历&lt;/t&gt;&lt;x/&gt;&lt;s&gt;内科&lt;/s&gt;&lt;/h&gt;</headstring><body><div title=\"主诉\">咽痛2天</div></body></emrtextdoc>','1')",
                "insert into Regist_Visit values ('V1','R1','2024-05-05 08:00:00','上午',1,'P3','王五','男','2000-01-01','24','自费','D01','','W1','2024-05-05 09:00:00',"
                    + "'2024-05-05 09:00:00','2024-05-05 09:20:00','1','0','2024-05-05 08:00:00',6,'1')",
                "insert into oDoct_Diag values ('V1',1,'急性上呼吸道感染','J06.9','W1','D01','1')",
                "insert into oDoct_Order values ('V1','P3',1,1,1,'A','M003','头孢克肟',0.1,'g','口服','bid','早晚','3','D01','W1','1')",
                "insert into oDoct_Fee_Detail values ('V1','P3',1,1,1,1,'A',2,'1')",
                "insert into oBill_Master values ('B1','P3','2024-05-05 09:30:00','1')",
                "insert into oBill_Invoice values ('B1','INV9',1,1,NULL,36,36,'1')",
                "insert into oBill_Recipe_Master values ('B1','V1','P3',1,'INV9','D01','1')",
                "insert into oBill_Recipe_Detail values ('B1','V1',1,1,'A','M003','头孢克肟','0.1g*6','盒',18,2,1,36,36,'01','D01','1')",
                "insert into Drug_Recipe_Master values ('2024-05-05 09:30:00','V1',1,'P3','B1','W1','W2','2024-05-05 09:40:00',1,'1')",
                "insert into Drug_Recipe_Detail values ('2024-05-05 09:30:00','V1',1,1,'M003','头孢克肟',18,2,1,36,36,'1')",
                "insert into Pat_Consultation values ('P1',1,'D02','2024-05-04 10:00:00',1,'1')",
                "insert into oDoct_Consultation values ('V1','D02','2024-05-05 10:00:00',1,'1')",
            };
            // Statements run one at a time in list order. The recipe line's 18 × 2 = 36 matches
            // the 36 on invoice INV9. P1's settlement of 280 matches the second amount in its
            // admission row. Each record's XML stores its header as escaped markup inside
            // headstring and its body as div elements with a title attribute.
            foreach (string sql in rows) Db.Exec(File, sql);
        }
    }

    /// <summary>
    /// Test classes marked [Collection("GatherBLL")] share one GatherDb and run one after another,
    /// so rows that one test adds remain visible to later tests.
    /// </summary>
    [CollectionDefinition("GatherBLL")]
    public class GatherCollection : ICollectionFixture<GatherDb> { }
}
