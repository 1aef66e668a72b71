/*
 * Drives the request workflow against a database fixture that xUnit shares across the "TelecomSvc"
 * collection. Each test seeds stations, departments, users and routing rows with raw SQL, files
 * requests through BasicInfo, moves them through sign-off with Operator, and checks the statuses
 * of the form, its station nodes and its department nodes. The constructor seeds the common rows,
 * and FileAndSign carries a request from creation to a signed, auto-dispatched form that several
 * tests then build on. The remaining tests cover station and department lookups, the detail loader
 * for each request kind, and the status-text helpers.
 */
using System;
using BLL.CS;
using BLL.TalneDor;
using BLL.TalneDor.Common;
using CommonFuns;
using Xunit;

namespace TelecomSvc.Tests
{
    /// <summary>Requests, their sign-off and their dispatch to stations, departments and engineers.</summary>
    [Collection("TelecomSvc")]
    public class RequestFlowTests
    {
        /// <summary>
        /// The fixture comes from the collection, so rows written by one test stay visible to later
        /// tests, and every seed below must tolerate running again.
        /// </summary>
        private readonly TelecomDb db;

        /// <summary>
        /// xUnit builds a new instance for each test, so this seeding runs before every test
        /// against the same database. That is why it uses "insert or ignore" and a count guard.
        /// </summary>
        public RequestFlowTests(TelecomDb db)
        {
            this.db = db;
            db.Exec("insert or ignore into estation (stationid, stationname, fax, tel) values ('S1', 'Net center', '555-01', '555')");
            db.Exec("insert or ignore into csdepartment (deptid, stationid, deptname) values ('D1', 'S1', 'Short numbers')");
            // All three users get the same encoded password: the single @p0 argument fills the
            // password in each of the three tuples.
            db.Exec("insert or ignore into eusers (logonname, fullname, empno, password) values ('admin', 'Admin', 'E1', @p0), ('lee', 'Lee', 'E2', @p0), ('kim', 'Kim', 'E3', @p0)", new Encrypt().Encode("pw"));
            // The routing inserts below carry no "or ignore", so this count on estationtarget
            // keeps them to a single run. Both tables are filled in the same loop, so this one
            // count covers both.
            if (Convert.ToInt32(db.Scalar("select count(*) from estationtarget where stationid='S1'")) == 0)
            {
                foreach (string type in new[] { "ShortNo", "WWW" })
                {
                    // S1 accepts its own ShortNo and WWW requests with dispatch switched on, and
                    // the next line routes them to department D1. FileAndSign depends on this for
                    // a signed request to land on S1 and D1 without a manual dispatch.
                    db.Exec("insert into estationtarget (stationid, bizid, acceptstationid, isdispatch) values ('S1', @p0, 'S1', 1)", type);
                    db.Exec("insert into estationautodispatch (stationid, bizid, inchargedept) values ('S1', @p0, 'D1')", type);
                }
            }
        }

        /// <summary>A request of the type, filed at S1 with one detail row, signed by lee and so dispatched.</summary>
        private EForm FileAndSign(BasicInfo.EReqType type, string detailSql)
        {
            // The order matters. Creat produces the ReqNo that the detail insert needs, and the
            // status must reach WaitAssignSignFlow before a sign node is appended. CompleteAssign
            // also needs at least one node, as SignOffRules shows.
            BasicInfo req = new BasicInfo();
            req.ReqType = type;
            req.FromStationID = "S1";
            req.EmpNo = "E9";
            req.EmpName = "Wang";
            req.Creat("admin");
            // The caller chooses the detail table, and @p0 receives the freshly created request
            // number.
            db.Exec(detailSql, req.ReqNo);
            req.SetStatus(BasicInfo.EStatus.WaitAssignSignFlow, "admin");
            Operator admin = new Operator("admin");
            SignNode node = new SignNode();
            node.Signer = "lee";
            node.StationID = "S1";
            // A single signer at S1 makes the flow complete as soon as that signer signs.
            admin.Append(node, new EForm(req.ReqNo));
            admin.CompleteAssign(new EForm(req.ReqNo), "S1");
            new Operator("lee").Sign(new EForm(req.ReqNo), new DefaultNetTracer());
            // A new EForm is built after signing so callers see the state the sign step left, not
            // objects loaded before it.
            return new EForm(req.ReqNo);
        }

