-- TelecomSvc: the tables of the telecom service-request site (SQLite).
-- Requests, their stations, departments and sign-off
create table csrequestmain (reqno varchar primary key, reqtype varchar, ssno varchar, dreceive bit not null default 0,
  empno varchar, empname varchar, jobgrade varchar, entitle varchar, feecode varchar, area varchar, factory varchar, bu varchar,
  reqdept varchar, location varchar, createby varchar, createdt datetime, status int, status_delay varchar, finishconfigdt datetime,
  archiveno varchar, note varchar, remark varchar, priority varchar, lasteditby varchar, lasteditdt datetime, phone varchar,
  totalfeecode varchar, email varchar, mobilephone varchar, stationidfrom varchar, stationiddispatch varchar, stationidto varchar,
  signer varchar, assignstationid varchar, approveby varchar);
create table csreqlog (reqno varchar, ssno varchar, logaction varchar, logdetail varchar, logby varchar, logdt datetime);
create table estation (stationid varchar primary key, stationname varchar, issuspend bit not null default 0, suspenddate datetime,
  notesofleader varchar, fax varchar, tel varchar, enabletransmit bit not null default 0, lasteditby varchar, lasteditdt datetime);
create table estationcontain (stationid varchar, areaid varchar, factoryid varchar, factoryname varchar);
create table estationtarget (stationid varchar, bizid varchar, acceptstationid varchar, isdispatch bit not null default 0);
create table estationautodispatch (stationid varchar, bizid varchar, inchargedept varchar);
create table estationidentity (objectid varchar, stationid varchar, depid varchar, isleader bit not null default 0, isdefault bit not null default 0);
create table estationfunction (stationid varchar, funid varchar);
create table csdepartment (deptid varchar primary key, stationid varchar, deptname varchar, feecode varchar, issuspend bit not null default 0,
  suspenddate datetime, isoperator bit not null default 0, lasteditby varchar, lasteditdt datetime);
create table csdepartmenttype (deptid varchar, depttype varchar);
create table estationdispatch (reqno varchar, stationid varchar, status int, note varchar, finishconfigdt datetime, dispatchdt datetime,
  dispatchby varchar, lasteditby varchar, lasteditdt datetime, primary key (reqno, stationid));
create table csreqdispatch (reqno varchar, seqno int, times int, stationid varchar, status int, dispatchdept varchar, dispatchby varchar,
  dispatchdt datetime, receiveby varchar, receivedt datetime, duedate datetime, prefinishdt datetime, profinishdt datetime, incharge varchar,
  note varchar, refno1 varchar, isdisposed bit not null default 0, lasteditby varchar, lasteditdt datetime);
create table csreqmanhour (reqno varchar, logonname varchar, usertype varchar, stationid varchar, manhour int, lasteditdt datetime);
create table signnodes (reqno varchar, seqno int, stationid varchar, signer varchar, signlevel int not null default 0, signaction int not null default 0,
  signremark varchar, signip varchar, signhost varchar, lasteditby varchar, lasteditdt datetime, primary key (reqno, seqno));
create table csrectrans (reqno varchar, doctype varchar, docstatus varchar, isfinishser bit not null default 0, serperson varchar, sertime varchar,
  isfinishpro bit not null default 0, properson varchar, protime varchar, lasteditby varchar, lasteditdt datetime);
create table csreqsendemail (id integer primary key autoincrement, reqno varchar, createdt datetime);
create table csautomail (mailtype varchar, reqtype varchar, ssno varchar, reqno varchar, createdt datetime);
create table csautosms (smstype varchar, ssno varchar, reqno varchar, createdt datetime);
create table usersatisfy (reqno varchar, newaction varchar, status varchar, remark varchar, dispatchdept varchar, lasteditby varchar, lasteditdt datetime);
create table ekeygenerator (keyname varchar primary key, keyvalue int, lasteditby varchar, lasteditdt datetime);
-- Requests filed on the web before the service center receives them
create table cstmprequestmain (ssno varchar, seqno int, bizid varchar, reqno varchar, status int, empno varchar, empname varchar, area varchar,
  factory varchar, bu varchar, reqdept varchar, location varchar, phone varchar, email varchar, mobilephone varchar, feecode varchar,
  stationid varchar, stationiddispatch varchar, bgid varchar, createdt datetime, lasteditby varchar, lasteditdt datetime);
