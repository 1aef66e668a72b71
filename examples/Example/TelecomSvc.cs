/*
 * Sets up a database with one station, a department, dispatch rules for ShortNo and two users. It
 * then walks a short-number request through filing, signer assignment and signing, printing the
 * form after each step. The connection string and the procedure type name are stored in app
 * settings before any BLL object is made. The ReqNo produced by Creat keys the detail row inserted
 * by SQL and every EForm opened later. Each Print reopens the form with a new EForm rather than
 * reusing an earlier object.
 */
using System;
using BLL.TalneDor;
using CommonFuns;

namespace Example
{
    /// <summary>
    /// Example.exe TelecomSvc: adds a station, a department and two users, files a short-number request,
    /// moves it through its sign-off, and prints the request and its state.
    /// </summary>
    public static class TelecomSvcExample
    {
        public static void Run()
        {
            string file = Db.Create("TelecomSvc");
            Db.SetAppSetting("Websharp.ConnectionString", Db.ConnectionString(file));
            // The value has the form "type, assembly", naming BLL.StoredProcedures in the
            // TelecomSvc assembly.
            Db.SetAppSetting("Websharp.Procedures", "BLL.StoredProcedures, TelecomSvc");
            Db.Exec(file, "insert into estation (stationid, stationname, fax, tel) values ('S1', 'Network service center', '555-01', '555')");
            Db.Exec(file, "insert into csdepartment (deptid, stationid, deptname) values ('D1', 'S1', 'Short numbers')");
            Db.Exec(file, "insert into estationtarget (stationid, bizid, acceptstationid, isdispatch) values ('S1', 'ShortNo', 'S1', 1)");
            Db.Exec(file, "insert into estationautodispatch (stationid, bizid, inchargedept) values ('S1', 'ShortNo', 'D1')");
            // Passwords are stored in their Encrypt.Encode form, bound as parameter @p0.
            Db.Exec(file, "insert into eusers (logonname, password, fullname, empno) values ('admin', @p0, 'Administrator', 'E001')", new Encrypt().Encode("secret"));
            Db.Exec(file, "insert into eusers (logonname, password, fullname, empno) values ('lee', @p0, 'Lee, manager', 'E002')", new Encrypt().Encode("secret"));

            // the employee files a short-number request at station S1
            BasicInfo request = new BasicInfo();
            request.ReqType = BasicInfo.EReqType.ShortNo;
            request.FromStationID = "S1";
            request.EmpNo = "E100";
            request.EmpName = "Wang";
            request.ReqDepartment = "Sales";
            // ReqNo is read only after Creat, and the detail insert and every EForm below use it
            // as the key.
            request.Creat("admin");
            Db.Exec(file, "insert into csreqshortno (reqno, applicantempno, applicantempname, mobilephone, username) values (@p0, 'E100', 'Wang', '13900000001', 'Wang')", request.ReqNo);
            Print("filed", request.ReqNo);

            // the administrator assigns the manager as signer; the manager signs
            request.SetStatus(BasicInfo.EStatus.WaitAssignSignFlow, "admin");
            Operator admin = new Operator("admin");
            SignNode signer = new SignNode();
            signer.Signer = "lee";
            signer.StationID = "S1";
            signer.SignLevel = SignNode.ESignLevel.Approve;
            // Append adds the signer node for this form, and CompleteAssign then finishes
            // assignment at station S1. The signer's logon name lee is the second seeded user, who
            // signs next.
            admin.Append(signer, new EForm(request.ReqNo));
            admin.CompleteAssign(new EForm(request.ReqNo), "S1");
            Print("assigned", request.ReqNo);
            new Operator("lee").Sign(new EForm(request.ReqNo), new DefaultNetTracer());
            Print("signed", request.ReqNo);
        }

        private static void Print(string step, string reqNo)
        {
            EForm form = new EForm(reqNo);
            BasicInfo info = form.BasicInfo;
            // Status is printed both as its EStatusKey text and as the raw value in brackets. An
            // empty Signer prints as a dash.
            Console.WriteLine("{0}: request {1} ({2}) of {3} {4}: {5}, signer {6}", step, info.ReqNo, info.ReqType, info.EmpNo, info.EmpName,
                BasicInfo.EStatusKey(info.Status) + " [" + info.Status + "]", info.Signer == "" ? "-" : info.Signer);
            foreach (StationNode station in form.StationNodes)
            {
                Console.WriteLine("  station {0}: {1}", station.StationID, StationNode.EStationStatusKey(station.Status));
                foreach (DepartmentNode department in station.DepartmentNodes)
                    Console.WriteLine("    department {0}: {1}, engineer {2}, due {3}", department.DepartmentID,
                        DepartmentNode.EDepartmentStatusKey(department.Status), department.InCharge, department.DueDate);
            }
            foreach (object detail in form.DetailInfo)
            {
                // The cast throws InvalidCastException for any item that is not a
                // ShortNoDetailInfo; this request was created with ReqType ShortNo.
                ShortNoDetailInfo shortNo = (ShortNoDetailInfo)detail;
                Console.WriteLine("  short number for {0} ({1}), mobile {2}", shortNo.ApplicantEmpName, shortNo.ApplicantEmpNo, shortNo.Mobilephone);
            }
        }
    }
}
