/*
 * Drives the request-handling business classes the way the pages call them, against a shared
 * TelecomDb fixture that xUnit injects through the "TelecomSvc" collection. Each test seeds its
 * own rows with db.Exec under distinct request, employee or station keys. It then calls methods of
 * csRequest, csReqBase, csReqTrans, the import classes, User, csLanguageLib, MulFactory and
 * others, and checks the returned DataSets or reads tables back with db.Scalar. Some flows span
 * several calls in order. A web request is counted, received into a new request number, has its
 * detail transferred and is then verified. Notices land as files in db.MailFolder and are compared
 * against the file count taken before sending.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI.WebControls;
using BLL.CS;
using BLL.TalneDor;
using Xunit;

namespace TelecomSvc.Tests
{
    /// <summary>Requests as the pages use them: lookups, receipt of web requests, mails, transfers and imports.</summary>
    [Collection("TelecomSvc")]
    public class CsTests
    {
        /// <summary>
        /// Shared fixture with Exec, Scalar, File and MailFolder; rows inserted by one test stay
        /// visible to the others.
        /// </summary>
        private readonly TelecomDb db;

        public CsTests(TelecomDb db)
        {
            this.db = db;
        }

        [Fact]
        public void RequestsAreFoundUpdatedAndLogged()
        {
            // C1 has status 0 and priority H; C2 has status 6 and priority L. Both belong to E51.
            db.Exec("insert into csrequestmain (reqno, reqtype, empno, empname, status, priority) values ('C1', 'PBX', 'E51', 'Chen', 0, 'H'), ('C2', 'PBX', 'E51', 'Chen', 6, 'L')");
            csRequest request = new csRequest();
            // Filtering by employee and priority H finds only C1.
            Assert.Equal("C1", request.LoadcsRequestFind("", "E51", "", "", "", "", "", "H").Tables[0].Rows[0]["reqno"]);
            request.UpdateStatus("C1", "6", "A-1", "admin");
            // After UpdateStatus gives C1 status 6 and archive number A-1, both rows match status
            // 6.
            Assert.Equal(2, request.LoadcsRequestFind("", "E51", "", "", "", "", "6", "").Tables[0].Rows.Count);
            Assert.Equal("A-1", request.LoadcsRequestByPrimaryKey("C1").Tables[0].Rows[0]["archiveno"]);
            request.InsertReqlog("C1", "Close", "closed", "admin");
            Assert.Equal("closed", request.LoadcsReqLog("C1").Tables[0].Rows[0]["logdetail"]);
        }

        [Fact]
        public void SaveClosesTheConnectionWhenTheProcedureFails()
        {
            csRequest request = new csRequest();
            Websharp.Base.QueryParameterCollection param = new Websharp.Base.QueryParameterCollection();
            param.Add("@trantype", "ONE");
            param.Add("@reqno", "none");
            // No row matches reqno "none", so Save_Scalar throws NullReferenceException. The
            // connection must still be closed afterwards.
            Assert.Throws<NullReferenceException>(() => request.Save_Scalar("csrequestmainsel_sp", param));
            Assert.True(request.DBConn.IsClosed);
            // An unknown procedure makes Save throw a DataException, again leaving DBConn closed.
            Assert.ThrowsAny<DataException>(() => request.Save("nosuch_sp", new Websharp.Base.QueryParameterCollection()));
            Assert.True(request.DBConn.IsClosed);
        }

        [Fact]
        public void ModuleShowHidesSectionsByStatus()
        {
            db.Exec("insert into csrequestmain (reqno, reqtype) values ('M1', 'PBX'), ('M2', 'PBX')");
            // M1 and M2 differ only in their station dispatch status: 3 for M1, 17 for M2.
            db.Exec("insert into estationdispatch (reqno, stationid, status) values ('M1', 'S1', 3), ('M2', 'S1', 17)");
            db.Exec("insert into csreqdispatch (reqno, seqno, times, stationid, status, dispatchdept) values ('M2', 1, 0, 'S1', 40, 'D1')");
            csRequest request = new csRequest();
            // Seven section flags. M1 shows the first five.
            Assert.Equal(new[] { true, true, true, true, true, false, false }, request.ModuleShow("M1", "D1", "S1"));
            // M2, with station status 17 and a dispatch row of status 40 for D1, hides the fifth
            // as well.
            Assert.Equal(new[] { true, true, true, true, false, false, false }, request.ModuleShow("M2", "D1", "S1"));
            // Department 112 sees all seven sections for the same request.
            Assert.Equal(new[] { true, true, true, true, true, true, true }, request.ModuleShow("M2", "112", "S1"));
            Assert.True(csRequest.ReDispatch("M2", "S1"));
        }

        [Fact]
        public void WebRequestIsReceivedVerifiedAndTransferred()
        {
            // One uploaded CommNet request with status 11, not yet received, plus one detail line
            // of quantity 2.
            db.Exec("insert into cstmprequestmain (ssno, seqno, bizid, status, empno, empname, email, stationid) values ('SS1', 1, 'CommNet', 11, 'E61', 'Lin', 'lin@corp.example', 'S1')");
            db.Exec("insert into cstmpreqcommnet (ssno, seqno, reqitem, qty) values ('SS1', 1, 'switch', 2)");
            csReqBase reqBase = new csReqBase();
            // The count of unreceived uploads is returned as a string.
            Assert.Equal("1", reqBase.StatUnReceiveUploadNum());
            // Do_Receive takes the form fields by position and returns the new request number.
            string reqNo = reqBase.Do_Receive("SS1", "1", "CommNet", "admin", "", "", "boss", "", "", "", "", "", "", "", "", "", "", "", "", "", "S1", "", "", "", "");
            DataRow main = new csRequest().LoadcsRequestByPrimaryKey(reqNo).Tables[0].Rows[0];
            // The new request starts in WaitAssignSignFlow and copies the employee data from the
            // uploaded request.
            Assert.Equal((int)BasicInfo.EStatus.WaitAssignSignFlow, main["status"]);
            Assert.Equal("Lin", main["empname"]);
            // Once received, the upload no longer counts as unreceived.
            Assert.Equal("0", reqBase.StatUnReceiveUploadNum());
            Assert.Equal("1", reqBase.IsTmpFlag(" 12 "));
            reqBase.Transfer_Data("CommNet", "SS1");
            // Transfer_Data copies the uploaded detail lines into the request, so detail 1 has
            // quantity 2.
            Assert.Equal(2, new CommNetDetailInfo(reqNo, 1).Quantity);
            new csRequest().Verify_Data("SS1", reqNo, "13", "CommNet", "admin");
            // Verify_Data writes the given status, 13, back to the uploaded request.
            Assert.Equal(13, db.Scalar("select status from cstmprequestmain where ssno='SS1'"));
            // A non-numeric value in the sixth field makes Do_Receive throw FormatException.
            Assert.Throws<FormatException>(() => reqBase.Do_Receive("SS1", "1", "CommNet", "admin", "", "lots", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "S1", "", "", "", ""));
        }

        [Fact]
        public void ReceivedWebRequestGetsItsKindsDetail()
        {
            db.Exec("insert into cstmprequestmain (ssno, seqno, bizid, status, empno) values ('SR1', 1, 'WWW', 11, 'E62'), ('SR2', 1, 'PBX', 11, 'E62')");
            csReqBase reqBase = new csReqBase();
            // For WWW, fields 17 to 19 carry user ID, password and level.
            string www = reqBase.Do_Receive("SR1", "1", "WWW", "admin", "", "", "", "", "", "", "", "", "", "", "", "", "lin01", "pw", "L2", "", "S1", "", "", "NEW", "");
            // For PBX, the "2" in field 22 becomes the detail's PhoneCount.
            string pbx = reqBase.Do_Receive("SR2", "1", "PBX", "admin", "L3", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "S1", "2", "", "", "");
            WWWDetailInfo detail = (WWWDetailInfo)new EForm(www).DetailInfo[0];
            Assert.Equal("lin01", detail.UserID);
            Assert.Equal("L2", detail.Level);
            Assert.Equal(2, ((PBXDetailInfo)new EForm(pbx).DetailInfo[0]).PhoneCount);
        }

        [Fact]
        public void WebRequestsOfTheLastDaysAreFound()
        {
            // createdt is set relative to now, 40 days and 1 day back.
            db.Exec("insert into cstmprequestmain (ssno, seqno, createdt) values ('SD1', 1, datetime('now', 'localtime', '-40 days')), ('SD2', 1, datetime('now', 'localtime', '-1 days'))");
            // With a window of "10" days only SD2 falls inside.
            DataTable found = new csReqBase().Get_DataForCheck("SD", "", "10", "", "").Tables[0];
            Assert.Equal("SD2", ((DataRow)Assert.Single(found.Rows))["ssno"]);
        }

        [Fact]
        public void NoticesGoToTheMailPickupFolder()
        {
            db.Exec("insert into econtrolvalue (controlname, seqno, controlvalue, refno1) values ('NOTES_PWD', 0, 'pw', 'http://service.example')");
            db.Exec("insert into csrequestmain (reqno, reqtype, ssno, email) values ('N1', 'COMMNET', 'SS9', 'wu@corp.example')");
            // The folder is shared, so existing files are counted first; the two sends must add
            // exactly two.
            int before = Directory.GetFiles(db.MailFolder).Length;
            // Success is reported as the string "True".
            Assert.Equal("True", new csRequest().Send_AcceptEmail("wu@corp.example", "SS9"));
            new csRequest().Send_FinishedEmail("N1");
            string[] mails = Directory.GetFiles(db.MailFolder);
            Assert.Equal(before + 2, mails.Length);
            Assert.Contains(mails, m => File.ReadAllText(m).Contains("wu@corp.example"));
            // The finished notice is also recorded in csreqsendemail.
            Assert.Equal(1L, db.Scalar("select count(*) from csreqsendemail where reqno='N1'"));
        }

        [Fact]
        public void DefaultDispatchGivesEachDepartmentInChargeARow()
        {
            // inchargedept is a comma-separated list. HID is stored with bizdesc '0' and no
            // department.
            db.Exec("insert into csbizdeft (bizid, bizname, bizdesc, inchargedept) values ('FTP', 'FTP', '1', 'DA,DB'), ('HID', 'Hidden', '0', '')");
            db.Exec("insert into csrequestmain (reqno, reqtype) values ('P1', 'FTP')");
            // defaultdispatch writes one dispatch row per department in charge.
            new csRequest().defaultdispatch("P1", "FTP");
            DataTable rows = new csRequest().LoadcsReqDispatch("P1", "%", "%").Tables[0];
            Assert.Equal("DA", rows.Rows[0]["dispatchdept"]);
            Assert.Equal("DB", rows.Rows[1]["dispatchdept"]);
            // DB, the second department, gets seqno 1.
            Assert.Equal(1, rows.Rows[1]["seqno"]);
            db.Exec("insert into estationautodispatch (stationid, bizid, inchargedept) values ('P-S', 'FTP', 'DA,DB')");
            // With a station argument, the departments come from estationautodispatch for that
            // station and biz.
            new csRequest().defaultdispatch("P2", "FTP", "P-S");
            Assert.Equal(2, new csRequest().LoadcsReqDispatch("P2", "%", "P-S").Tables[0].Rows.Count);
            // HID, stored with bizdesc '0', is not listed by LoadAllBizs.
            Assert.Empty(new csBiz().LoadAllBizs().Tables[0].Select("bizid='HID'"));
        }

        [Fact]
        public void LookupsOfServiceKindsSheetsAndDepartments()
        {
            db.Exec("insert into csbizcategory (bizid, categoryid, categoryname, lngver) values ('REQUEST-AREA', 'A1', 'North', 'en'), ('PBX_ELECFORM', 'BIZC-001', 'New line', 'en')");
            db.Exec("insert into csbizcategoryitem (bizid, categoryid, itemname, itemvalue) values ('REQUEST-AREA', 'A1', 'Plant one', 'F1')");
            db.Exec("insert into cssheetcontent (bizid, groupname, categoryid, description) values ('area', 'PBXAREATYPE', 'A1', 'Fee by area')");
            db.Exec("insert into econtrolvalue (controlname, seqno, controlvalue, description) values ('REQUEST-PRIORITY', 1, 'H', 'High'), ('REQUEST-PRIORITY', 2, 'L', 'Low')");
            db.Exec("insert into etelphone (phonedesc) values ('desk')");
            db.Exec("insert into csreqtrans (reqno, transreason) values ('T9', 'BIZC-001')");
            db.Exec("insert into cstmpreqcommnet (ssno, seqno, reqitem) values ('SS7', 1, 'router')");
            // The area lookup goes from category name North to its items.
            Assert.Equal("Plant one", new csReqBase().Get_Factroies("North")[0]["itemname"]);
            Assert.Equal("New line", csBiz.GetCategoryname("BIZC-001", "PBX_ELECFORM", "en"));
            Assert.Equal("Fee by area", new BLL.CS.eSheet().get_SheetDesc("area", "PBXAREATYPE").Tables[0].Rows[0]["description"]);
            Assert.Single(new csDepartment().LoadAllPhone("desk").Tables[0].Rows);
            Assert.Equal("BIZC-001", new csVOIP().CheckTrans("T9").Tables[0].Rows[0]["transreason"]);
            Assert.Equal("router", new csCommNet().Load_TmpcsCommNetList("SS7").Tables[0].Rows[0]["reqitem"]);
            DropDownList priorities = new DropDownList();
            new csReqBase().Init_DdlPriority(priorities, "L");
            // The two priorities plus one more item make three entries, and the item with value L
            // is selected.
            Assert.Equal(3, priorities.Items.Count);
            Assert.Equal("Low", priorities.SelectedItem.Text);
        }

        [Fact]
        public void TransferMarksOnlyTheMissingAccountRecords()
        {
            // T1's reason is the lowercase bizc-001 and T2's is BIZC-002. E71 owns one Email
            // account.
            db.Exec("insert into csreqtrans (reqno, transreason) values ('T1', 'bizc-001'), ('T2', 'BIZC-002')");
            db.Exec("insert into Account_Detail (AccountId, AccountType, EmpNo, Status) values ('e71', 'Email', 'E71', 'InUse')");
            csReqTrans trans = new csReqTrans();
            trans.UpdateAccountRec("E71", "T1", "admin");
            trans.UpdateAccountRec("E71", "T2", "admin");
            // T1 gets exactly one WWW record, and T2 gets none.
            Assert.Equal("WWW", db.Scalar("select group_concat(doctype) from csrectrans where reqno='T1'"));
            Assert.Equal(0L, db.Scalar("select count(*) from csrectrans where reqno='T2'"));
        }

        [Fact]
        public void AccountsAreImportedRowByRowSkippingTheHeadings()
        {
            DataTable sheet = new DataTable();
            // 21 columns: column 20 receives the row's result, and the others carry the sheet's
            // fields by position.
            for (int i = 0; i < 21; i++)
                sheet.Columns.Add("c" + i);
            // Row 0 stands for the heading row, which the import skips.
            sheet.Rows.Add(sheet.NewRow());
            DataRow ok = sheet.NewRow();
            sheet.Rows.Add(ok);
            // Columns used: 1 start date, 2 name, 3 employee number, 8 account ID, 9 password, 18
            // status.
            ok[1] = "2024/3/1"; ok[2] = "Zhou"; ok[3] = "E81"; ok[8] = "zhou01"; ok[9] = "pw"; ok[18] = "InUse";
            DataRow bad = sheet.NewRow();
            sheet.Rows.Add(bad);
            // An unparseable start date, so this row must fail.
            bad[1] = "not a date"; bad[3] = "E82"; bad[8] = "x"; bad[18] = "InUse";
            DataTable result = new ImportWWWAccount().SaveWWWAccount(sheet, "admin");
            // Column 20 stays DBNull for the saved row and is set for the failed one.
            Assert.Equal(DBNull.Value, result.Rows[1][20]);
            Assert.NotEqual(DBNull.Value, result.Rows[2][20]);
            AccountInfo account = new User("E81").GetAccount(AccountType.WWW, "zhou01");
            Assert.Equal(new DateTime(2024, 3, 1), account.StartDate);
            Assert.Equal("Zhou", db.Scalar("select EmpName from Account_UserInfo where EmpNo='E81'"));

            // The same sheet is reused for the email import, with an address in column 8 and a
            // status in column 16.
            sheet.Rows[1][8] = "zhou@corp.example"; sheet.Rows[1][16] = "InUse";
            new ImportEmailAccount().SaveEmailAccount(sheet, "admin");
            new ImportSMSAccount().SaveSMSAccount(sheet, "admin");
            Assert.Single(new User("E81").GetAccounts(AccountType.EMAIL));
            // The SMS import stores nothing for this sheet.
            Assert.Empty(new User("E81").GetAccounts(AccountType.SMS));
            Assert.True(new ImportDataCheck().ChkDateTime("2024-03-01"));
            // Month 13 is rejected.
            Assert.False(new ImportDataCheck().ChkDateTime("2024-13-01"));
        }

        [Fact]
        public void UserAccountsAreAddedUpdatedAndCancelled()
        {
            User user = new User("E91");
            AccountInfo account = new AccountInfo();
            account.AccountId = "e91";
            account.AccountType = AccountType.VPDN;
            account.Password = "a";
            Assert.True(user.AddOrUpdateAccount(account));
            account.Password = "b";
            // The same type and ID update the existing account instead of adding one, so a single
            // account with the new password remains.
            user.AddOrUpdateAccount(account);
            Assert.Equal("b", Assert.Single(user.GetAllAccounts()).Password);
            // E91 has no FTP account, so there is nothing to cancel and the result is false.
            Assert.False(user.CancelAccounts(AccountType.FTP));
            Assert.True(user.CancelAccount(AccountType.VPDN, "e91"));
            // CancelAccount keeps the account and sets its status to Cancel.
            Assert.Equal(AccountStatus.Cancel, user.GetAccount(AccountType.VPDN, "e91").Status);
        }

        [Fact]
        public void AccountOfARequestIsSavedFromItsDetail()
        {
            db.Exec("insert into csrequestmain (reqno, reqtype, empno, empname, createdt) values ('AU1', 'VPDN', 'E95', 'Hu', '2024-01-10 08:00:00')");
            // vpdnusetime '6' gives the account length in months.
            db.Exec("insert into csreqvpdn (reqno, userid, password, vpdnusetime) values ('AU1', 'hu01', 'pw', '6')");
            new csRequest().Update_AccountInfo("VPDN", "AU1", "lee");
            AccountInfo account = new User("E95").GetAccount(AccountType.VPDN, "hu01");
            Assert.Equal("pw", account.Password);
            // The expiry is six months after the request's createdt, at the same time of day.
            Assert.Equal(new DateTime(2024, 7, 10, 8, 0, 0), account.ExpireDate);
            Assert.Equal("lee", account.LastEditBy);
            // Update_AccountInfo also writes the request's employee name into Account_UserInfo.
            Assert.Equal("Hu", db.Scalar("select EmpName from Account_UserInfo where EmpNo='E95'"));
        }

        [Fact]
        public void LanguageLibraryFallsBackToTheKey()
        {
            db.Exec("insert into estringlib (stringkey, stringlanguage, stringholder) values ('hello', 'zh-TW', '你好')");
            db.Exec("insert into elnkurllib (stringkey, stringlanguage, stringholder, stringurl, openwintype, width, height) values ('help', 'zh-TW', 'Help', 'help.aspx', '_pop', '300', '200'), ('bad', 'zh-TW', 'Bad', 'x.aspx', '_self', '', '')");
            Assert.Equal("你好", csLanguageLib.get_LanguageString("hello", "zh-TW"));
            // A key with no entry for the language returns the key itself.
            Assert.Equal("hello", csLanguageLib.get_LanguageString("hello", "en-US"));
            // A link with width and height opens a titled pop-up with that size.
            Assert.Equal("javascript:openNewWinWithTitle('help.aspx','help','Help','300','200')", csLanguageLib.get_LinkUrl("help", "zh-TW"));
            // Empty width and height give a pop-up of the error page instead.
            Assert.StartsWith("javascript:openNewWin('../cs/ErrorPage.aspx?Error=Url_not_exist", csLanguageLib.get_LinkUrl("bad", "zh-TW"));
            // An unknown key gives a plain error-page address with type=3.
            Assert.Equal("../cs/ErrorPage.aspx?Error=none_not_exist&type=3", csLanguageLib.get_LinkUrl("none", "zh-TW"));
        }

        [Fact]
        public void UploadsAreCheckedAndBound()
        {
            // The allowed types are a comma-separated list with spaces and mixed case.
            db.Exec("insert into econtrolvalue (controlname, seqno, controlvalue) values ('UploadFileType', 0, 'jpg, PNG')");
            db.Exec("insert into commonupload (uploadid, regionid, filename) values ('U1', 2, 'a.png')");
            csCommonUpload upload = new csCommonUpload();
            // Only the last extension is checked, so a.jpg.png passes.
            Assert.True(upload.CheckUploadFileType("a.jpg.png"));
            Assert.False(upload.CheckUploadFileType("a.exe"));
            // A name that is nothing but an extension is refused.
            Assert.False(upload.CheckUploadFileType(".png"));
            Assert.True(new csReqBase().CheckUpload("U1", 2));
            // UpdateidForUpload moves the region-2 upload U1 to request R77.
            new csRequest().UpdateidForUpload("U1", 2, "R77");
            Assert.Equal("a.png", db.Scalar("select filename from commonupload where id='R77'"));
            // A request without uploads shows an empty string.
            Assert.Equal("", csRequest.ShowAppendix("R78"));
        }

        [Fact]
        public void PasswordOfAWwwRequestIsReadByVerifyCode()
        {
            db.Exec("insert into csreqwww (reqno, userid, password) values ('W5', 'w5', 'secret')");
            // csGetPwd reads connection details from an XML file, written here next to the
            // database file.
            string xml = Path.Combine(Path.GetDirectoryName(db.File), "db.xml");
            CommonFuns.Encrypt e = new CommonFuns.Encrypt();
            // Every field except DBServer is encoded with CommonFuns.Encrypt before it is written.
            File.WriteAllText(xml, "<root><db><DBServer>127.0.0.1</DBServer><DBName>" + e.Encode("pwd") + "</DBName><UserName>" + e.Encode("u") + "</UserName><PassWord>" + e.Encode("p") + "</PassWord></db></root>");
            Assert.Equal("secret", new csGetPwd(xml).Get_WWWPwdByVerifyCode("W5").Tables[0].Rows[0]["password"]);
        }

        [Fact]
        public void StationMenusAndDefaults()
        {
            db.Exec("insert into estation (stationid, stationname) values ('M-S', 'Menu station')");
            db.Exec("insert into csdepartment (deptid, stationid, deptname, isoperator) values ('M-D', 'M-S', 'Desk', 1)");
            db.Exec("insert into csdepartmenttype (deptid, depttype) values ('M-D', '112')");
            // mu has an empty default station, while estationidentity links mu to M-S and M-D as
            // leader.
            db.Exec("insert into eusers (logonname, defaultstation) values ('mu', '')");
            db.Exec("insert into estationidentity (objectid, stationid, depid, isleader) values ('mu', 'M-S', 'M-D', 1)");
            Assert.Equal("M-S", MulFactory.get_DefaultStation("mu", false));
            Assert.Equal("M-D", MulFactory.get_DefaultDept("mu", "M-S", false));
            Assert.Equal("M-D", MulFactory.get_DefaultDept("mu", "M-S", true));
            Assert.True(MulFactory.isLeader("mu", "M-S", "M-D"));
            // Department type 112, which M-D has, is accepted; 113 is refused.
            Assert.True(MulFactory.chkParaFromUrl("mu", "M-S", "M-D", "112", false));
            Assert.False(MulFactory.chkParaFromUrl("mu", "M-S", "M-D", "113", false));
            Assert.Equal("M-D", MulFactory.get_dispatchDeptid("M-S"));
            Assert.Equal("nope'", MulFactory.stationname("nope"));
        }

        [Fact]
        public void RemoteQueriesFindRequestsByEmployeeOrPhone()
        {
            db.Exec("insert into csrequestmain (reqno, reqtype, empno, phone) values ('X1', 'PBX', 'E21', '5551')");
            RemotingBusinessModel remote = new RemotingBusinessModel();
            // Either the employee number or the phone alone finds X1.
            Assert.Equal("X1", remote.GetRequestInfo("", "E21").Tables[0].Rows[0]["reqno"]);
            Assert.Equal("X1", remote.GetRequestInfo("5551", "").Tables[0].Rows[0]["reqno"]);
            db.Exec("insert into csrequestmain (reqno, reqtype) values ('X2', 'Trans')");
            db.Exec("insert into csrectrans (reqno, doctype) values ('X2', 'WWW')");
            // For a Trans request the detail DataSet carries a Work1 table read from csrectrans.
            Assert.Equal("WWW", remote.GetRequestDetail("X2").Tables["Work1"].Rows[0]["doctype"]);
            // An unknown request still returns a Basic table, just with no rows.
            Assert.Empty(remote.GetRequestDetail("none").Tables["Basic"].Rows);
        }
    }
}