        [Fact]
        public void SignedShortNoRequestIsDispatchedToItsStationDepartmentAndEngineer()
        {
            EForm ef = FileAndSign(BasicInfo.EReqType.ShortNo,
                "insert into csreqshortno (reqno, applicantempno, applicantempname, mobilephone) values (@p0, 'E9', 'Wang', '13900000000')");
            // Signing alone has moved the request, its station and its department into processing.
            // For ShortNo the department goes straight to EngineerProcessing, unlike WWW below.
            Assert.Equal(BasicInfo.EStatus.Processing, ef.BasicInfo.Status);
            Assert.Equal(StationNode.EStationStatus.Processing, ef.StationNodes[0].Status);
            DepartmentNode dept = ef.StationNodes[0].DepartmentNodes[0];
            Assert.Equal(DepartmentNode.EDepartmentStatus.EngineerProcessing, dept.Status);
            // the station's departments are finished only when all of them are
            db.Exec("insert or ignore into csdepartment (deptid, stationid, deptname) values ('D2', 'S1', 'Lines')");
            // D2 is dispatched with D1's Times value so that both departments belong to the same
            // round.
            ef.StationNodes[0].DispatchDepartment(new DepartmentNode("D2"), dept.Times, "admin", false);
            new DepartmentNode(ef.ReqNo, "D1").SetStatus(DepartmentNode.EDepartmentStatus.EngineerFinished, "kim");
            new DepartmentNode(ef.ReqNo, "D1").SetStatus(DepartmentNode.EDepartmentStatus.DepartmentFinished, "kim");
            // D1 is now DepartmentFinished but D2 has not moved, so the station must still report
            // that its departments are unfinished.
            Assert.False(new StationNode(ef.ReqNo, "S1").IsDepartmentsNormalFinish);
            // a short number is due on the 1st of a coming month
            Assert.Equal(1, Convert.ToDateTime(dept.DueDate).Day);
            Assert.True(Convert.ToDateTime(dept.DueDate) > DateTime.Now);
            ShortNoDetailInfo detail = (ShortNoDetailInfo)ef.DetailInfo[0];
            Assert.Equal("Wang", detail.ApplicantEmpName);
            Assert.Equal("E9", detail.ApplicantEmpNo);
            // Exactly one signnodes row with signaction 1 exists for the signer, recorded by the
            // Sign call in FileAndSign.
            Assert.Equal(1, Convert.ToInt32(db.Scalar("select count(*) from signnodes where reqno=@p0 and signaction=1 and signer='lee'", ef.ReqNo)));
        }

        [Fact]
        public void SignOffRules()
        {
            BasicInfo req = new BasicInfo();
            req.ReqType = BasicInfo.EReqType.ShortNo;
            req.FromStationID = "S1";
            req.Creat("admin");
            // Received may not jump to Processing; the status stays
            Exception illegal = Assert.Throws<Exception>(() => req.Status = BasicInfo.EStatus.Processing);
            // Besides the exception type, the message names the target status that was rejected.
            Assert.Contains("cann't convert to status Processing", illegal.Message);
            Assert.Equal(BasicInfo.EStatus.Received, req.Status);

            req.SetStatus(BasicInfo.EStatus.WaitAssignSignFlow, "admin");
            Operator admin = new Operator("admin");
            // CompleteAssign throws while the flow has no sign node yet.
            Assert.Throws<Exception>(() => admin.CompleteAssign(new EForm(req.ReqNo), "S1"));
            SignNode node = new SignNode();
            node.Signer = "lee";
            node.StationID = "S1";
            admin.Append(node, new EForm(req.ReqNo));
            admin.CompleteAssign(new EForm(req.ReqNo), "S1");
            // only the current signer signs; a refusal sends the request back to its assigner
            Assert.Throws<Exception>(() => new Operator("kim").Sign(new EForm(req.ReqNo), new DefaultNetTracer()));
            new Operator("lee").Refuse(new EForm(req.ReqNo), "too expensive");
            // After the refusal the request is back at WaitAssignSignFlow. Node 1 keeps the
            // refusal remark and the Refused action, and the flow counts as incomplete.
            Assert.Equal(BasicInfo.EStatus.WaitAssignSignFlow, new BasicInfo(req.ReqNo).Status);
            Assert.Equal("too expensive", new SignNode(req.ReqNo, 1).SignRemark);
            Assert.Equal(SignNode.ESignAction.Refused, new SignNode(req.ReqNo, 1).SignAction);
            Assert.False(new EForm(req.ReqNo).SignFlow.IsAllCompleted);
            // the next round: kim appends admin after him, and the request goes on to admin
            node.Signer = "kim";
            // The same SignNode object is reused with a new Signer to start the second round.
            admin.Append(node, new EForm(req.ReqNo));
            admin.CompleteAssign(new EForm(req.ReqNo), "S1");
            node.Signer = "admin";
            // kim, now the current signer, adds admin after himself. The text overload of Append
            // on the next line then leaves admin as the request's current signer.
            new Operator("kim").Append(node, new EForm(req.ReqNo));
            new Operator("kim").Append("admin decides", new EForm(req.ReqNo));
            Assert.Equal("admin", new BasicInfo(req.ReqNo).Signer);
            // These asserts only read back what was assigned to this in-memory BasicInfo; nothing
            // here reloads it from the database.
            BasicInfo basic = new BasicInfo(req.ReqNo);
            basic.Signer = "lee";
            basic.NextStationID = "S2";
            Assert.Equal("lee", basic.Signer);
            Assert.Equal("S2", basic.NextStationID);
        }

