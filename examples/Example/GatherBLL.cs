/*
 * Seeds a fresh GatherBLL database with one hospital, its department, staff and drug class, and
 * three patients. Two of them have inpatient stays with orders and dispensing, and the third has
 * an outpatient visit with a recipe. The code then prints the Drugs element of the XML that
 * CommonGather builds for each case, and the outpatient list from ConsultPatDao.
 */
using System;
using GatherBLL;

namespace Example
{
    /// <summary>Example.exe GatherBLL: gathers the medication of two inpatients and one outpatient visit into the platform's XML.</summary>
    public static class GatherBLLExample
    {
        public static void Run()
        {
            string file = Db.Create("GatherBLL");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));
            // Each statement runs as its own Exec. Every row carries hospital id '1', and patient,
            // visit and order numbers line up across tables: P1 and P2 with admission 1, V1 with
            // P3.
            foreach (string sql in new[]
            {
                "insert into G_B_Hospital values ('1','H001','示例医院')",
                "insert into G_B_Dept values ('D01','内科','','1')",
                "insert into G_B_Worker values ('W1','李医生','1'),('W2','赵药师','1')",
                "insert into G_B_Clinic_Class values ('A','西药','1')",
                "insert into Pat_Master_Info (PatientID,Name,Sex,Birthday,HospitalID) values ('P1','张三','男','1980-03-04','1'),('P2','李四','女','1990-07-08','1'),('P3','王五','男','2000-01-01','1')",
                "insert into Pat_Extension_Info (PatientID,Address,HospitalID) values ('P1','东城区','1'),('P2','西城区','1'),('P3','朝阳区','1')",
                "insert into Pat_Admission_Info (PatientID,AdmissionID,InpNo,AdmissionDate,AdmissionDept,HospitalID) values ('P1',1,'I1','2024-05-01 08:00:00','D01','1'),('P2',1,'I2','2024-05-03 09:00:00','D01','1')",
                "insert into Pat_Order (PatientID,AdmissionID,OrderNo,OrderSubNo,OrderClass,OrderCode,OrderDesc,Dosage,DosageUnit,Administration,Frequency,Doctor,HospitalID) values "
                    + "('P1',1,1,1,'A','M001','阿莫西林胶囊',0.5,'g','口服','tid','W1','1'),('P2',1,1,1,'A','M002','布洛芬片',0.3,'g','口服','bid','W1','1')",
                "insert into Drug_Dispense values ('P1',1,1,1,'M001',21,'2024-05-01 10:00:00','W2','2024-05-01 10:05:00','1'),('P2',1,1,1,'M002',10,'2024-05-03 10:00:00','W2','2024-05-03 10:05:00','1')",
                "insert into Regist_Visit (VisitNo,PatientID,PatientName,Sex,Birthday,Dept,Doctor,VisitDate,RegistStatus,HospitalID) values ('V1','P3','王五','男','2000-01-01','D01','W1','2024-05-05 09:00:00',6,'1')",
                "insert into oDoct_Order (VisitNo,PatientID,RecipeNo,OrderNo,OrderSubNo,OrderClass,Dosage,DosageUnit,Administration,Frequecy,HospitalID) values ('V1','P3',1,1,1,'A',0.1,'g','口服','bid','1')",
                "insert into oDoct_Fee_Detail (VisitNo,PatientID,RecipeNo,RecipeSubNo,OrderNo,OrderSubNo,HospitalID) values ('V1','P3',1,1,1,1,'1')",
                "insert into Drug_Recipe_Master (RecipeDate,VisitNo,RecipeNo,PatientID,OrderDoctor,DispenseDate,HospitalID) values ('2024-05-05 09:30:00','V1',1,'P3','W1','2024-05-05 09:40:00','1')",
                "insert into Drug_Recipe_Detail (RecipeDate,VisitNo,RecipeNo,ItemNo,DrugCode,DrugName,Amount,HospitalID) values ('2024-05-05 09:30:00','V1',1,1,'M003','头孢克肟',2,'1')",
            })
                Db.Exec(file, sql);

            // The "1" arguments equal the admission and hospital ids of the seeded rows; "REPL" is
            // passed as it is.
            Console.WriteLine("inpatient P1 drugs: " + Drugs(CommonGather.GetInstance().GetiPatXML("P1", "1", "1", "REPL")));
            Console.WriteLine("inpatient P2 drugs: " + Drugs(CommonGather.GetInstance().GetiPatXML("P2", "1", "1", "REPL")));
            Console.WriteLine("outpatient V1 drugs: " + Drugs(CommonGather.GetInstance().GetoPatXML("V1", "P3", "1", "REPL")));
            // Line breaks and double spaces are stripped so the returned XML prints on one line.
            Console.WriteLine("outpatients to gather: " + ConsultPatDao.GetGatherPat("<root><param><type>0</type></param></root>", "0").Replace("\n", "").Replace("\r", "").Replace("  ", ""));
        }

        private static string Drugs(string xml)
        {
            // Cuts from the first "<Drugs" through the end of the first "</Drugs>": with the start
            // at 10 and the close tag at 50, the length is 50 + 8 - 10 = 48. If either tag is
            // absent, IndexOf gives -1 and Substring throws.
            int start = xml.IndexOf("<Drugs");
            return xml.Substring(start, xml.IndexOf("</Drugs>") + "</Drugs>".Length - start);
        }
    }
}