create table cstmpreqcommnet (ssno varchar, seqno int, reqcategory varchar, reqitem varchar, description varchar, unit varchar, qty int);
create table csreqpbxcontact (ssno varchar);
create table csreqsmstemplate (ssno varchar);
-- The detail of each kind of request
create table csreqpbx (reqno varchar, userid varchar, category varchar, reqlevel varchar, reqnote varchar, fee varchar, area varchar,
  oldfee varchar, oldlevel varchar, gettype varchar, mobilephone varchar, prefixext varchar, upgradestyle varchar,
  oldphonecount int not null default 0, phonecount int not null default 0, lasteditby varchar, lasteditdt datetime);
create table csreqvoip (reqno varchar, category varchar, reqtype varchar, userid varchar, password varchar, reqlevel varchar, fee varchar,
  reqnote varchar, connmethod varchar, pwgetway varchar, lasteditby varchar, lasteditdt datetime);
create table csreqftp (reqno varchar, userid varchar, username varchar, userempno varchar, password varchar, oldsize varchar, sizequota varchar,
  reqnote varchar, reqcategory varchar, refno1 varchar, servername varchar, extercustomer varchar, exterempno varchar, lasteditby varchar, lasteditdt datetime);
create table csreqemail (reqno varchar, account1 varchar, account2 varchar, status varchar, reqnote varchar, lasteditby varchar, lasteditdt datetime);
create table csreqspecial (reqno varchar, category varchar, reqitem varchar, column1 varchar, column2 varchar, column3 varchar, column4 varchar,
  column5 varchar, column6 varchar, column7 varchar, column8 varchar, column9 varchar, reqnote varchar, expirydate varchar,
  disposed bit not null default 0, disposednotes varchar, newaimip varchar, lasteditby varchar, lasteditdt datetime);
create table csreqtrans (reqno varchar, transtype varchar, transnote varchar, transreason varchar, translevel varchar, transreasonnote varchar,
  lasteditby varchar, lasteditdt datetime);
create table csreqvconf (reqno varchar, meettitle varchar, meetreqtype varchar, applydate varchar, meetdate varchar, starttime varchar,
  endtime varchar, assign bit not null default 0, reqnote varchar, meetstyle varchar, lasteditby varchar, lasteditdt datetime);
create table csreqcommnet (reqno varchar, seqno int, reqcategory varchar, reqitem varchar, description varchar, unit varchar,
  qty int not null default 0, lasteditby varchar, lasteditdt datetime);
create table csreqconcall (reqno varchar, reqdate varchar, calltype varchar, meetdate varchar, expectfrom varchar, expectto varchar,
  expecttime varchar, callfs int not null default 0, meno varchar, english varchar, lasteditby varchar, lasteditdt datetime);
create table csrecconcall (reqno varchar, stationid varchar);
create table csreqvpdn (reqno varchar, userid varchar, password varchar, reqtype varchar, hostaddress varchar, reqnote varchar, ooddate varchar,
  vpdnlevel varchar, vpdnusetime varchar, lasteditby varchar, lasteditdt datetime);
create table csreqwww (reqno varchar, userid varchar, password varchar, duedate varchar, status varchar, reqlevel varchar, pwgetway varchar,
  mobileno varchar, remark varchar, lasteditby varchar, lasteditdt datetime);
create table csreqwlan (reqno varchar, userid varchar, begindate varchar, enddate varchar, servicetype varchar, usertype varchar, os varchar,
  bland varchar, model varchar, mac varchar, reqnote varchar, lasteditby varchar, lasteditdt datetime);
create table csreqsms (reqno varchar, authorizeempno varchar, authorizeempname varchar, authorizeduty varchar, authorizeext varchar,
  authorizetel varchar, authorizemail varchar, reqcategory varchar, reqcategoryitem varchar, reqtmpltact varchar, reqdeltmpltno varchar,
  reqoldamount int not null default 0, reqamount int not null default 0, reqoldgroupprmssn varchar, reqgroupprmssn varchar, reqaddract varchar,
  reqattachment varchar, smstemplate varchar, smsaccount varchar, smspwd varchar, pwdgettype varchar, reqnote varchar, lasteditby varchar, lasteditdt datetime);
create table csreqshortno (reqno varchar, applicantempno varchar, applicantempname varchar, bu varchar, ext varchar, reqdept varchar,
  reqsort varchar, mobilephone varchar, phonetype varchar, userempno varchar, userempname varchar, username varchar, userrelation varchar,
  feetype varchar, isusing bit not null default 0, lasteditby varchar, lasteditdt datetime);