        [Fact]
        public void FinishedWwwRequestRecordsItsAccountAndSendsNotices()
        {
            EForm ef = FileAndSign(BasicInfo.EReqType.WWW,
                "insert into csreqwww (reqno, userid, password, pwgetway, remark) values (@p0, 'wang01', 'pw1', '1', 'new')");
            // The main row gets a mobile phone before the finish steps, whose SMS row is counted
            // further down.
            db.Exec("update csrequestmain set mobilephone='13900000002' where reqno=@p0", ef.ReqNo);
            DepartmentNode dept = ef.StationNodes[0].DepartmentNodes[0];
            // WWW is not dispatched to an engineer automatically
            Assert.Equal(DepartmentNode.EDepartmentStatus.WaitDispatchEngineer, dept.Status);
            // The engineer is given a due date of tomorrow. The second dispatch on the next line,
            // against a freshly loaded node, throws because D1 already has an engineer.
            dept.DispatchEngineer(DateTime.Now.AddDays(1), "kim", "go", "admin");
            Assert.Throws<Exception>(() => new DepartmentNode(ef.ReqNo, "D1").DispatchEngineer(DateTime.Now, "kim", "again", "admin"));
            new DepartmentNode(ef.ReqNo, "D1").SetStatus(DepartmentNode.EDepartmentStatus.EngineerFinished, "kim");
            new DepartmentNode(ef.ReqNo, "D1").SetStatus(DepartmentNode.EDepartmentStatus.DepartmentFinished, "kim");
            StationNode station = new StationNode(ef.ReqNo, "S1");
            // D1 is the only department of this request, so finishing it moves the station to
            // CheckDepartmentsFinish.
            Assert.Equal(StationNode.EStationStatus.CheckDepartmentsFinish, station.Status);

            // Finishing the station has several visible effects: the request moves to
            // CheckStationsFinish, a WWW_Finish mail row and one SMS row appear, and the WWW
            // account wang01 is stored for employee E9 with this request's number.
            station.SetStatus(StationNode.EStationStatus.StationFinished, "admin");
            Assert.Equal(BasicInfo.EStatus.CheckStationsFinish, new BasicInfo(ef.ReqNo).Status);
            Assert.Equal("WWW_Finish", db.Scalar("select mailtype from csautomail where reqno=@p0", ef.ReqNo));
            // The count is compared as 1L because Scalar returns it here as a 64-bit integer.
            Assert.Equal(1L, db.Scalar("select count(*) from csautosms where reqno=@p0", ef.ReqNo));
            AccountInfo account = new User("E9").GetAccount(AccountType.WWW, "wang01");
            Assert.Equal("pw1", account.Password);
            Assert.Equal(ef.ReqNo, account.ReqNo);
            // a finished station cannot be changed any more
            Assert.Throws<Exception>(() => new StationNode(ef.ReqNo, "S1").SetStatus(StationNode.EStationStatus.Processing, "admin"));
        }

