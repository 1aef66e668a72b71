/*
 * Carries out named procedures with SQLite SQL. Each public method copies the caller's arguments
 * into a shared table, opens a new connection and transaction, and lets Call choose the SQL by the
 * upper-cased name. Helpers (Where, Cond, Range, Page, Set, Alarms) build SQL fragments and may
 * add arguments of their own. Command then binds every @name in the finished SQL from that table.
 * Query rows come back as a DataTable named after the cursor, and scalar results go into the
 * output field. All of this state lives in instance fields, so an instance serves one call at a
 * time.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DA
{
	/// <summary>
	/// Runs the card system's stored procedures (packages ADMINQUERYIFNO, TASKMAN, TRCTASK, USERMAN, SYSSET...) by name,
	/// each done here in C# with SQL on the part's SQLite database (appSettings ConnStr). The arguments are bound by
	/// name (@pamsubcode...); an empty one is null, as in Oracle. A procedure's cursor comes back as the DataSet's table,
	/// its output value (the total of a paged query, a new name, a count) as the returned string. A procedure runs in one
	/// transaction; one that finds nothing to change fails, as the procedures raise an error then.
	/// </summary>
	public class OraData
	{
		private readonly Hashtable arguments = new Hashtable(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// The connection is open only inside Run's using block, which is the only time Command may
		/// use it.
		/// </summary>
		private SqliteConnection conn;
		/// <summary>
		/// Holds the procedure's scalar result. Each Run resets it to null, and the two methods
		/// that return a string hand back this value.
		/// </summary>
		private string output;

		/// <summary>
		/// Cards with the names of their SUB and PCS codes from Org. The left joins keep a card
		/// whose code has no Org entry, giving a null name.
		/// </summary>
		private const string CardSelect = "SELECT c.*,s.Name AS SubName,p.Name AS PcsName FROM Card c LEFT JOIN Org s ON s.SetType='SUB' AND s.Code=c.SubCode"
			+ " LEFT JOIN Org p ON p.SetType='PCS' AND p.Code=c.PcsCode";
		/// <summary>
		/// Each pack with CardNum, the number of cards in it, counted row by row.
		/// </summary>
		private const string PackSelect = "SELECT k.*,(SELECT count(*) FROM Card c WHERE c.PackNo=k.PackNo) AS CardNum FROM Pack k";
		/// <summary>
		/// Each task with its SUB name, PackNum (its number of packs) and CardNum (the cards in
		/// those packs).
		/// </summary>
		private const string TaskSelect = "SELECT t.*,s.Name AS SubName,(SELECT count(*) FROM Pack k WHERE k.CmdName=t.CmdName) AS PackNum,"
			+ "(SELECT count(*) FROM Card c JOIN Pack k ON k.PackNo=c.PackNo WHERE k.CmdName=t.CmdName) AS CardNum FROM Task t LEFT JOIN Org s ON s.SetType='SUB' AND s.Code=t.SubCode";
		/// <summary>
		/// Inserted as SQL text, so SQLite takes the local time at the moment each statement runs.
		/// </summary>
		private const string Now = "datetime('now','localtime')";

		// the field a simple query's type selects (index = type)
		private static readonly string[] AdminFields = { null, "c.CardNo", "c.PackNo", "c.SubCode", "c.PcsCode", "substr(c.MadeDate,1,10)", "substr(c.HandDate,1,10)",
			"c.CardState", "substr(c.SignDate,1,10)", "substr(c.CheckDate,1,10)", "substr(c.OutDate,1,10)", "c.OutMan", "c.RecvMan" };
		/// <summary>
		/// Index 0 is null in each table so that type 0 is rejected by Field. This list has no
		/// c.SubCode, so from type 3 on it is one behind AdminFields: type 3 is c.PcsCode here but
		/// c.SubCode there.
		/// </summary>
		private static readonly string[] PcsFields = { null, "c.CardNo", "c.PackNo", "c.PcsCode", "substr(c.MadeDate,1,10)", "substr(c.HandDate,1,10)", "c.CardState",
			"substr(c.SignDate,1,10)", "substr(c.CheckDate,1,10)", "substr(c.OutDate,1,10)", "c.OutMan", "c.RecvMan" };
		private static readonly string[] PrintFields = { null, "c.CardNo", "c.PackNo", "c.PcsCode", "c.AgreedNo", "substr(c.MadeDate,1,10)", "c.CardState" };
		private static readonly string[] AlarmFields = { null, "a.Id", "a.ErrorCode", "substr(a.ErrorTime,1,10)" };

		/// <summary>Runs a procedure that returns a cursor; false when it fails.</summary>
		public bool RunProcedure(string cursorName, OracleType cursorType, ref DataSet ds, Hashtable args, string procName)
		{
			// Any exception, including an unknown name or a Need failure, gives false. Commit is
			// then skipped, and the statements already run are rolled back when the transaction is
			// disposed.
			try
			{
				ds.Tables.Add(Run(args, procName, cursorName));
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Runs a procedure that returns a cursor and an output value; returns the value.</summary>
		public string RunProcedureWithReturn(string cursorName, OracleType cursorType, ref DataSet ds, Hashtable args, string procName, string outName)
		{
			// Failures are not caught here and reach the caller. The returned value is the output
			// field, which is null for a procedure that sets none.
			ds.Tables.Add(Run(args, procName, cursorName));
			return output;
		}

		/// <summary>Runs a procedure that returns nothing; false when it fails.</summary>
		public bool RunProcedureNoReturn(Hashtable args, string procName)
		{
			try
			{
				Run(args, procName, null);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Runs a procedure that returns one output value; returns it.</summary>
		public string RunProcedureNoRecord(string outName, OracleType outType, Hashtable args, string procName)
		{
			// Failures throw. The result is the output that the procedure set, for example the new
			// task name from TASKMAN.MAKECOMMANDLIST.
			Run(args, procName, null);
			return output;
		}

		private DataTable Run(Hashtable args, string procName, string cursorName)
		{
			arguments.Clear();
			foreach (DictionaryEntry e in args)
				arguments[e.Key.ToString()] = e.Value is string && ((string)e.Value).Length == 0 ? null : e.Value;
			output = null;
			// A new connection is made for each call and assigned to the field so the helpers can
			// reach it. It is disposed when Run returns.
			using (conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnStr"]))
			{
				conn.Open();
				using (SqliteTransaction tr = conn.BeginTransaction())
				{
					// Names are matched in upper case, so callers may use any case. Commit runs
					// only after Call returns normally.
					DataTable t = Call(procName.ToUpperInvariant());
					tr.Commit();
					if (t != null) t.TableName = cursorName;
					return t;
				}
			}
		}

		private DataTable Call(string proc)
		{
			switch (proc)
			{
				// code tables
				case "ADMINQUERYIFNO.GETALLSUBSTATION": return Set("SUB");
				case "ADMINQUERYIFNO.GET_PCSINFO": return Set("PCS");
				case "PCSQUERYERRORINFO.GETALLSUBSTATION": return Set("FSUSUB");
				case "PCSQUERYERRORINFO.GET_PCSINFO":
				case "PCSQUERYERRORINFO.GETALLPCSINFO": return Set("FSUPCS");
				case "ADMINQUERYIFNO.GETALLSLREASON": return Set("SLREASON");
				case "ADMINQUERYIFNO.GETALLMADETYPE": return Set("MADETYPE");
				case "ADMINQUERYIFNO.GETALLGETTYPE": return Set("GETTYPE");
				case "ADMINQUERYIFNO.GETALLCARDSTATE":
				case "TRCADMINQUERYIFNO.GETALLCARDSTATE": return Set("CARDSTATE");
				case "PCSQUERYERRORINFO.GETALLERRORTYPE": return Set("ERRORTYPE");
				case "TRCPCSQUERYERRORINFO.GETALLERRORTYPE": return Set("TRCERRORTYPE");
				case "USERMAN.GET_ALLROLE": return Set("ROLE");
				// Here the set type comes from the caller, whereas the fixed cases above set it
				// inside Set.
				case "SYSSET.GETSET": return Set(S("pamsettype"));
				case "SYSSET.ADDSET":
					// Need fails on 0, so the conditional turns a count of 0 (a new code) into 1
					// and an existing code into 0, which throws "code exists".
					Need(Int("SELECT count(*) FROM Org WHERE SetType=@pamsettype AND Code=@pamcode") == 0 ? 1 : 0, "code exists");
					return Do("INSERT INTO Org VALUES (@pamsettype,@pamcode,@pamvalue,@pamother)");
				// Need receives the number of rows updated, so updating a code that is not there
				// fails.
				case "SYSSET.MODISET": return Need(Exec("UPDATE Org SET Name=@pamvalue,Other=@pamother WHERE SetType=@pamsettype AND Code=@pamcode"), "no such code");

				// users, login state, broadcasts
				case "USERMAN.GET_ALLUSER":
					return Table("SELECT u.UserName,u.TrueName,u.Role,r.Name AS RoleName FROM Users u LEFT JOIN Org r ON r.SetType='ROLE' AND r.Code=u.Role ORDER BY u.UserName");
				case "USERMAN.ADD_USER":
					Need(Int("SELECT count(*) FROM Users WHERE UserName=@pamusername") == 0 ? 1 : 0, "user exists");
					return Do("INSERT INTO Users VALUES (@pamusername,@pampwd,@pamtruename,@pamrole)");
				case "USERMAN.MODI_USER": return Need(Exec("UPDATE Users SET Pwd=@pampwd,TrueName=@pamtruename,Role=@pamrole WHERE UserName=@pamusername"), "no such user");
				case "USERMAN.DELETE_USER": return Need(Exec("DELETE FROM Users WHERE UserName=@pamusername"), "no such user");
				case "ACCESSSTATE.LOGINSUCCESS": return Do("INSERT INTO AccessState VALUES (" + Now + ")");
				case "ACCESSSTATE.GETACCESSINFO":
					// The output is a short text. With no logins, count(*) is 0 and max is NULL,
					// giving "0 logins, last none".
					output = Str("SELECT count(*)||' logins, last '||ifnull(max(LoginTime),'none') FROM AccessState");
					return null;
				case "BROADCAST.PUTOUTBROADCAST": return Do("INSERT INTO Broadcast (InfoTitle,Content,PutTime) VALUES (@pamtitle,@pamcontent," + Now + ")");
				case "BROADCAST.GETTOPTEN": return Table("SELECT * FROM Broadcast ORDER BY Id DESC LIMIT 10");
				case "BROADCAST.GETALLBROADCAST": return Table("SELECT * FROM Broadcast ORDER BY Id DESC");
				case "BROADCAST.VIEWBROADCAST": return Table("SELECT * FROM Broadcast WHERE Id=@pamid");
				case "BROADCAST.DELETEBRAODCAST": return Need(Exec("DELETE FROM Broadcast WHERE Id=@pamid"), "no such broadcast");

				// card queries
				case "ADMINQUERYIFNO.SIMPLEQUERY":
				case "TRCADMINQUERYIFNO.SIMPLEQUERY":
					// The Where field comes from AdminFields by pamtype; for example, type 2
					// filters on c.PackNo=@pamcontent. Cards are sorted by state first only when
					// pamordercardstate is 1.
					return Page(CardSelect + Where(AdminFields) + " ORDER BY " + (I("pamordercardstate") == 1 ? "c.CardState," : "") + "c.CardNo");
				case "PCSQUERY.SIMPLEQUERY":
				case "TRCPCSQUERY.SIMPLEQUERY":
					return Page(CardSelect + Where(PcsFields) + Cond("pamsubcode", "c.SubCode") + Cond("pampcscode", "c.PcsCode") + " ORDER BY c.CardNo");
				case "ADMINQUERYIFNO.COMBINQUERY":
				case "TRCADMINQUERYIFNO.COMBINQUERY":
				case "PCSQUERY.COMBINQUERY":
				case "TRCPCSQUERY.COMBINQUERY":
					// Each Cond drops out when its argument is empty or 全部. The IsBL filter is
					// added only when pamisbl is present and not negative, so -1 means any value.
					return Page(CardSelect + " WHERE 1=1" + Cond("pamsubcode", "c.SubCode") + Cond("pampcscode", "c.PcsCode") + Cond("pamcardstate", "c.CardState")
						+ Cond("pamslreason", "c.SlReason") + Cond("pamgettype", "c.GetType") + Cond("pammadetype", "c.MadeType")
						+ (arguments["pamisbl"] != null && I("pamisbl") >= 0 ? " AND c.IsBL=@pamisbl" : "") + Range("begintime", "endtime", "c.MadeDate") + " ORDER BY c.CardNo");
				case "TRCADMINQUERYIFNO.SIMPLEPRINTQUERY": return Page(CardSelect + Where(PrintFields) + " AND c.Printed=0 ORDER BY c.CardNo");
				case "TRCADMINQUERYIFNO.SIMPLEREPRINTQUERY": return Page(CardSelect + Where(PrintFields) + " AND c.RePrint=1 ORDER BY c.CardNo");
				case "TRCADMINQUERYIFNO.COMBINPRINTQUERY":
				case "TRCADMINQUERYIFNO.COMBINREPRINTQUERY":
					// One case serves both: names containing REPRINT select cards marked for
					// reprint, and the other name selects cards not yet printed.
					return Page(CardSelect + (proc.Contains("REPRINT") ? " WHERE c.RePrint=1" : " WHERE c.Printed=0") + Cond("pamsubcode", "c.SubCode")
						+ Cond("pampcscode", "c.PcsCode") + Range("begintime", "endtime", "c.MadeDate") + " ORDER BY c.CardNo");
				case "TRCADMINQUERYIFNO.COMBINREPEATPERSONQUERY":
					// Lists every card whose IdNo occurs more than once, sorted so that cards of
					// the same IdNo sit together.
					return Page(CardSelect + " WHERE c.IdNo IN (SELECT IdNo FROM Card GROUP BY IdNo HAVING count(*)>1) ORDER BY c.IdNo,c.CardNo");
				case "ADMINQUERYIFNO.SPECIALQUERY":
				case "TRCADMINQUERYIFNO.SPECIALQUERY":
					// This list starts at index 0 with no null entry: pamtype 0 picks c.Duty, 1
					// picks c.Cond, 2 picks c.Roll, and any other value throws. The result is not
					// paged.
					return Table(CardSelect + " WHERE " + Field(new string[] { "c.Duty", "c.Cond", "c.Roll" }, I("pamtype")) + "=@pamcontent ORDER BY c.CardNo");
				case "ADMINQUERYIFNO.QUERYSPECIALBYSLDATE": return Table(CardSelect + " WHERE c.Special=1" + Range("begintime", "endtime", "c.SlDate") + " ORDER BY c.SlDate");
				case "TRCADMINQUERYIFNO.QUERYSPECIALBYSLDATE":
					return Table(CardSelect + " WHERE c.CardType LIKE 'MAG%'" + Range("begintime", "endtime", "c.MadeDate") + " ORDER BY c.MadeDate");

				// card changes
				case "ADMINQUERYIFNO.CHANGECARDTYPE": return Need(Exec("UPDATE Card SET Special=@pamdirection WHERE Slnumber=@pamslnumber"), "no such card");
				case "TRCADMINQUERYIFNO.CHANGECARDTYPE":
					// pamdirection picks both card types. 1 moves TRC1 to MAG1, 2 moves TRC2 to
					// MAG1, 3 moves MAG1 to TRC1, and 4 moves MAG1 to TRC2. A value outside 1 to 4
					// makes Field throw.
					int d = I("pamdirection");
					arguments["pamfrom"] = Field(new string[] { "TRC1", "TRC2", "MAG1", "MAG1" }, d - 1);
					arguments["pamto"] = d < 3 ? "MAG1" : d == 3 ? "TRC1" : "TRC2";
					// Only a card currently of the "from" type matches, so repeating the call
					// finds nothing and fails.
					return Need(Exec("UPDATE Card SET CardType=@pamto WHERE PackNo=@pampackno AND CardNo=@pamtrcno AND CardType=@pamfrom"), "no such card of that type");
				case "TRCADMINQUERYIFNO.SETREPRINT":
					return Need(Exec("UPDATE Card SET RePrint=1,RePrintMan=@pamcreatman,RePrintTime=" + Now + " WHERE PackNo=@pampackno AND CardNo=@pamtrcno"), "no such card");
				case "TRCADMINQUERYIFNO.DELETETRCARDINFO": return Need(Exec("DELETE FROM Card WHERE CardNo=@pamtrcardno"), "no such card");
				case "ADMINQUERYIFNO.DELETEZZINFO": return Need(Exec("DELETE FROM Card WHERE Slnumber=@pamslnumber"), "no such card");

				// packs taken into the database
				case "ADMINQUERYIFNO.GETINTODBINFO":
				case "TRCADMINQUERYIFNO.GETINTODBINFO":
					// Pack dates are bounded by pambegintime and pamendtime, unlike the begintime
					// and endtime keys used by the card queries.
					return Page(PackSelect + " WHERE 1=1" + Cond("pamsubcode", "k.SubCode") + Cond("pampcscode", "k.PcsCode") + Cond("pamoperator", "k.Operator")
						+ Range("pambegintime", "pamendtime", "k.IntoDbTime") + " ORDER BY k.IntoDbTime");
				case "ADMINQUERYIFNO.GETINTODBINFO_BY_PACKID":
				case "TRCADMINQUERYIFNO.GETINTODBINFO_BY_PACKID": return Table(CardSelect + " WHERE c.PackNo=@pampackid ORDER BY c.CardNo");
				case "ADMINQUERYIFNO.GETALLDATAEXPORTER": return Table("SELECT DISTINCT Operator FROM Pack WHERE Operator IS NOT NULL ORDER BY Operator");

				// tasks (command and send lists)
				case "TASKMAN.GETNOTCOMMANDPACKINFO":
				case "TRCTASK.GETNOTCOMMANDPACKINFO":
					// Lists packs not yet in a task, sorted by PackTime. When pampacknum is above
					// 0, only that many are returned; 0 or absent returns them all.
					return Table(PackSelect + " WHERE k.CmdName IS NULL" + Cond("pamsubcode", "k.SubCode") + Cond("pampcscode", "k.PcsCode")
						+ Range("pambegintime", "pamendtime", "k.PackTime") + " ORDER BY k.PackTime" + (I("pampacknum") > 0 ? " LIMIT " + I("pampacknum") : ""));
				case "TASKMAN.MAKECOMMANDLIST":
					// The task name is the sub code, then today's yyyyMMdd, then a three-digit
					// number one above the count of that day's names for the sub code. For sub
					// code A1 with two such tasks, it is A1 followed by the day and "003". The
					// name is also the procedure's output.
					arguments["pamday"] = DateTime.Now.ToString("yyyyMMdd");
					output = S("pamsubcode") + arguments["pamday"] + (Int("SELECT count(*) FROM Task WHERE CmdName LIKE @pamsubcode||@pamday||'%'") + 1).ToString("000");
					arguments["pamcommandname"] = output;
					return Do("INSERT INTO Task (CmdName,SubCode,Operator,CreateTime) VALUES (@pamcommandname,@pamsubcode,@pamoperator," + Now + ")");
				case "TASKMAN.INSERTCOMMAND":
					// The count of open tasks with that name goes to Need, so a pack is assigned
					// only to an existing task not yet allowed, and only if the pack has no task.
					Need(Int("SELECT count(*) FROM Task WHERE CmdName=@pamcommandname AND IsAllowed=0"), "no open task");
					return Need(Exec("UPDATE Pack SET CmdName=@pamcommandname WHERE PackNo=@pampacknum AND CmdName IS NULL"), "pack not free");
				case "TASKMAN.GETTASKINFO":
				case "TRCTASK.GETTASKINFO": return Page(TaskSelect + " WHERE 1=1" + Range("pambegintime", "pamendtime", "t.CreateTime") + " ORDER BY t.CreateTime");
				case "TASKMAN.GETTASKINFONOTALLOW":
				case "TRCTASK.GETTASKINFONOTALLOW":
					// pamiscansend 1 keeps only tasks already printed.
					return Table(TaskSelect + " WHERE t.IsAllowed=0" + (I("pamiscansend") == 1 ? " AND t.Printed=1" : "") + Range("pambegintime", "pamendtime", "t.CreateTime") + " ORDER BY t.CreateTime");
				case "TRCTASK.GETTASKINFOCANSEND":
					return Table(TaskSelect + " WHERE t.IsAllowed=1 AND t.IsSend=0" + Range("pambegintime", "pamendtime", "t.CreateTime") + " ORDER BY t.CreateTime");
				case "TASKMAN.GETTASKINFOBYCMDID":
				case "TRCTASK.GETTASKINFOBYCMDID":
					return Table(PackSelect + " JOIN Task t ON t.CmdName=k.CmdName WHERE t.CmdName=@pamtaskid AND t.IsAllowed=@pamisallowed ORDER BY k.PackNo");
				case "TASKMAN.GETPACKINFOBYTASKID": return Table(CardSelect + " JOIN Pack k ON k.PackNo=c.PackNo WHERE k.CmdName=@pamtaskid ORDER BY c.PackNo,c.CardNo");
				case "TRCTASK.GETTASKCOUNTS":
					return Table("SELECT t.CmdName,count(c.CardNo) AS MadeNum,ifnull(group_concat(DISTINCT c.CardType),'') AS CardTypes,ifnull(sum(c.IsSupplement),0) AS SupplementNum,"
						+ "t.Operator FROM Task t LEFT JOIN Pack k ON k.CmdName=t.CmdName LEFT JOIN Card c ON c.PackNo=k.PackNo WHERE t.CmdName=@pamtaskno GROUP BY t.CmdName,t.Operator");
				case "TASKMAN.GETTOP21PACKINFO":
				// These three cases split a task's packs in PackNo order into packs 1 to 21, 22 to
				// 42 and the rest. LIMIT -1 means no limit in SQLite.
				case "TRCTASK.GETTOP21PACKINFO": return Table(PackSelect + " WHERE k.CmdName=@pamcmdname ORDER BY k.PackNo LIMIT 21");
				case "TASKMAN.GETMIDDLE21PACKINFO":
				case "TRCTASK.GETMIDDLE21PACKINFO": return Table(PackSelect + " WHERE k.CmdName=@pamcmdname ORDER BY k.PackNo LIMIT 21 OFFSET 21");
				case "TASKMAN.GETLEFTPACKINFO":
				case "TRCTASK.GETLEFTPACKINFO": return Table(PackSelect + " WHERE k.CmdName=@pamcmdname ORDER BY k.PackNo LIMIT -1 OFFSET 42");
				case "TASKMAN.GETFUCKSUBNAME":
				case "TRCTASK.GETFUCKSUBNAME":
					// The output is the SUB name of the task, or null when the task or its Org row
					// is missing.
					output = Str("SELECT s.Name FROM Task t JOIN Org s ON s.SetType='SUB' AND s.Code=t.SubCode WHERE t.CmdName=@pamcmdname");
					return null;
				case "TASKMAN.ALLOWSENDCARD":
				case "TRCTASK.ALLOWSENDCARD":
					// The report name is replaced only when pamiscreatereport is 1. Only a task
					// not yet allowed changes; otherwise Need fails.
					return Need(Exec("UPDATE Task SET IsAllowed=1,AllowMan=@pamoperator,AllowTime=" + Now + ",ReportName=CASE WHEN @pamiscreatereport=1 THEN @pamreportname ELSE ReportName END"
						+ " WHERE CmdName=@pamtaskid AND IsAllowed=0"), "no task waiting for leave");
				// Sending requires a task that is allowed and not yet sent.
				case "CARDSEND.SENDCARD": return Need(Exec("UPDATE Task SET IsSend=1,SendTime=" + Now + " WHERE CmdName=@pamtaskid AND IsAllowed=1 AND IsSend=0"), "task not allowed");
				case "TASKMAN.REVOKECMDLISTCHECKOUT":
				// Revoking clears both the allow and send marks, but only for a task that is
				// allowed.
				case "TRCTASK.REVOKECMDLISTCHECKOUT": return Need(Exec("UPDATE Task SET IsAllowed=0,IsSend=0,SendTime=NULL WHERE CmdName=@pamcmdname AND IsAllowed=1"), "task not allowed");
				case "TASKMAN.DELETECMDLIST":
				case "TRCTASK.DELETECMDLIST":
					// The task is removed only when unsent; its packs are then freed so they can
					// go into another task.
					Need(Exec("DELETE FROM Task WHERE CmdName=@pamcmdname AND IsSend=0"), "no unsent task");
					return Do("UPDATE Pack SET CmdName=NULL WHERE CmdName=@pamcmdname");
				case "TASKMAN.DELETEPACK":
					// A pack that belongs to a task cannot be deleted; once deleted, its cards are
					// removed with it.
					Need(Exec("DELETE FROM Pack WHERE PackNo=@pampackname AND CmdName IS NULL"), "pack is in a task");
					return Do("DELETE FROM Card WHERE PackNo=@pampackname");
				case "TRCTASK.PRINTTOSORT":
					// Marks the task and every card in its packs as printed, and clears their
					// reprint mark.
					Need(Exec("UPDATE Task SET Printed=1 WHERE CmdName=@pamtaskno"), "no such task");
					return Do("UPDATE Card SET Printed=1,RePrint=0 WHERE PackNo IN (SELECT PackNo FROM Pack WHERE CmdName=@pamtaskno)");

				// residence-card month reports
				case "MONTHREPORT.MAKEREPORT":
					// Stores one row holding the count of the sub code's cards whose SlDate falls
					// in the range, together with the given period, type and report name.
					return Do("INSERT INTO MonthReport (SubStationCode,BeginTime,EndTime,Type,StateTime,CmdReportName,Num) SELECT @pamsubcode,@pambegintime,@pamendtime,@pamtype,"
						+ Now + ",@pamcmdreportname,count(*) FROM Card c WHERE c.SubCode=@pamsubcode" + Range("pambegintime", "pamendtime", "c.SlDate"));
				case "MONTHREPORT.GETREPORTINFO": return Table(CardSelect + " WHERE c.SubCode=@pamsubcode" + Range("pambegintime", "pamendtime", "c.SlDate") + " ORDER BY c.SlDate");
				case "MONTHREPORT.GETFINISHINFO": return Table(CardSelect + " WHERE c.SubCode=@pamsubcode" + Range("pambegintime", "pamendtime", "c.OutDate") + " ORDER BY c.OutDate");
				case "MONTHREPORT.GETREPORTNUM":
				case "MONTHREPORT.GETFINISHNUM":
					// Counts by SlDate for GETREPORTNUM and by OutDate for GETFINISHNUM, returning
					// the count as text in the output.
					output = Str("SELECT count(*) FROM Card c WHERE c.SubCode=@pamsubcode" + Range("pambegintime", "pamendtime", proc.EndsWith("REPORTNUM") ? "c.SlDate" : "c.OutDate"));
					return null;
				// pamisshowall 1 lists every report; any other value lists only unsent ones.
				case "MONTHREPORT.SHOWALLMADEREPORT": return Page("SELECT * FROM MonthReport WHERE (@pamisshowall=1 OR Sended=0) ORDER BY Id");
				case "MONTHREPORT.SHOWALLMADEREPORT_SENDED": return Page("SELECT * FROM MonthReport WHERE Sended=1 ORDER BY Id");
				case "MONTHREPORT.DELETEMONTHREPORT": return Need(Exec("DELETE FROM MonthReport WHERE Id=@pamid"), "no such report");
				case "MONTHREPORT.GET_ALL_REPORT_BY_CMDLIST":
					return Table("SELECT CmdReportName,count(*) AS SubNum,sum(Num) AS Num FROM MonthReport GROUP BY CmdReportName ORDER BY CmdReportName");
				case "MONTHREPORT.GETCMDINFO":
					return Table("SELECT m.*,s.Name AS SubName FROM MonthReport m LEFT JOIN Org s ON s.SetType='SUB' AND s.Code=m.SubStationCode WHERE m.CmdReportName=@pamcmdlist AND m.SubStationCode=@pamsubcode");
				case "MONTHREPORT.GETCMDINFO_CITY":
					return Table("SELECT DISTINCT m.SubStationCode,s.Name AS SubName FROM MonthReport m LEFT JOIN Org s ON s.SetType='SUB' AND s.Code=m.SubStationCode WHERE m.CmdReportName=@pamcmdlist ORDER BY 1");
				case "MONTHREPORT.GETSENDREPORTLIST":
					return Page(PackSelect + " JOIN Task t ON t.CmdName=k.CmdName WHERE t.ReportName=@pamreportname" + Cond("pampcscode", "k.PcsCode") + " ORDER BY k.PackNo");

				// TRC month and week reports
				case "TRCMONTHREPORT.SHOWALLMADEREPORT": return Page("SELECT * FROM TrcReport WHERE RepType='M' ORDER BY YMonth");
				case "TRCMONTHREPORT.SHOWALLWEEKREPORT": return Page("SELECT * FROM TrcReport WHERE RepType=@pamreptype ORDER BY WeekReportNo");
				// pamymonth is compared with the first seven characters of CreateTime.
				case "TRCMONTHREPORT.GETCMDINFO": return Table(TaskSelect + " WHERE t.SubCode=@pamsubcode AND substr(t.CreateTime,1,7)=@pamymonth ORDER BY t.CreateTime");
				case "TRCMONTHREPORT.GETSENDREPORTLIST":
					return Page(PackSelect + " JOIN Task t ON t.CmdName=k.CmdName WHERE k.PcsCode=@pampcscode AND substr(t.CreateTime,1,7)=@pamymonth ORDER BY k.PackNo");
				case "TRCMONTHREPORT.GETWEEKREPORTLIST":
					// A week report's packs are those of tasks created between the report's
					// StartDateTime and EndDateTime, both ends included.
					return Page(PackSelect + " JOIN Task t ON t.CmdName=k.CmdName JOIN TrcReport r ON r.WeekReportNo=@pamweekreportno AND r.RepType=@pamreptype"
						+ " AND t.CreateTime BETWEEN r.StartDateTime AND r.EndDateTime WHERE k.PcsCode=@pampcscode ORDER BY k.PackNo");
				case "TRCMONTHREPORT.GETWEEKREPORTTOTALINFO":
					// The left joins keep a report that has no tasks in its period, giving counts
					// of 0 and, through ifnull, a supplement total of 0.
					return Table("SELECT r.WeekReportNo,r.StartDateTime,r.EndDateTime,count(DISTINCT t.CmdName) AS TaskNum,count(c.CardNo) AS CardNum,ifnull(sum(c.IsSupplement),0) AS SupplementNum"
						+ " FROM TrcReport r LEFT JOIN Task t ON t.SubCode=@pamsubcode AND t.CreateTime BETWEEN r.StartDateTime AND r.EndDateTime LEFT JOIN Pack k ON k.CmdName=t.CmdName"
						+ " LEFT JOIN Card c ON c.PackNo=k.PackNo WHERE r.WeekReportNo=@pamweekreportno AND r.RepType=@pamreptype GROUP BY r.WeekReportNo,r.StartDateTime,r.EndDateTime");

				// alarms of the telecontrol units (FSU) and of the TRC stations
				case "PCSQUERYERRORINFO.COMBINQUERY":
				case "TRCPCSQUERYERRORINFO.COMBINQUERY":
					// An error code of 0 or absent means any code. The newest alarms come first.
					return Page(Alarms(proc) + (I("pamerrorcode") == 0 ? "" : " AND a.ErrorCode=@pamerrorcode") + Range("begintime", "endtime", "a.ErrorTime") + " ORDER BY a.ErrorTime DESC");
				case "PCSQUERYERRORINFO.SIMPLEQUERY":
				case "TRCPCSQUERYERRORINFO.SIMPLEQUERY":
					// pamtype indexes AlarmFields: 1 is the alarm Id, 2 the ErrorCode, and 3 the
					// day of ErrorTime.
					return Page(Alarms(proc) + " AND " + Field(AlarmFields, I("pamtype")) + "=@pamcontent ORDER BY a.ErrorTime DESC");
			}
			// Any name not listed ends here. Run lets this exception out, so the two bool methods
			// return false and the two string methods throw.
			throw new ArgumentException("no such procedure: " + proc);
		}

		#region helpers
		private string S(string key)
		{
			// Returns null for an absent or emptied argument, and otherwise its text in invariant
			// culture.
			return arguments[key] == null ? null : Convert.ToString(arguments[key], CultureInfo.InvariantCulture);
		}

		private int I(string key)
		{
			// Returns 0 for an absent or empty argument; text that is not a number makes
			// Convert.ToInt32 throw.
			return arguments[key] == null ? 0 : Convert.ToInt32(arguments[key]);
		}

		/// <summary>Fails the procedure (as an Oracle application error) when nothing was found to change.</summary>
		private static DataTable Need(int rows, string error)
		{
			// Callers pass either a count of changed rows or a count of matches. A 0 throws, which
			// skips Commit and so undoes the procedure.
			if (rows == 0) throw new InvalidOperationException(error);
			return null;
		}

		private static string Field(string[] fields, int index)
		{
			// A null entry, at index 0 of the type tables, counts as an invalid type.
			if (index < 0 || index >= fields.Length || fields[index] == null) throw new ArgumentException("no such query type: " + index);
			return fields[index];
		}

		/// <summary>A simple query's condition: the field its type selects equals the content (an empty content matches nothing).</summary>
		private string Where(string[] fields)
		{
			// The type is read with I, so an absent pamtype becomes 0 and makes Field throw.
			return " WHERE " + Field(fields, I("pamtype")) + "=@pamcontent";
		}

		/// <summary>" AND field=@key", or nothing when the argument is empty or 全部 (all).</summary>
		private string Cond(string key, string field)
		{
			string v = S(key);
			// The condition uses the argument's own key as its parameter name, so Command binds it
			// from that same entry.
			return v == null || v == "全部" ? "" : " AND " + field + "=@" + key;
		}

		/// <summary>The days from begin to end (either may be empty) on a date field; the dates may be in any form DateTime reads.</summary>
		private string Range(string begin, string end, string field)
		{
			string sql = "";
			foreach (string key in new string[] { begin, end })
			{
				DateTime day;
				// An empty bound adds no condition, so giving only the begin date adds just the >=
				// test.
				if (S(key) == null) continue;
				// A parsable date is rewritten as yyyy-MM-dd so it compares as text with the
				// field's first ten characters. A value that does not parse is kept, and its own
				// first ten characters are compared.
				if (DateTime.TryParse(S(key), out day)) arguments[key] = day.ToString("yyyy-MM-dd");
				sql += " AND substr(" + field + ",1,10)" + (key == begin ? ">=" : "<=") + "substr(@" + key + ",1,10)";
			}
			return sql;
		}

		private DataTable Set(string setType)
		{
			// Overwrites pamsettype so that Command binds the fixed type. A subcode argument, when
			// present, limits the rows to entries whose Other equals it.
			arguments["pamsettype"] = setType;
			return Table("SELECT Code,Name,Other FROM Org WHERE SetType=@pamsettype AND (@subcode IS NULL OR Other=@subcode) ORDER BY Code");
		}

		/// <summary>The alarms of a package's kind, by unit (all for 全部) and host (all for 0).</summary>
		private string Alarms(string proc)
		{
			// The kind and the Org set used for error names both come from the procedure name, so
			// names starting with TRC read TRC alarms named from TRCERRORTYPE.
			arguments["pamkind"] = proc.StartsWith("TRC") ? "TRC" : "FSU";
			arguments["pametype"] = proc.StartsWith("TRC") ? "TRCERRORTYPE" : "ERRORTYPE";
			return "SELECT a.*,e.Name AS ErrorName FROM Alarm a LEFT JOIN Org e ON e.SetType=@pametype AND e.Code=a.ErrorCode WHERE a.Kind=@pamkind"
				+ Cond("pamsubcode", "a.SubCode") + (S("pampcscode") == "0" ? "" : Cond("pampcscode", "a.PcsCode"));
		}

		/// <summary>The page of a query (pamCurrentPage from 0, pamPageSize 0 or -1 for all; none with pamIsStateNum 1); the total goes to the output.</summary>
		private DataTable Page(string sql)
		{
			// The total counts the whole filtered query before paging, so it is the number of rows
			// across all pages.
			output = Str("SELECT count(*) FROM (" + sql + ")");
			int size = I("pampagesize");
			// Count-only mode returns the columns with no rows, leaving just the total in the
			// output.
			if (I("pamisstatenum") == 1) return Table(sql + " LIMIT 0");
			// Pages count from 0, so page 2 with size 20 gives LIMIT 20 OFFSET 40. A negative page
			// is treated as 0, and a size of 0 or less returns every row.
			return Table(sql + (size > 0 ? " LIMIT " + size + " OFFSET " + Math.Max(0, I("pamcurrentpage")) * size : ""));
		}

		/// <summary>A command with each @name of the SQL bound to the argument of that name (null when absent).</summary>
		private SqliteCommand Command(string sql)
		{
			SqliteCommand cmd = conn.CreateCommand();
			cmd.CommandText = sql;
			// Each distinct @name is bound once, even when the SQL repeats it. A name with no
			// argument is bound as NULL.
			foreach (Match m in Regex.Matches(sql, @"@(\w+)"))
				if (!cmd.Parameters.Contains(m.Value))
					cmd.Parameters.AddWithValue(m.Value, arguments[m.Groups[1].Value] ?? DBNull.Value);
			return cmd;
		}

		private DataTable Table(string sql)
		{
			DataTable t = new DataTable();
			using (SqliteCommand cmd = Command(sql))
				new SqliteDataAdapter(cmd).Fill(t);
			return t;
		}

		private int Exec(string sql)
		{
			using (SqliteCommand cmd = Command(sql))
				return cmd.ExecuteNonQuery();
		}

		private DataTable Do(string sql)
		{
			// Used where the number of changed rows does not matter. It returns null so a case can
			// return its result directly as the table.
			Exec(sql);
			return null;
		}

		private string Str(string sql)
		{
			using (SqliteCommand cmd = Command(sql))
			{
				object o = cmd.ExecuteScalar();
				// Returns null when there is no row or the value is NULL; a number comes back as
				// invariant-culture text.
				return o == null || o == DBNull.Value ? null : Convert.ToString(o, CultureInfo.InvariantCulture);
			}
		}

		private int Int(string sql)
		{
			// Convert.ToInt32 of a null string gives 0, so a missing value counts as zero.
			return Convert.ToInt32(Str(sql));
		}
		#endregion
	}
}