-- Short numbers
create table ShortNoTotalList (ReqNo varchar, ShortNo varchar, MobilePhone varchar, AreaId varchar, ShortNoProviderId varchar,
  LastEditBy varchar, LastEditDt datetime);
create view ShortNoSection_View as select distinct AreaId, ShortNoProviderId, substr(ShortNo, 1, length(ShortNo) - 4) as Prefix from ShortNoTotalList;
-- Service kinds, their categories and e-sheets
create table csbizdeft (bizid varchar primary key, bizname varchar, bizdesc varchar, inchargedept varchar);
create table csbizcategory (bizid varchar, categoryid varchar, categoryname varchar, lngver varchar, sortno int);
create table csbizcategoryitem (bizid varchar, categoryid varchar, itemname varchar, itemvalue varchar, lngver varchar, sortno int);
create table cssheetcontent (bizid varchar, groupname varchar, categoryid varchar, templateid varchar, lngver varchar, description varchar,
  value varchar, sortno int);
create table templatetofactory (area varchar, factory varchar, templateheader varchar, templateid varchar);
create table elecsigngroup (groupid varchar, depname varchar, reqtype varchar, dataposition varchar, phone varchar);
create table etelphone (phonedesc varchar);
create table commonupload (uploadid varchar, regionid int, id varchar, filename varchar, lasteditby varchar, lasteditdt datetime);
-- Users, groups, permissions, functions and control values
create table eusers (logonname varchar primary key, password varchar, fullname varchar, empno varchar, isadmin bit not null default 0,
  mobilephone varchar, email varchar, phone varchar, loginurl varchar, defaultstation varchar, lasteditby varchar, lasteditdt datetime);
create table eweburl (webid varchar);
create table egroup (groupid varchar primary key, groupname varchar, type varchar);
create table egroupmember (groupid varchar, refid varchar, sortno int, primary key (groupid, refid));
create table epermission (objectid varchar, functionid varchar, rights varchar, enabled bit not null default 1, stationid varchar);
create table efunction (funid varchar primary key, parentid varchar, funname varchar, funcname varchar, funnameeng varchar, funlevel int, sortno int,
  notshow bit not null default 0, funurl varchar, description varchar, type varchar);
create table econtrolvalue (controlname varchar, seqno int, controlvalue varchar, description varchar, refno1 varchar, lngver varchar);
create table evisitstatistics (requesttime datetime, classname varchar, loginuser varchar, timespend int, url varchar, sessionid varchar,
  ip varchar, pcname varchar, mac varchar);
-- Language library
create table estringlib (stringkey varchar, stringlanguage varchar, stringholder varchar);
create table eimagelib (stringkey varchar, stringlanguage varchar, imagepath varchar);
create table emessagelib (stringkey varchar, stringlanguage varchar, description varchar);
create table elnkurllib (stringkey varchar, stringlanguage varchar, stringholder varchar, stringurl varchar, openwintype varchar,
  width varchar, height varchar);
-- Accounts
create table Account_UserInfo (EmpNo varchar primary key, EmpName varchar, Area varchar, Factory varchar, BG varchar, Bu varchar,
  Department varchar, FeeCode varchar, BUCode varchar, Duty varchar, longevity varchar, Email varchar, Ext varchar, MobilePhone varchar,
  Remark varchar, CreateBy varchar, createdt datetime, LastEditBy varchar, LastEditDt datetime);
create table Account_Detail (AccountId varchar, AccountType varchar, EmpNo varchar, ReqNo varchar, Password varchar, Status varchar,
  StartDate datetime check (StartDate is null or datetime(StartDate) is not null),
  ExpireDate datetime check (ExpireDate is null or datetime(ExpireDate) is not null),
  Remark varchar, CreateDt datetime, CreateBy varchar, LastEditDt datetime, LastEditBy varchar);
create table Account_ToSyn (AccountName varchar, AccountCategory varchar, StartDate datetime, ExpireDate datetime, Status varchar,
  SynCategory varchar, CreateBy varchar, LastEditBy varchar, EmpNo varchar, EmpName varchar, Bg varchar, Dept varchar, Ext varchar,
  Email varchar, IsSyn bit, SynDate datetime);
create table Account_Log (AccountID varchar, seqno varchar, accounttype varchar, logaction varchar, logdetail varchar, logby varchar, logdt datetime);