        [Fact]
        public void DispatchRules()
        {
            EForm ef = FileAndSign(BasicInfo.EReqType.ShortNo,
                "insert into csreqshortno (reqno, mobilephone) values (@p0, '13900000001')");
            // Dispatching to S1 again throws because the request already sits there. Undispatching
            // S2 throws because it has not been dispatched yet.
            Assert.Throws<Exception>(() => ef.DispatchStation(new StationNode("S1"), "admin", false, false));
            db.Exec("insert or ignore into estation (stationid, stationname) values ('S2', 'Branch')");
            Assert.Throws<Exception>(() => ef.UnDispatchStation(new StationNode("S2"), "admin"));
            ef.DispatchStation(new StationNode("S2"), "admin", false, false);
            // CurrentStationID lists the stations in dispatch order: the original station first,
            // then S2.
            Assert.Equal(new[] { "S1", "S2" }, new BasicInfo(ef.ReqNo).CurrentStationID);
            new EForm(ef.ReqNo).UnDispatchStation(new StationNode("S2"), "admin");
            Assert.Single(new EForm(ef.ReqNo).StationNodes);
            // The log text is matched through the station's name, not its ID.
            Assert.Contains("分派服務中心:Branch", (string)db.Scalar("select group_concat(logdetail) from csreqlog where reqno=@p0", ef.ReqNo));
        }

        [Fact]
        public void StationsDepartmentsAndFactories()
        {
            db.Exec("insert into estation (stationid, stationname) values ('S3', 'Plant')");
            // D32 is marked suspended, so GetDepartment(true) returns only it, while Departments
            // returns both departments.
            db.Exec("insert into csdepartment (deptid, stationid, deptname, issuspend) values ('D31', 'S3', 'Lines', 0), ('D32', 'S3', 'Old', 1)");
            // PBX has two targets from S3, so there are two delegate stations. Only the S3 row has
            // dispatch set, and S3 is the station GetAssaginStation returns. FTP has no target
            // row, so that lookup throws.
            db.Exec("insert into estationtarget (stationid, bizid, acceptstationid, isdispatch) values ('S3', 'PBX', 'S1', 0), ('S3', 'PBX', 'S3', 1), ('S3', 'VOIP', 'S1', 1)");
            db.Exec("insert into estationcontain (stationid, areaid, factoryid, factoryname) values ('S3', 'North', 'F1', 'Plant one')");
            db.Exec("insert into efunction (funid, type) values ('F-PBX', 'PBX')");
            // Only kim holds authorizeManager on the PBX function at S3. lee's plain authorize
            // right does not qualify for the Confirm level, so the lookup returns kim alone.
            db.Exec("insert into epermission (objectid, functionid, rights, stationid) values ('kim', 'F-PBX', 'authorizeManager', 'S3'), ('lee', 'F-PBX', 'authorize', 'S3')");

            Station station = new Station("S3");
            Assert.Equal(2, station.Departments.Length);
            Assert.Equal("D32", Assert.Single(station.GetDepartment(true)).DepartmentID);
            Assert.Equal(2, station.GetDelegateStations(BasicInfo.EReqType.PBX).Length);
            Assert.Equal("S3", station.GetAssaginStation(BasicInfo.EReqType.PBX).StationID);
            Assert.Throws<Exception>(() => station.GetAssaginStation(BasicInfo.EReqType.FTP));
            Assert.Equal("kim", Assert.Single(station.GetSigners(BasicInfo.EReqType.PBX, SignNode.ESignLevel.Confirm)).ID);
            Assert.Equal("S3", new Department("D31").StationID);
            // Department, Station and, in the same way, an unknown key passed to the other
            // constructors here throw instead of returning an empty object.
            Assert.Throws<Exception>(() => new Department("nope"));
            Assert.Equal("Plant one", new Factory("F1").FactoryName);
            Assert.Throws<Exception>(() => new Station("nope"));
        }

