/*
 * Turns a procedure name and its @trantype parameter into SQLite text that runs in place of a
 * stored procedure, so callers keep calling procedures by name while the work runs as
 * parameterised SQL. Most texts sit in one case-insensitive table, keyed "name|trantype" for
 * branched procedures or by the bare name otherwise. The account-import entries are put together
 * from shared const fragments when the table is built. The two function-path branches are instead
 * built on each call, after a counting query against the database. GetProcedureText tries those
 * path branches first, then the exact branch, then the bare name, and then falls back to a
 * do-nothing statement or null. Nothing is written after the table is built, so calls share only
 * read-only data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Websharp.Base;

namespace BLL
{
    /// <summary>
    /// The stored procedures that the site calls by name, done on SQLite: each procedure, and each
    /// @trantype branch of it, is the parameterised SQL that does its work. Websharp's data access
    /// asks for them by the name in appSettings "Websharp.Procedures" (BLL.StoredProcedures, TelecomSvc).
    /// A procedure called with a @trantype it has no branch for does nothing, as the procedures'
    /// IF chains do; a procedure not listed here does not exist.
    /// </summary>
    public class StoredProcedures : IProcedureProvider
    {
        /// <summary>
        /// Spliced into every text that stamps a created, edited, dispatched or finished time, so
        /// that time comes from the database evaluating this expression when the statement runs,
        /// not from the C# clock. Being a const, it is folded at compile time into the other const
        /// fragments as well: UserInfoSave, RequestAccount and the texts DetailSave builds.
        /// Changing it therefore changes the time source of every such column at once.
        /// </summary>
        private const string Now = "getdate()";

        private static readonly Dictionary<string, string> Sql = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // requests
            { "csrequestmainsel_sp|ONE", "select * from csrequestmain where reqno=@reqno" },
            { "csrequestmainsel_sp|CATEGORYITEM", "select i.* from csbizcategoryitem i join csrequestmain m on i.bizid=m.reqtype where m.reqno=@reqno order by i.sortno" },
            { "csrequestmainsave_sp|NEW", "insert into csrequestmain (reqno, reqtype, createby, createdt, empno, empname, area, factory, priority, feecode, bu, reqdept, location, totalfeecode, phone, email, entitle, jobgrade, stationidfrom, stationiddispatch, assignstationid, status, lasteditby, lasteditdt, approveby) " +
                "values (@reqno, @reqtype, @createby, " + Now + ", @empno, @empname, @area, @factory, @priority, @feecode, @bu, @reqdept, @location, @totalfeecode, @tel, @email, @entitle, @jobgrade, @stationidfrom, @stationiddispatch, @assignstationid, @status, @lasteditby, " + Now + ", @approveby)" },
            { "csrequestmainsave_sp|EDIT", "update csrequestmain set empno=@empno, empname=@empname, feecode=@feecode, area=@area, factory=@factory, bu=@bu, reqdept=@reqdept, location=@location, status=@status, archiveno=@archiveno, note=@note, remark=@remark, priority=@priority, " +
                "lasteditby=@lasteditby, lasteditdt=" + Now + ", phone=@tel, email=@email, totalfeecode=@totalfeecode, jobgrade=@jobgrade, entitle=@entitle, stationidfrom=@stationidfrom, stationidto=@stationidto, stationiddispatch=@stationiddispatch, " +
                "assignstationid=@assignstationid, signer=@signer, mobilephone=@mobilephone, finishconfigdt=nullif(@finishconfigdt, ''), approveby=@approveby where reqno=@reqno" },
            { "csrequestmainsave_sp|UPDATESTATUS", "update csrequestmain set status=@status, archiveno=ifnull(@archiveno, archiveno), lasteditby=ifnull(@lasteditby, lasteditby), lasteditdt=" + Now + " where reqno=@reqno" },
            { "csrequestmainsave_sp|UPDATESTATUS2", "update csrequestmain set status_delay=@status_delay, lasteditby=@lasteditby, lasteditdt=" + Now + " where reqno=@reqno" },
            { "csrequestmainfind_sp", "select * from csrequestmain where ifnull(reqno, '') like ifnull(@reqno, '') || '%' and ifnull(empno, '') like ifnull(@empno, '') || '%' and ifnull(empname, '') like '%' || ifnull(@empname, '') || '%' " +
                "and ifnull(feecode, '') like ifnull(@feecode, '') || '%' and ifnull(area, '') like ifnull(@area, '') || '%' and ifnull(bu, '') like ifnull(@bu, '') || '%' " +
                "and (ifnull(@status, '') = '' or status = @status) and (ifnull(@priority, '') = '' or priority = @priority) order by reqno" },
            { "csReqBasicSel_sp|REQNO", "select * from csrequestmain where reqno=@reqno" },
            { "remotingservices|EXACTINFO1", "select * from csrequestmain where empno=@empno order by reqno" },
            { "remotingservices|EXACTINFO2", "select * from csrequestmain where phone=@phone order by reqno" },
            { "remotingservices|FAINTINFO", "select * from csrequestmain where ifnull(reqtype, '') like ifnull(@reqtype, '') || '%' and ifnull(reqno, '') like ifnull(@reqno, '') || '%' and ifnull(empno, '') like ifnull(@empno, '') || '%' " +
                "and ifnull(empname, '') like '%' || ifnull(@empname, '') || '%' and ifnull(feecode, '') like ifnull(@feecode, '') || '%' and ifnull(area, '') like ifnull(@area, '') || '%' and ifnull(bu, '') like ifnull(@bu, '') || '%' " +
                "and ifnull(reqdept, '') like ifnull(@reqdept, '') || '%' and ifnull(phone, '') like ifnull(@phone, '') || '%' and ifnull(location, '') like ifnull(@location, '') || '%' " +
                "and ifnull(priority, '') like ifnull(@priority, '') || '%' and ifnull(archiveno, '') like ifnull(@archiveno, '') || '%' order by reqno" },
            { "csreqlogsave_sp|NEW", "insert into csreqlog (reqno, ssno, logaction, logdetail, logby, logdt) select @reqno, (select ssno from csrequestmain where reqno=@reqno), @logaction, @logdetail, @logby, " + Now },
            { "csreqlogsel_sp|ONE", "select * from csreqlog where reqno=@reqno order by rowid" },
            { "csreqlogsel_sp|TWO", "select * from csreqlog where reqno=@reqno and ssno=@ssno order by rowid" },
            { "csreqverifysave_sp|VERIFY", "update cstmprequestmain set status=@status, reqno=@reqno, lasteditby=@lasteditby, lasteditdt=" + Now + " where ssno=@ssno and bizid=@bizid" },
            { "csreqsendemail_sp|SEARCH", "select reqno, reqtype, ssno, email from csrequestmain where reqno=@reqno and ifnull(email, '') <> ''" },
            { "csreqsendemail_sp|NEW", "insert into csreqsendemail (reqno, createdt) values (@reqno, " + Now + "); select last_insert_rowid()" },
            { "AutoSendmail_sp", "insert into csautomail (mailtype, reqtype, ssno, reqno, createdt) values (@mailtype, @reqtype, @ssno, @reqno, " + Now + ")" },
            { "AutoSendSMS_sp", "insert into csautosms (smstype, ssno, reqno, createdt) values (@smstype, @ssno, @reqno, " + Now + ")" },
            { "UserSatisfySave_Sp|INSERT", "insert into usersatisfy (reqno, newaction, status, remark, dispatchdept, lasteditby, lasteditdt) values (@reqno, @newaction, @status, @remark, @dispatchdept, @lasteditby, " + Now + ")" },
            { "csCheckVerifyCode_sp|WWWPWD", "select userid, password from csreqwww where reqno=@reqno" },
            { "elecsigngroupreocrdsel_sp|ONE", "select * from elecsigngroup where groupid=@groupid and depname=@depname and reqtype=@reqtype" },
            // requests filed on the web, and their receipt
            { "cstmprequestmainsel_sp|ONE", "select * from cstmprequestmain where bizid=@bizid and ssno=@ssno" },
            { "csTmpReqBasicSel_sp|SSNO", "select * from cstmprequestmain where ssno=@ssno order by seqno" },
            { "csTmpReqBasicSel_sp|ID", "select * from cstmprequestmain where ssno=@ssno order by seqno" },
            { "csTmpReqBasicSel_sp|SEARCH", "select * from cstmprequestmain where ifnull(ssno, '') like ifnull(@ssno, '') || '%' and ifnull(bizid, '') like ifnull(@reqtype, '') || '%' and ifnull(empno, '') like ifnull(@empno, '') || '%' " +
                "and (ifnull(@status, '') = '' or status = @status) and (ifnull(@datediff, '') = '' or julianday('now', 'localtime') - julianday(createdt) <= cast(@datediff as real)) order by ssno, seqno" },
            { "csTmpReqBasicSel_sp|STATUSSEARCH", "select t.*, m.status as reqstatus from cstmprequestmain t left join csrequestmain m on m.reqno=t.reqno where (t.ssno=@ssno or t.reqno=@reqno) and ifnull(t.bizid, '') like ifnull(@reqtype, '') || '%' order by t.ssno, t.seqno" },
            { "cstmpreqtranssel_sp|ALL", "select count(*) as Total from cstmprequestmain where status=11 and @docount=1; select * from cstmprequestmain where status=11 and ifnull(@docount, 0)<>1 order by ssno, seqno" },
            { "cstmpreqcommnetsel_sp|SEARCH", "select * from cstmpreqcommnet where ssno=@ssno order by seqno" },
            { "csReqPBXContact_sp|SEARCH", "select * from csreqpbxcontact where ssno=@ssno" },
            { "csreqsmstemplatesel_sp|SEARCH", "select * from csreqsmstemplate where ssno=@ssno" },
            { "csReqReceiveSave_sp|RECEIVE", "insert into csrequestmain (reqno, reqtype, ssno, dreceive, empno, empname, area, factory, bu, reqdept, location, phone, email, mobilephone, feecode, status, createby, createdt, lasteditby, lasteditdt, approveby, stationidfrom, stationiddispatch) " +
                "select @reqno, bizid, ssno, 1, empno, empname, area, factory, bu, reqdept, location, phone, email, mobilephone, feecode, @status, @lasteditby, " + Now + ", @lasteditby, " + Now + ", @approveby, stationid, ifnull(@stationiddispatchlst, stationiddispatch) from cstmprequestmain where ssno=@ssno and seqno=@seqno; " +
                "update cstmprequestmain set reqno=@reqno, status=12, lasteditby=@lasteditby, lasteditdt=" + Now + " where ssno=@ssno and seqno=@seqno; " +
                // the kind's detail row, from the values sent for it
                "insert into csreqwww (reqno, userid, password, reqlevel, status, remark, lasteditby, lasteditdt) select @reqno, @wwwuserid, @wwwpwd, @wwwlevel, @reqcategory, @reqnote, @lasteditby, " + Now + " where upper(@bizid)='WWW'; " +
                "insert into csreqpbx (reqno, reqlevel, fee, reqnote, phonecount, lasteditby, lasteditdt) select @reqno, @pbxlevel, @pbxmoney, @pbxremark, ifnull(@phonecount, 0), @lasteditby, " + Now + " where upper(@bizid)='PBX'; " +
                "insert into csreqvoip (reqno, category, reqtype, userid, fee, lasteditby, lasteditdt) select @reqno, ifnull(@voipcategory, ''), '', @voipuserid, @voipfee, @lasteditby, " + Now + " where upper(@bizid)='VOIP'; " +
                "insert into csreqvconf (reqno, meetdate, lasteditby, lasteditdt) select @reqno, @vconfmeetdate, @lasteditby, " + Now + " where upper(@bizid)='VCONF'; " +
                "insert into csreqemail (reqno, account1, account2, lasteditby, lasteditdt) select @reqno, @internetid, @notesid, @lasteditby, " + Now + " where upper(@bizid)='EMAIL'; " +
                "insert into csreqvpdn (reqno, lasteditby, lasteditdt) select @reqno, @lasteditby, " + Now + " where upper(@bizid)='VPDN'; " +
                "insert into csreqftp (reqno, lasteditby, lasteditdt) select @reqno, @lasteditby, " + Now + " where upper(@bizid)='FTP'; " +
                "insert into csreqsms (reqno, lasteditby, lasteditdt) select @reqno, @lasteditby, " + Now + " where upper(@bizid)='SMS'" },
            { "sp_transfer_tmpdata|TRANSFER", "insert into csreqcommnet (reqno, seqno, reqcategory, reqitem, description, unit, qty, lasteditby, lasteditdt) select t.reqno, c.seqno, c.reqcategory, c.reqitem, c.description, c.unit, ifnull(c.qty, 0), t.lasteditby, " + Now + " " +
                "from cstmpreqcommnet c join cstmprequestmain t on t.ssno=c.ssno where c.ssno=@ssno and upper(@reqtype)='COMMNET' and t.reqno is not null" },
            { "sp_transfer_tmpdata|GETRETURNID", "update cstmprequestmain set bgid=@bgid where ssno=@ssno" },
            // stations and their dispatch
            { "estationsel_sp|BYID", "select * from estation where stationid=@stationid" },
            { "estationsel_sp|ALL", "select * from estation order by stationid" },
            { "estationcontainsel_sp|Cascade", "select * from estationcontain where factoryid=@factory" },
            { "estationcontainsel_sp|GetStationid", "select stationid from estationcontain where factoryid=@factory" },
            { "estationcontainsel_sp|GetArea", "select distinct areaid from estationcontain where stationid=@stationid" },
            { "estationcontainsel_sp|GetFactory", "select * from estationcontain where stationid=@stationid and areaid=@area" },
            { "estationdeptsel_sp|SELDEPT", "select * from csdepartment where stationid=@stationid order by deptid" },
            { "estationtargetsel_sp|ByStationID", "select * from estationtarget where stationid=@stationid" },
            { "estationtargetsel_sp|getOpenCategory", "select t.bizid, b.bizname from estationtarget t left join csbizdeft b on b.bizid=t.bizid where t.stationid=@stationid" },
            { "estationautodispatchsel_sp|ONE", "select * from estationautodispatch where stationid=@stationid and bizid=@bizid" },
            { "estationdispatchsel_sp|ByReqno", "select * from estationdispatch where reqno=@reqno order by dispatchdt, rowid" },
            { "estationdispatchsel_sp|ONE", "select * from estationdispatch where reqno=@reqno and stationid=@stationid" },
            { "estationdispatchsel_sp|ONESTATION", "select d.*, m.reqtype, m.empno, m.empname, m.email, m.priority from estationdispatch d join csrequestmain m on m.reqno=d.reqno where d.reqno=@reqno and d.stationid=@stationid" },
            { "estationdispatchsave_sp|NEW", "insert into estationdispatch (reqno, stationid, status, dispatchby, dispatchdt, lasteditby, lasteditdt) values (@reqno, @stationid, @status, @dispatchby, " + Now + ", @dispatchby, " + Now + ")" },
            { "estationdispatchsave_sp|DELETE", "delete from estationdispatch where reqno=@reqno and stationid=@stationid" },
            { "estationdispatchsave_sp|UPDATE", "update estationdispatch set status=@status, dispatchby=@dispatchby, finishconfigdt=nullif(@finishconfigdt, ''), note=@note, lasteditdt=" + Now + " where reqno=@reqno and stationid=@stationid" },
            { "estationdispatchsave_sp|UPDATESTATUS", "update estationdispatch set status=@status, lasteditdt=" + Now + " where reqno=@reqno and stationid=@stationid" },
            { "estationdispatchsave_sp|EDIT", "update estationdispatch set status=@status, lasteditdt=" + Now + " where reqno=@reqno and stationid=@stationid" },
            { "estationoperationsave_sp|UPDATESTATUS", "update estationdispatch set status=@status, lasteditby=@lasteditby, lasteditdt=" + Now + " where reqno=@reqno and stationid=@stationid" },
            { "estationfunctionsave_sp|PREFINISH", "update estationdispatch set status=8, finishconfigdt=" + Now + ", lasteditdt=" + Now + " where reqno=@reqno and stationid=@stationid" },
            { "estationfunctionsave_sp|DeptConfig1", "update csreqdispatch set status=@status, lasteditdt=" + Now + " where reqno=@reqno and stationid=@stationid" },
            { "estationfunctionsel_sp|getReqtype", "select f.* from efunction f join estationfunction s on s.funid=f.funid where s.stationid=@stationid and f.parentid=@parentid and f.notshow=0 " +
                "and f.funid in (select functionid from epermission where enabled=1 and (objectid=@logonname or objectid in (select groupid from egroupmember where refid=@logonname))) order by f.sortno" },
            { "estationfunctionsel_sp|112", "select d.deptid from csdepartment d join csdepartmenttype t on t.deptid=d.deptid where d.stationid=@stationid and t.depttype='112'" },
            { "estationfunctionsel_sp|CurDispatchStation", "select stationiddispatch from csrequestmain where reqno=@reqno" },
            { "estationfunctionsel_sp|CurDispatchStation1", "select stationiddispatch from cstmprequestmain where ssno=@ssno and seqno=@seqno" },
            { "estationfunctionsel_sp|DefaultDeptType", "select t.depttype as DeptType from csdepartmenttype t join csdepartment d on d.deptid=t.deptid where t.deptid=@depid and d.stationid=@stationid" },
            { "estationfunctionsel_sp|GetDepyIDByType", "select d.deptid from csdepartment d join csdepartmenttype t on t.deptid=d.deptid where d.stationid=@stationid and t.depttype=@depttype" },
            { "estationidentitysel_sp|GetStationid", "select distinct i.stationid, s.stationname from estationidentity i join estation s on s.stationid=i.stationid where i.objectid=@objectid order by i.stationid" },
            { "estationidentitysel_sp|GetIdentity", "select i.depid as deptid, d.deptname from estationidentity i join csdepartment d on d.deptid=i.depid where i.objectid=@objectid and i.stationid=@stationid" },
            { "estationidentitysel_sp|getDefaultDept", "select depid from estationidentity where objectid=@objectid and stationid=@stationid and isdefault=1" },
            { "estationidentitysel_sp|isLeader", "select isleader from estationidentity where objectid=@objectid and stationid=@stationid and depid=@depid" },
            { "estationidentitysel_sp|GetUserByDeptid", "select u.* from eusers u join estationidentity i on i.objectid=u.logonname where i.depid=@depid and i.stationid=@stationid" },
            // departments and their dispatch
            { "csdepartmentsel_sp|ONE", "select * from csdepartment where deptid=@deptid" },
            { "csdepartmentsel_sp|ByStation", "select * from csdepartment where stationid=@stationid order by deptid" },
            { "csdepartmentsel_sp|ALL", "select * from csdepartment where @stationid is null or stationid=@stationid order by deptid" },
            { "csdepartmentsel_sp|SEARCH", "select * from csdepartment where issuspend=0 order by deptid" },
            { "csdepartmentsel_sp|GetOperator", "select * from csdepartment where stationid=@stationid and isoperator=1" },
            { "csdepartmenttypesel_sp|GetTypeByDept", "select * from csdepartmenttype where deptid=@deptid" },
            { "eTelphonesel_sp|ALL", "select * from etelphone order by phonedesc" },
            { "eTelphonesel_sp|ONE", "select * from etelphone where phonedesc=@phonedesc" },
            { "csreqdispatchsel_sp|REQNO", "select * from csreqdispatch where reqno=@reqno and ifnull(stationid, '') like @stationid order by seqno" },
            { "csreqdispatchsel_sp|Bytimes", "select * from csreqdispatch where reqno=@reqno and times=@times and dispatchdept=@dispatchdept" },
            { "csreqdispatchsel_sp|LAST", "select * from csreqdispatch where reqno=@reqno and times=@times and ifnull(stationid, '') like @stationid order by seqno" },
            { "csreqdispatchsel_sp|ONE", "select * from csreqdispatch where reqno=@reqno and dispatchdept like @dispatchdept and ifnull(stationid, '') like @stationid order by seqno" },
            { "csreqdispatchsel_sp|UNIQUE", "select * from csreqdispatch where reqno=@reqno and seqno=@seqno and ifnull(stationid, '') like @stationid" },
            { "csreqdispatchsave_sp|NEW", "insert into csreqdispatch (reqno, seqno, times, status, dispatchdept, dispatchby, dispatchdt, stationid, lasteditby, lasteditdt) values (@reqno, @seqno, @times, @status, @dispatchdept, @dispatchby, " + Now + ", @stationid, @dispatchby, " + Now + ")" },
            { "csreqdispatchsave_sp|UPDATEALL", "update csreqdispatch set times=@times, dispatchdept=@dispatchdept, dispatchby=@dispatchby, dispatchdt=nullif(@dispatchdt, ''), receiveby=@receiveby, receivedt=nullif(@receivedt, ''), status=@status, duedate=nullif(@duedate, ''), " +
                "incharge=@incharge, note=@note, refno1=@refno1, lasteditby=@lasteditby, lasteditdt=" + Now + ", isdisposed=@isdisposed, profinishdt=nullif(@profinishdt, ''), prefinishdt=nullif(@prefinishdt, '') where reqno=@reqno and seqno=@seqno and stationid=@stationid" },
            { "csreqdispatchsave_sp|UPDATESTATUS", "update csreqdispatch set status=@status, lasteditdt=" + Now + " where reqno=@reqno and seqno=@seqno and stationid=@stationid" },
            { "csreqdispatchsave_sp|DELETE", "delete from csreqdispatch where reqno=@reqno and seqno=@seqno and stationid=@stationid" },
            { "csreqmanhoursel_sp|HISTORY", "select sum(manhour) as manhour from csreqmanhour where reqno=@reqno and logonname=@logonname" },
            { "csreqmanhoursel_sp|ONE", "select * from csreqmanhour where reqno=@reqno and usertype=@usertype and logonname=@empid and (@stationid is null or stationid=@stationid)" },
            { "csrectranssave_sp|EDIT", "update csrectrans set docstatus=@docstatus, isfinishser=@isfinishser, serperson=@serperson, sertime=@sertime, isfinishpro=@isfinishpro, properson=@properson, protime=@protime, lasteditby=@lasteditby, lasteditdt=" + Now + " where reqno=@reqno and doctype=@doctype; " +
                "insert into csrectrans (reqno, doctype, docstatus, isfinishser, serperson, sertime, isfinishpro, properson, protime, lasteditby, lasteditdt) select @reqno, @doctype, @docstatus, @isfinishser, @serperson, @sertime, @isfinishpro, @properson, @protime, @lasteditby, " + Now + " where changes()=0" },
            { "csrectranssave_sp|EDITPRO", "update csrectrans set docstatus=@docstatus, isfinishpro=@isfinishpro, properson=@properson, protime=@protime, lasteditby=@lasteditby, lasteditdt=" + Now + " where reqno=@reqno and doctype=@doctype; " +
                "insert into csrectrans (reqno, doctype, docstatus, isfinishpro, properson, protime, lasteditby, lasteditdt) select @reqno, @doctype, @docstatus, @isfinishpro, @properson, @protime, @lasteditby, " + Now + " where changes()=0" },
            { "csrectranssel_sp|ONE", "select * from csrectrans where reqno=@reqno and doctype like @doctype" },
            { "csrectranssave_sp|EDITPRO2", "update csrectrans set docstatus=@docstatus, isfinishpro=@isfinishpro, properson=@properson, protime=@protime, lasteditby=@lasteditby, lasteditdt=" + Now + " where reqno=@reqno and doctype=@doctype" },
            // sign-off
            { "SignNodesSel_sp|ONE", "select * from signnodes where reqno=@reqno and seqno=@seqno" },
            { "SignNodesSel_sp|GetSigners", "select distinct u.logonname from eusers u join epermission p on p.objectid=u.logonname join efunction f on f.funid=p.functionid " +
                "where f.type=@reqtype and p.rights=@rights and p.stationid=@stationid and p.enabled=1 order by u.logonname" },
            // the detail of each kind of request
            { "csreqpbxsel_sp", "select * from csreqpbx where reqno=@reqno" },
            { "csreqvoipsel_sp|ONE", "select * from csreqvoip where reqno=@reqno and category=@category and reqtype=@reqtype" },
            { "csreqvoipsel_sp|BYREQNO", "select * from csreqvoip where reqno=@reqno" },
            { "csreqvoipsel_sp|ALL", "select * from csreqvoip order by reqno" },
            { "csreqvoipsel_sp|REQNOTE", "select reqno, reqnote from csreqvoip where reqno=@reqno" },
            { "csreqvoipsel_sp|VOIPREQTYPE", "select controlvalue, description from econtrolvalue where controlname='VOIP_REQTYPE' order by seqno" },
            { "csreqvoipsel_sp|VOIPCATEGORY", "select v.category, c.categoryname from csreqvoip v left join csbizcategory c on c.bizid='VOIP' and c.categoryid=v.category and (@lngver is null or c.lngver=@lngver) where v.reqno=@reqno" },
            { "csreqftpsel_sp", "select * from csreqftp where reqno=@reqno" },
            { "csreqemailsel_sp", "select * from csreqemail where reqno=@reqno" },
            { "csreqspecialsel_sp|ONE", "select * from csreqspecial where reqno=@reqno and category like ifnull(@category, '%') and reqitem like ifnull(@reqitem, '%')" },
            { "csreqspecialsel_sp|BYREQNO", "select * from csreqspecial where reqno=@reqno" },
            { "csreqtranssel_sp", "select * from csreqtrans where reqno=@reqno" },
            { "csreqvconfsel_sp", "select * from csreqvconf where reqno=@reqno" },
            { "csreqcommnetsel_sp|ONE", "select * from csreqcommnet where reqno=@reqno and seqno=@seqno" },
            { "csreqcommnetsel_sp|BYREQNO", "select * from csreqcommnet where reqno=@reqno order by seqno" },
            { "csreqcommnetsel_sp|ALL", "select * from csreqcommnet order by reqno, seqno" },
            { "csreqconcallsel_sp|ONE", "select * from csreqconcall where reqno=@reqno" },
            { "csreqconcallsel_sp|SEARCH", "select * from csreqconcall order by reqno" },
            { "csrecconcallsel_sp|ONE", "select * from csrecconcall where reqno=@reqno and (@stationid is null or stationid=@stationid)" },
            { "csrecconcallsel_sp|SEARCH", "select * from csrecconcall where @stationid is null or stationid=@stationid order by reqno" },
            { "csreqvpdnsel_sp", "select * from csreqvpdn where reqno=@reqno" },
            { "csreqwwwsel_sp", "select * from csreqwww where reqno=@reqno" },
            { "csreqwlansel_sp", "select * from csreqwlan where reqno=@reqno" },
            { "csreqsmssel_sp", "select * from csreqsms where reqno=@reqno" },
            { "csreqshortnosel_sp|ONE", "select * from csreqshortno where reqno=@reqno and mobilephone=@mobilephone" },
            { "csreqshortnosel_sp|BYREQNO", "select * from csreqshortno where reqno=@reqno order by mobilephone" },
            // EmailWWW, Receive and Task requests are received into no detail table and have no detail class: no rows
            { "csreqEmailWWWsel_sp", "select null as reqno where 0" },
            { "csreqReceivesel_sp", "select null as reqno where 0" },
            { "csreqTasksel_sp", "select null as reqno where 0" },
            // service kinds, categories and e-sheets
            { "csbizdeftsel_sp|ONE", "select * from csbizdeft where bizid=@bizid" },
            { "csbizcategorysel_sp|CATEGORYNAMESEL", "select categoryid, categoryname from csbizcategory where bizid=@bizid and (@lngver is null or lngver=@lngver) order by sortno" },
            { "csbizcategorysel_sp|CATEGORYITEM", "select * from csbizcategory where bizid=@bizid order by sortno" },
            { "csbizcategoryitemsel_sp|BIZCATITEM", "select * from csbizcategoryitem where bizid=@bizid order by categoryid, sortno" },
            { "csbizcategoryitemsel_sp|CATEGORYITEMNAME", "select * from csbizcategoryitem where bizid=@bizid and categoryid=@categoryid and (@lngver is null or lngver=@lngver) order by sortno" },
            { "csbizcategoryitemsel_sp|CATEGORYITEMNAME2", "select i.* from csbizcategoryitem i join csbizcategory c on c.bizid=i.bizid and c.categoryid=i.categoryid where i.bizid=@bizid and (c.categoryname=@categoryname or c.categoryid=@categoryname) order by i.sortno" },
            { "csbizcategoryitemsel_sp|GETFACTORY", "select i.itemname, i.itemvalue from csbizcategoryitem i join csbizcategory c on c.bizid=i.bizid and c.categoryid=i.categoryid where i.bizid=@bizid and (c.categoryname=@categoryname or c.categoryid=@categoryname) and (@lngver is null or i.lngver=@lngver) order by i.sortno" },
            { "csSheetContentsel_sp|SEARCH", "select * from cssheetcontent where bizid=@bizid and groupname=@groupname and (@lngver is null or lngver=@lngver) and (@templateid is null or templateid=@templateid) order by sortno" },
            { "csSheetContentsel_sp|GETCONTENT", "select * from cssheetcontent where bizid=@bizid and categoryid=@categoryid and (@templateid is null or templateid=@templateid) and (@lngver is null or lngver=@lngver) order by sortno" },
            { "csSheetContentsel_sp|SELVALUE", "select * from cssheetcontent where bizid=@bizid and categoryid=@categoryid and ifnull(value, '') <> '' and (@lngver is null or lngver=@lngver) order by sortno" },
            { "templatetofactorysel_sp|GetCategoryName", "select categoryname as CategoryName from csbizcategory where categoryid=@categoryid and bizid=@bizid and (@lngver is null or lngver=@lngver)" },
            { "templatetofactorysel_sp|GetTempIDByFactory", "select templateid from templatetofactory where area=@area and factory=@factory and templateheader=@templateheader" },
            { "templatetofactorysel_sp|getHeaderByValue", "select controlvalue from econtrolvalue where controlname='TEMPLATE_HEADER' and refno1=@bindvalue" },
            { "commonuploadsel_sp|SEARCH", "select * from commonupload where uploadid=@uploadid and regionid=@regionid" },
            { "commonuploadsel_sp|SELBYID", "select filename from commonupload where id=@id" },
            { "commonuploadsave_sp|UPDATE_ID", "update commonupload set id=@id, lasteditdt=" + Now + " where uploadid=@uploadid and regionid=@regionid" },
            // users, groups, permissions, functions, control values, visits
            { "euserssel_sp|ONE", "select * from eusers where logonname=@logonname" },
            { "euserssel_sp|SEARCH", "select * from eusers u where (ifnull(@logonname, '')='' or u.logonname=@logonname) and (ifnull(@groupid, '')='' or u.logonname in (select refid from egroupmember where groupid=@groupid)) order by logonname" },
            { "euserssel_sp|USERTYPE", "select u.* from eusers u join egroupmember m on m.refid=u.logonname where m.groupid=@groupid order by m.sortno" },
            { "euserssel_sp|USERTYPEunSel", "select u.* from eusers u join egroupmember m on m.refid=u.logonname where m.groupid=@groupid order by m.sortno" },
            { "euserssel_sp|USERTYPESel", "select u.* from eusers u join egroupmember m on m.refid=u.logonname where m.groupid=@groupid and u.logonname not in (select ifnull(signer, '') from signnodes where reqno=@reqno) order by m.sortno" },
            { "euserssel_sp|UserWithOutPer", "select * from eusers where logonname not in (select objectid from epermission where functionid=@functionid and stationid=@stationid) order by logonname" },
            { "euserssel_sp|GetDefaultStation", "select defaultstation from eusers where logonname=@logonname" },
            { "euserssave_sp|NEW", "insert into eusers (logonname, password, fullname, empno, isadmin, mobilephone, email, phone, loginurl, defaultstation, lasteditby, lasteditdt) values (@logonname, @password, @fullname, @empno, ifnull(@isadmin, 0), @mobilephone, @email, @phone, @loginurl, @defaultstation, @lasteditby, " + Now + ")" },
            { "euserssave_sp|EDIT", "update eusers set password=ifnull(@password, password), fullname=@fullname, empno=@empno, isadmin=ifnull(@isadmin, isadmin), mobilephone=@mobilephone, email=@email, phone=@phone, loginurl=@loginurl, defaultstation=@defaultstation, lasteditby=@lasteditby, lasteditdt=" + Now + " where logonname=@logonname" },
            { "euserssave_sp|DELETE", "delete from eusers where logonname=@logonname" },
            { "eWebUrlsel_sp|SEARCH", "select * from eweburl where webid=@webid" },
            { "egroupsel_sp|SEARCH", "select * from egroup where type=@type order by groupid" },
            { "egroupsel_sp|GroupWithOutPer", "select * from egroup where groupid not in (select objectid from epermission where functionid=@functionid and stationid=@stationid) order by groupid" },
            { "egroupmembersel_sp|SEARCH", "select * from egroupmember where groupid=@groupid and (ifnull(@refid, '')='' or refid=@refid) order by sortno desc" },
            { "epermissionsel_sp|SEARCH", "select * from epermission where (ifnull(@objectid, '')='' or objectid=@objectid) and (ifnull(@functionid, '')='' or functionid=@functionid) and (ifnull(@rights, '')='' or rights=@rights) and (ifnull(@stationid, '')='' or stationid=@stationid)" },
            { "epermissionsel_sp|FuncPerList", "select * from epermission where functionid=@functionid and stationid=@stationid order by objectid, rights" },
            { "epermissionsave_sp|NEW", "insert into epermission (objectid, functionid, rights, enabled, stationid) values (@objectid, @functionid, @rights, ifnull(@enabled, 1), @stationid)" },
            { "epermissionsave_sp|EDIT", "update epermission set enabled=@enabled where objectid=@objectid and functionid=@functionid and rights=@rights and stationid=@stationid" },
            { "epermissionsave_sp|DELETE", "delete from epermission where objectid=@objectid and functionid=@functionid and (ifnull(@rights, '')='' or rights=@rights) and stationid=@stationid" },
            { "efunctionsel_sp|ALL", "select * from efunction order by parentid, sortno" },
            { "efunctionsel_sp|ONE", "select * from efunction where funid=@funid" },
            { "efunctionsel_sp|FUNCTYPE", "select * from efunction where type=@type order by sortno" },
            { "efunctionsel_sp|BYTYPE", "select * from efunction where type=@type order by sortno" },
            { "efunctionsel_sp|LOADSUBFUNC", "select * from efunction where parentid=@parentid order by sortno" },
            { "efunctionsel_sp|LOADFUNC", "select * from efunction where parentid=@parentid and notshow=0 and funid in (select functionid from epermission where enabled=1 and (objectid=@logonname " +
                "or objectid in (select b.groupid from egroupmember a, egroup b where b.type='users' and a.refid=@logonname and a.groupid=b.groupid))) order by sortno" },
            { "efunctionsel_sp|PAGE", "select * from efunction where ifnull(funurl, '')<>'' and funid in (select functionid from epermission where enabled=1 and (objectid=@logonname " +
                "or objectid in (select b.groupid from egroupmember a, egroup b where b.type='users' and a.refid=@logonname and a.groupid=b.groupid))) order by parentid, sortno" },
            { "efunctionsave_sp|NEW", "insert into efunction (funid, parentid, funname, funnameeng, funlevel, sortno, notshow, funurl, description, type) values (@funid, @parentid, @funname, @funnameeng, @funlevel, @sortno, ifnull(@notshow, 0), @funurl, @description, @type)" },
            { "efunctionsave_sp|EDIT", "update efunction set parentid=@parentid, funname=@funname, funnameeng=@funnameeng, funlevel=@funlevel, sortno=@sortno, notshow=ifnull(@notshow, notshow), funurl=@funurl, description=@description, type=@type where funid=@funid" },
            { "efunctionsave_sp|DELETE", "delete from efunction where funid=@funid" },
            { "econtrolvaluesel_sp|ALL", "select * from econtrolvalue order by controlname, seqno" },
            { "econtrolvaluesel_sp|SEARCH", "select * from econtrolvalue where controlname like '%' || @controlname || '%' order by controlname, seqno" },
            { "econtrolvaluesel_sp|ONE", "select * from econtrolvalue where controlname=@controlname and seqno=@seqno" },
            { "econtrolvaluesel_sp|CONTROLNAME", "select * from econtrolvalue where controlname=@controlname and (@lngver is null or lngver=@lngver) order by seqno" },
            { "econtrolvaluesel_sp|CONTROLVALUE", "select * from econtrolvalue where controlname=@controlname and controlvalue=@controlvalue and (@lngver is null or lngver=@lngver) order by seqno" },
            { "eVisitStatisticsSave_sp|NEW", "insert into evisitstatistics (requesttime, classname, loginuser, timespend, url, sessionid, ip, pcname, mac) values (@requesttime, @classname, @loginuser, @timespend, @url, @sessionid, @ip, @pcname, @mac)" },
            // language library
            { "estringlibsel_sp|ONE", "select * from estringlib where stringkey=@stringkey and stringlanguage=@stringlanguage" },
            { "eImagelibsel_sp|ONE", "select * from eimagelib where stringkey=@stringkey and stringlanguage=@stringlanguage" },
            { "eMessageLibsel_sp|ONE", "select * from emessagelib where stringkey=@stringkey and stringlanguage=@stringlanguage" },
            { "eLnkurllibsel_sp|ONE", "select * from elnkurllib where stringkey=@stringkey and stringlanguage=@stringlanguage" },
            // accounts
            { "ImportAccountInfo_sp|EMAIL", UserInfoSave + DetailSave("@emailid", "null") },
            { "ImportAccountInfo_sp|SMS", UserInfoSave + DetailSave("@smsid", "null") },
            { "ImportAccountInfo_sp|WWW", UserInfoSave + DetailSave("@userid", "@password") },
            { "AccountManagementProcess_sp|PrcessAccountAndUseInfo", UserInfoSave.Replace("@remark", "@userremark") +
                "update Account_Detail set EmpNo=@empno, ReqNo=@reqno, Password=@password, Status='InUse', StartDate=@startdate, ExpireDate=@expiredate, Remark=@accounremark, LastEditBy=@lasteditby, LastEditDt=" + Now + " where AccountId=@accountid and AccountType=@accounttype collate nocase; " +
                "insert into Account_Detail (AccountId, AccountType, EmpNo, ReqNo, Password, Status, StartDate, ExpireDate, Remark, CreateDt, CreateBy, LastEditDt, LastEditBy) " +
                "select @accountid, @accounttype, @empno, @reqno, @password, 'InUse', @startdate, @expiredate, @accounremark, " + Now + ", @createby, " + Now + ", @lasteditby where changes()=0" },
            { "account_update_sp", "insert or ignore into Account_UserInfo (EmpNo, CreateBy, createdt) select EmpNo, @lasteditby, " + Now + " from " + RequestAccount + " a; " +
                "update Account_UserInfo set EmpName=a.EmpName, Area=a.Area, Factory=a.Factory, BG=a.Bu, Bu=a.Bu, Department=a.Department, FeeCode=a.FeeCode, BUCode='', Duty=a.Duty, longevity=a.longevity, " +
                "Email=a.Email, Ext=a.Ext, MobilePhone=a.MobilePhone, Remark=a.UserRemark, LastEditBy=@lasteditby, LastEditDt=" + Now + " from " + RequestAccount + " a where Account_UserInfo.EmpNo=a.EmpNo; " +
                "update Account_Detail set EmpNo=a.EmpNo, ReqNo=@reqno, Password=a.Password, Status='InUse', StartDate=a.StartDate, ExpireDate=a.ExpireDate, Remark=a.Remark, LastEditBy=@lasteditby, LastEditDt=" + Now +
                " from " + RequestAccount + " a where Account_Detail.AccountId=a.AccountId and Account_Detail.AccountType=@reqtype collate nocase; " +
                "insert into Account_Detail (AccountId, AccountType, EmpNo, ReqNo, Password, Status, StartDate, ExpireDate, Remark, CreateDt, CreateBy, LastEditDt, LastEditBy) " +
                "select AccountId, @reqtype, EmpNo, @reqno, Password, 'InUse', StartDate, ExpireDate, Remark, " + Now + ", @lasteditby, " + Now + ", @lasteditby from " + RequestAccount + " a where changes()=0" },
            { "account_basicinfosel_sp|SelAccountSingly", "select * from Account_Detail where EmpNo=@empno order by AccountType, AccountId" },
            { "Account_logSave_sp|NEW", "insert into Account_Log (AccountID, seqno, accounttype, logaction, logdetail, logby, logdt) values (@accountid, @seqno, @accounttype, @logaction, @logdetail, @logby, " + Now + ")" },
        };

        /// <summary>The employee's row of Account_UserInfo, added or brought up to date.</summary>
        private const string UserInfoSave =
            "insert or ignore into Account_UserInfo (EmpNo, CreateBy, createdt) values (@empno, @createby, " + Now + "); " +
            "update Account_UserInfo set EmpName=@empname, Area=@area, Factory=@factory, BG=@bg, Bu=@bu, Department=@department, FeeCode=@feecode, BUCode=@bucode, Duty=@duty, " +
            "longevity=@longevity, Email=@email, Ext=@ext, MobilePhone=@mobilephone, Remark=@remark, LastEditBy=@lasteditby, LastEditDt=" + Now + " where EmpNo=@empno; ";

        /// <summary>
        /// The account that request @reqno of kind @reqtype gives, as BasicInfo.NeedAccountAction takes it from the kind's detail
        /// (the employee number when it names none, as EForm.RecordNewAccount does), with the requester's fields that RecordNewAccount sends.
        /// </summary>
        private const string RequestAccount = "(select m.empno as EmpNo, m.empname as EmpName, m.area as Area, m.factory as Factory, m.bu as Bu, m.reqdept as Department, m.feecode as FeeCode, " +
            "m.jobgrade as Duty, m.entitle as longevity, m.email as Email, m.phone as Ext, m.mobilephone as MobilePhone, m.note as UserRemark, ifnull(nullif(trim(d.id), ''), m.empno) as AccountId, " +
            "d.pw as Password, d.remark as Remark, case when d.months is not null then m.createdt end as StartDate, datetime(m.createdt, '+' || d.months || ' months') as ExpireDate from csrequestmain m join (" +
            "select reqno, userid as id, password as pw, remark, null as months from csreqwww where upper(@reqtype)='WWW' " +
            "union all select reqno, replace(account1, '@corpmail.example', ''), '', reqnote, null from csreqemail where upper(@reqtype)='EMAIL' " +
            "union all select reqno, userid, password, reqnote, ifnull(vpdnusetime, '') from csreqvpdn where upper(@reqtype)='VPDN' " +
            "union all select reqno, userid, password, reqnote, null from csreqftp where upper(@reqtype)='FTP' and upper(reqcategory)='NEW' " +
            "union all select reqno, userid, '', reqnote, null from csreqpbx where upper(@reqtype)='PBX' and upper(category)='BIZC-001' " +
            "union all select reqno, userid, password, reqnote, null from csreqvoip where upper(@reqtype)='VOIP' and upper(reqtype)='NEW' " +
            "union all select reqno, smsaccount, smspwd, reqnote, null from csreqsms where upper(@reqtype)='SMS' and upper(reqcategory)='NEW') d on d.reqno=m.reqno where m.reqno=@reqno limit 1)";

        /// <summary>The apply date as the import reads it (y/M/d or y-M-d, with or without leading zeros), written yyyy-MM-dd.</summary>
        private const string ApplyDate = "case when ifnull(@applydate, '') = '' then null else printf('%04d-%02d-%02d', " + Dashed + ", " + MonthDay + ", substr(" + MonthDay + ", instr(" + MonthDay + ", '-') + 1)) end";
        private const string Dashed = "replace(@applydate, '/', '-')";
        /// <summary>
        /// The text after the first dash, that is month and day: "12-3-4" gives "3-4". ApplyDate
        /// reads the month from its leading digits (3, written "03") and the day from what follows
        /// its own first dash (4, written "04"), giving "0012-03-04". Leading zeros in the input
        /// change nothing, because each part is read as a number. With no dash at all, instr gives
        /// 0, so this becomes the whole string and the month and day repeat the year's digits.
        /// </summary>
        private const string MonthDay = "substr(" + Dashed + ", instr(" + Dashed + ", '-') + 1)";

        /// <summary>The imported account (of type @trantype), added or brought up to date; the apply date starts it.</summary>
        private static string DetailSave(string accountId, string password)
        {
            // Builds an upsert for one imported account. The update matches on account id and on
            // @trantype as the account type, compared without case, and the insert runs only when
            // changes() shows that the update touched no row. accountId and password are SQL
            // fragments, not values: EMAIL passes "@emailid" and "null", storing a NULL password,
            // while WWW passes "@userid" and "@password". The update keeps ReqNo and CreateDt, and
            // a new row gets an empty ReqNo. StartDate is NULL when @applydate is null or empty.
            // UserInfoSave's trailing "; " separates it from this text.
            return "update Account_Detail set EmpNo=@empno, Password=" + password + ", Status=@status, StartDate=" + ApplyDate + ", Remark=@remark, LastEditBy=@lasteditby, LastEditDt=" + Now +
                " where AccountId=" + accountId + " and AccountType=@trantype collate nocase; " +
                "insert into Account_Detail (AccountId, AccountType, EmpNo, ReqNo, Password, Status, StartDate, Remark, CreateDt, CreateBy, LastEditDt, LastEditBy) " +
                "select " + accountId + ", @trantype, @empno, '', " + password + ", @status, " + ApplyDate + ", @remark, " + Now + ", @createby, " + Now + ", @lasteditby where changes()=0";
        }

        /// <summary>
        /// efunctionsel_sp GETPATH (GETPATHENG): one result set for each function from @funid up to the top
        /// of the menu, the function itself first, each holding its name (English name): as many sets as the
        /// function has levels, which are counted first.
        /// </summary>
        private static string FunctionPath(string nameColumn, QueryParameterCollection parameters)
        {
            // The recursive CTE walks up the menu from @funid. Row n=0 is the function itself, and
            // each further row is the parent of the previous one, with n one higher, until a
            // parentid matches no funid. The walk ends only when the parent chain reaches such a
            // parentid, so no function may be its own ancestor. nameColumn is spliced in as a
            // column name, and only the two fixed names passed by GetProcedureText reach it. This
            // text becomes the prefix of every statement built below, since each separate
            // statement needs its own CTE.
            string path = "with recursive path (parentid, name, n) as (select parentid, " + nameColumn + ", 0 from efunction where funid=@funid " +
                "union all select f.parentid, f." + nameColumn + ", path.n + 1 from efunction f join path on f.funid=path.parentid) ";
            // Runs a counting query now, while the text is still being built, on a new BLLBase's
            // DBConn with the caller's parameters, so @funid must already be set. A GETPATH call
            // therefore reaches the database twice: once here and once when the returned text
            // runs. The count is the number of result sets the text will yield. A @funid matching
            // no function gives 0. Example: a function directly under a top item, whose parentid
            // matches no funid, gives rows n=0 and n=1, so levels is 2.
            int levels = Convert.ToInt32(new BLLBase().DBConn.ExecuteScalar(CommandType.Text, path + "select count(*) from path", parameters));
            // A builder is used because the long CTE prefix is appended once per level, and the
            // finished text is made fresh on every call, since its number of statements depends on
            // the data.
            StringBuilder sql = new StringBuilder();
            // Emits one statement per level, from n=0 upward, each repeating the CTE and selecting
            // a single name. Result set k therefore holds the name k steps above @funid: the first
            // set is the function itself and the last is its topmost ancestor. With levels 2 the
            // text is the CTE plus "select name from path where n=0; ", followed by the CTE plus
            // "select name from path where n=1; ".
            for (int n = 0; n < levels; n++)
                sql.Append(path).Append("select name from path where n=").Append(n).Append("; ");
            // Every statement ends in "; ", so the text ends with that separator. With levels 0
            // the loop never runs and the result is an empty string rather than null, so the
            // GETPATH branches always return non-null text.
            return sql.ToString();
        }

        public string GetProcedureText(string procedureName, QueryParameterCollection parameters)
        {
            // The branch selector. It is joined to the name as text, so any value whose string
            // form equals a branch name picks that branch: the string "ONE" with "csreqvoipsel_sp"
            // gives the key "csreqvoipsel_sp|ONE". A null value joins as nothing, leaving a key
            // ending in "|", which neither path check below matches.
            object trantype = parameters["@trantype"];
            // The two function-path branches are checked before the table because their text is
            // built from the database on each call, not stored. The comparison ignores case, so
            // "getpath" also lands here. This branch walks the funname column, which
            // efunctionsave_sp fills from @funname.
            if (string.Equals(procedureName + "|" + trantype, "efunctionsel_sp|GETPATH", StringComparison.OrdinalIgnoreCase))
                return FunctionPath("funname", parameters);
            // Same walk, reading funnameeng, which efunctionsave_sp fills from @funnameeng. Both
            // checks compare the whole joined key rather than a prefix, so GETPATHENG never
            // matches the GETPATH check above. A GETPATHENG call still runs the counting query
            // first, like GETPATH.
            if (string.Equals(procedureName + "|" + trantype, "efunctionsel_sp|GETPATHENG", StringComparison.OrdinalIgnoreCase))
                return FunctionPath("funnameeng", parameters);
            // Filled as an out argument by TryGetValue. After a failed lookup it holds null, which
            // is why each lookup below returns only inside its own success branch.
            string sql;
            // Exact branch first: "csrequestmainsave_sp" with @trantype "EDIT" returns that
            // update. The null check skips the lookup when @trantype is null, because no key ends
            // in a bare "|". Procedures stored under a bare name are never found here, since their
            // keys have no "|" part.
            if (trantype != null && Sql.TryGetValue(procedureName + "|" + trantype, out sql))
                return sql;
            // Procedures stored under a bare name ignore @trantype: "csreqpbxsel_sp" returns its
            // select whether @trantype is "ONE", anything else, or null. This runs after the exact
            // lookup, so a name stored in both forms would use the branch whenever @trantype names
            // one.
            if (Sql.TryGetValue(procedureName, out sql))
                return sql;
            // Reached only when neither lookup matched. It scans every key in turn to tell a
            // listed procedure called with an unlisted @trantype apart from a name that is not
            // listed at all.
            foreach (string name in Sql.Keys)
            {
                // The "|" is part of the prefix, so a shorter name such as "csreqvoip" is not
                // taken for "csreqvoipsel_sp". A match returns ";", an empty statement that
                // neither changes nor returns anything, like an IF chain with no branch for the
                // value. For example, "csrequestmainsave_sp" with @trantype "DELETE" has no branch
                // and gets ";".
                if (name.StartsWith(procedureName + "|", StringComparison.OrdinalIgnoreCase))
                    return ";";
            }
            // Null means the name is in the table neither as a bare key nor with any branch. It is
            // the only case that returns null, since every listed name gets either its text or
            // ";".
            return null;
        }
    }
}