        [Fact]
        public void DetailOfEachKindOfRequestLoads()
        {
            // Each kind's detail table gets a row under the same request number R1. The loaders
            // that take extra arguments select by category and type, category and item, or
            // sequence number.
            db.Exec("insert into csreqpbx (reqno, userid, category, phonecount) values ('R1', 'p1', 'BIZC-001', 2)");
            db.Exec("insert into csreqvoip (reqno, category, reqtype, userid) values ('R1', 'C1', 'new', 'v1')");
            db.Exec("insert into csreqftp (reqno, userid, reqcategory) values ('R1', 'f1', 'NEW')");
            db.Exec("insert into csreqemail (reqno, account1) values ('R1', 'wang@corpmail.example')");
            db.Exec("insert into csreqspecial (reqno, category, reqitem, column1) values ('R1', 'C1', 'I1', 'x')");
            db.Exec("insert into csreqtrans (reqno, transreason) values ('R1', 'BIZC-004')");
            db.Exec("insert into csreqvconf (reqno, meettitle, assign) values ('R1', 'Weekly', 1)");
            db.Exec("insert into csreqcommnet (reqno, seqno, reqitem, qty) values ('R1', 2, 'cable', 3)");
            db.Exec("insert into csreqconcall (reqno, calltype, callfs) values ('R1', 'tel', 4)");
            db.Exec("insert into csreqvpdn (reqno, userid, vpdnusetime) values ('R1', 'n1', '6')");
            db.Exec("insert into csreqwlan (reqno, userid) values ('R1', 'w1')");
            db.Exec("insert into csreqsms (reqno, reqcategory, reqamount) values ('R1', 'NEW', 5)");
            Assert.Equal(2, new PBXDetailInfo("R1").PhoneCount);
            Assert.Equal("v1", new VOIPDetailInfo("R1", "C1", "new").UserID);
            Assert.Equal("NEW", new FTPDetailInfo("R1").Operation);
            Assert.Equal("wang@corpmail.example", new EmailDetailInfo("R1").EmailAdddress);
            Assert.Equal("x", new SpecialDetailInfo("R1", "C1", "I1").Column1);
            Assert.Equal("BIZC-004", new TransDetailInfo("R1").Category);
            // The assign column value 1 is read back as NeedSupport true.
            Assert.True(new VConfDetailInfo("R1").NeedSupport);
            Assert.Equal(3, new CommNetDetailInfo("R1", 2).Quantity);
            Assert.Equal(4, new ConCallDetailInfo("R1").AttendancesCount);
            Assert.Equal("6", new VPDNDetailInfo("R1").VpdnUseTime);
            Assert.Equal("w1", new WLANDetailInfo("R1").UserID);
            Assert.Equal("NEW", new SMSDetailInfo("R1").Operation);
            // csreqwww has no row for R1, so the WWW loader throws.
            Assert.Throws<Exception>(() => new WWWDetailInfo("R1"));
        }

        [Fact]
        public void RequestsOfKindsWithoutDetailOpenPastReceived()
        {
            // These three kinds are inserted with status 19 and no detail rows. The form still
            // loads, and its DetailInfo is null.
            db.Exec("insert into csrequestmain (reqno, reqtype, status) values ('K1', 'EmailWWW', 19), ('K2', 'Receive', 19), ('K3', 'Task', 19)");
            foreach (string reqNo in new[] { "K1", "K2", "K3" })
                Assert.Null(new EForm(reqNo).DetailInfo);
        }

        [Fact]
        public void StatusTextsAndTransitionTables()
        {
            // Status codes map to fixed texts, and 99 falls through to "Unknown Status".
            Assert.Equal("已拒收", EForm.EFormStatus(13));
            Assert.Equal("簽核中", EForm.EFormStatus(21));
            Assert.Equal("作業中心作業", EForm.EFormStatus(17));
            Assert.Equal("部門拒收", EForm.EFormStatus(40));
            Assert.Equal("Unknown Status", EForm.EFormStatus(99));
            // StatusBag rejects int as its type argument with an ArgumentException.
            Assert.Throws<ArgumentException>(() => new StatusBag<int>());
            Assert.Equal("a,b", Translate.ToString(new[] { "a", "b" }, ','));
            // An element that already contains the separator is rejected instead of being joined.
            Assert.Throws<Exception>(() => Translate.ToString(new[] { "a,b" }, ','));
        }
    }
}
