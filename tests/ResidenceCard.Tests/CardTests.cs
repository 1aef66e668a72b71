/*
 * Runs the ResidenceCard business classes TRCBll and ZzsBll, plus the alarm query classes, against
 * the CardDb file. The tests assert row counts and single cells of the returned DataSets. Paged
 * queries report their total number of matches through the ref field total, which each call
 * overwrites. Tests that need more packs, tasks or cards insert them with Db.Exec under numbers of
 * their own, and these rows persist in the shared file for later tests.
 */
using System;
using System.Data;
using BLL;
using Example;
using Xunit;

namespace ResidenceCard.Tests
{
	public class CardTests : IClassFixture<CardDb>
	{
		private readonly CardDb db;
		private readonly TRCBll trc = new TRCBll();
		private readonly ZzsBll zzs = new ZzsBll();
		/// <summary>
		/// Each paged call overwrites this, so an assertion on total reads the count from the call
		/// just before it.
		/// </summary>
		private long total;

		public CardTests(CardDb db)
		{
			this.db = db;
		}

		private static int Rows(DataSet ds)
		{
			return ds.Tables[0].Rows.Count;
		}

		[Fact]
		public void SubBureauAndStationLists()
		{
			Assert.Equal(2, Rows(trc.Get_All_SubStationInfo()));
			Assert.Equal("安定门派出所", trc.Get_Pcs_Info_By_SubCode("110100").Tables[0].Rows[1]["Name"]);
			Assert.Equal(0, Rows(zzs.Get_Pcs_Info_By_SubCode("999999")));
			Assert.Equal("H1", new TRCErrQuery().Get_AllPcsInfo().Tables[0].Rows[0]["Code"]);
		}

		[Fact]
		public void CardStatesReasonsAndTypes()
		{
			Assert.Equal(2, Rows(trc.Get_All_CardState()));
			Assert.Equal("遗失", zzs.Get_All_SlReason().Tables[0].Rows[0]["Name"]);
			Assert.Equal(1, Rows(zzs.Get_All_MadeType()));
			Assert.Equal(1, Rows(zzs.Get_All_GetType()));
		}

		[Fact]
		public void SimpleQueriesByField()
		{
			// P001 holds C001 and C002, so total is 2 and C002 is the second row.
			DataTable pack = trc.Simple_Query(2, "P001", 0, 10, 0, ref total, true).Tables[0];
			Assert.Equal(2, total);
			Assert.Equal("C002", pack.Rows[1]["CardNo"]);
			Assert.Equal("东城分局", pack.Rows[0]["SubName"]);
			// Station 110100002 holds only C003.
			DataTable station = trc.PcsSimpleQuery("110100 东城分局", "全部", 3, "110100002", 0, 10, 0, ref total).Tables[0];
			Assert.Equal("C003", station.Rows[0]["CardNo"]);
			Assert.Equal(1, Rows(zzs.Simple_Query(5, "2024-05-02", 0, 10, 0, ref total, false)));
		}

		[Fact]
		public void QueriesPageCountAndRefuseEmptyOrUnknownConditions()
		{
			// A page of one row returns one row while total stays 2, so total counts every match,
			// not just the page.
			Assert.Equal(1, Rows(trc.Simple_Query(2, "P001", 1, 1, 0, ref total, false)));
			Assert.Equal(2, total);
			Assert.Equal(0, Rows(trc.Simple_Query(2, "P001", 0, 10, 1, ref total, false)));
			Assert.Equal(2, total);
			// An empty value returns no rows and resets total to 0, rather than matching
			// everything.
			Assert.Equal(0, Rows(trc.Simple_Query(2, "", 0, 10, 0, ref total, false)));
			Assert.Equal(0, total);
			// Field number 99 is unknown and throws.
			Assert.Throws<ArgumentException>(() => trc.Simple_Query(99, "P001", 0, 10, 0, ref total, false));
			Assert.Equal(0, Rows(trc.PcsSimpleQuery("全部", "999999999", 1, "C001", 0, 10, 0, ref total)));
		}

		[Fact]
		public void CombinedQueries()
		{
			// C002 is expected first; it is the only seeded card with IsBL 1.
			DataTable bl = trc.Combin_Simple_Query("110100", "全部", "2024-05-01", "2024-05-31", "全部", 1, 0, 10, 0, ref total).Tables[0];
			Assert.Equal("C002", bl.Rows[0]["CardNo"]);
			Assert.Equal(3, Rows(trc.Combin_Pcs_Query("110100", "全部", "", "", "", -1, 0, 10, 0, ref total)));
			Assert.Equal(2, Rows(zzs.Combin_Simple_Query("全部", "全部", "2024-05-01", "2024-05-31", "1", "", "", "1", 0, 10, 0, ref total)));
			// ID1 appears on both C001 and C003, which gives a total of 2.
			DataTable repeat = trc.Combin_RepeatCard_Query(0, 10, ref total).Tables[0];
			Assert.Equal(2, total);
			Assert.Equal("ID1", repeat.Rows[0]["IdNo"]);
		}

		[Fact]
		public void ImportedPacksAndUnmadePacks()
		{
			// op1 imported P001 and P003 between 2024-05-01 and 2024-06-30, which gives total 2.
			// P001 carries two cards.
			DataTable imported = zzs.GetIntoDbInfo("全部", "全部", "op1", "2024-05-01", "2024-06-30", 0, 10, 0, ref total).Tables[0];
			Assert.Equal(2, total);
			Assert.Equal(2L, imported.Rows[0]["CardNum"]);
			Assert.Equal(2, Rows(trc.Get_UnMadePack("110100 东城分局", "全部", 0, "2024-05-01", "2024-05-31")));
			Assert.Equal(1, Rows(zzs.Get_UnMadePack("全部", "全部", 1, "", "")));
			Assert.Equal(1, Rows(trc.GetIntoDbInfo_By_PackId("P002")));
			Assert.Equal(2, Rows(zzs.GetAllDataExporter()));
		}

		[Fact]
		public void CommandListsTakeFreePacksOnly()
		{
			Db.Exec(db.File, "insert into Pack values ('P010','110200','110200001','2024-07-01','op1','2024-07-01',null)");
			// The task name starts with the sub-bureau code followed by today's date as yyyyMMdd.
			string task = zzs.MakeCommandList("op1", "110200");
			Assert.StartsWith("110200" + DateTime.Now.ToString("yyyyMMdd"), task);
			Assert.True(zzs.InsertCmdList(task, "P010"));
			// P010 is already on the task, so a second insert is refused.
			Assert.False(zzs.InsertCmdList(task, "P010"));
			Assert.Equal("(西城分局)", zzs.GetCmdSubName(task));
			Assert.Equal("P010", zzs.GetTop21(task).Tables[0].Rows[0]["PackNo"]);
			zzs.Get_Task_Info("", "", 0, 10, 0, ref total);
			Assert.True(total >= 1);
			Assert.True(trc.DeleteCmdName(task));
			// DeleteCmdName leaves the pack's CmdName null in the database, and it reads back as
			// DBNull.Value.
			Assert.Equal(DBNull.Value, Db.Scalar(db.File, "select CmdName from Pack where PackNo='P010'"));
		}

		[Fact]
		public void TasksAreAllowedBeforeTheyAreSent()
		{
			// Task T1 is printed but neither allowed nor sent, and it takes over pack P002.
			Db.Exec(db.File, "insert into Task (CmdName,SubCode,Operator,CreateTime,Printed) values ('T1','110100','op1','2024-05-05',1);update Pack set CmdName='T1' where PackNo='P002'");
			Assert.Equal("T1", trc.GetTaskInfoNotAllow("2024-05-01", "2024-05-31", 1).Tables[0].Rows[0]["CmdName"]);
			// Sending fails until the task is allowed. Once ZzsBll has allowed it, a second allow
			// through TRCBll is refused.
			Assert.False(zzs.SendCard("T1"));
			Assert.True(zzs.AllowSendCard("T1", "boss", "R1", 1));
			Assert.False(trc.AllowSendCard("T1", "boss"));
			Assert.Equal(1, Rows(trc.GetTaskInfoCanSend("2024-05-01", "2024-05-31")));
			Assert.Equal(1, Rows(trc.Get_Task_Info_ByCmdId("T1", 1)));
			Assert.True(zzs.SendCard("T1"));
			Assert.True(trc.RevokeCmdSendOut("T1"));
			// Revoking sets both IsSend and IsAllowed back to 0, so their sum is 0.
			Assert.Equal(0L, Db.Scalar(db.File, "select IsSend+IsAllowed from Task where CmdName='T1'"));
			// P002 holds only C003, a MAG1 card.
			Assert.Equal("MAG1", trc.GetTaskCounts("T1").Tables[0].Rows[0]["CardTypes"]);
		}

		[Fact]
		public void PrintingQueriesReprintAndPrintToSort()
		{
			Db.Exec(db.File, "insert into Pack values ('P020','110100','110100001','2024-05-20','op1','2024-05-20','T20');insert into Task (CmdName,SubCode,CreateTime) values ('T20','110100','2024-05-20');" +
				"insert into Card (CardNo,PackNo,SubCode,PcsCode,CardType,MadeDate) values ('C020','P020','110100','110100001','TRC1','2024-05-20')");
			Assert.Equal(1, Rows(trc.Simple_PrintQuery(1, "C020", 0, 10, 0, ref total)));
			// After PrintToSort, the card no longer shows in the combined print query.
			Assert.True(trc.PrintToSort("T20"));
			Assert.Equal(0, Rows(trc.Combin_Simple_PrintQuery("110100", "110100001", "2024-05-20", "2024-05-20", 0, 10, 0, ref total)));
			Assert.True(trc.RePrint("P020", "C020", "op1"));
			Assert.Equal(1, Rows(trc.Simple_RePrintQuery(2, "P020", 0, 10, 0, ref total)));
			// A reprint fails for a card that is not in the pack.
			Assert.False(trc.RePrint("P020", "C999", "op1"));
		}

		[Fact]
		public void SpecialCardsAndCardTypeChange()
		{
			Db.Exec(db.File, "insert into Card (CardNo,Slnumber,PackNo,CardType,MadeDate,SlDate) values ('C030','S030','P030','MAG1','2024-05-15','2024-05-15')");
			Assert.Equal("C003", trc.QuerySpecialCard(0, "D1").Tables[0].Rows[0]["CardNo"]);
			Assert.Equal(2, Rows(trc.QuerySpecialCard_BySldate("2024-05-01", "2024-05-31")));
			// Type 3 turns C030 from MAG1 into TRC1. Repeating the same change returns false.
			Assert.True(trc.ChangeCardType("P030", "C030", 3));
			Assert.False(trc.ChangeCardType("P030", "C030", 3));
			Assert.Equal("TRC1", Db.Scalar(db.File, "select CardType from Card where CardNo='C030'"));
			Assert.True(zzs.ChangeCardType("S030", 1));
			Assert.Equal(2, Rows(zzs.QuerySpecialCard_BySldate("2024-05-01", "2024-05-31")));
		}

		[Fact]
		public void UsersRolesAndSettings()
		{
			Assert.True(zzs.AddUser("li", "pw", "李", "1"));
			// A duplicate user name is refused, just as a second DeleteUser fails further down.
			Assert.False(zzs.AddUser("li", "pw", "李", "1"));
			Assert.True(zzs.ModiUser("li", "new", "李四", "1"));
			Assert.Equal("管理员", zzs.ShowAllUser().Tables[0].Select("UserName='li'")[0]["RoleName"]);
			Assert.True(zzs.DeleteUser("li"));
			Assert.False(zzs.DeleteUser("li"));
			Assert.Equal(1, Rows(zzs.ShowAllRole()));
			Assert.True(zzs.AddDirSet("NATION", "CN", "中国", ""));
			// A code already present in a list is refused.
			Assert.False(zzs.AddDirSet("NATION", "CN", "中国", ""));
			Assert.True(zzs.ModiDirSet("NATION", "CN", "中华人民共和国", ""));
			Assert.Equal("中华人民共和国", zzs.GetSetInfo("NATION").Tables[0].Rows[0]["Name"]);
		}

		[Fact]
		public void Broadcasts()
		{
			Assert.True(zzs.PutOutBroadCast("停机", "周六停机维护"));
			DataRow top = zzs.GetTopTenInfo().Tables[0].Rows[0];
			// The new broadcast's Id is read from the first row of GetTopTenInfo.
			Assert.Equal("周六停机维护", zzs.ShowSysInfo(top["Id"].ToString()).Tables[0].Rows[0]["Content"]);
			Assert.True(zzs.DeleteBroadInfo(top["Id"].ToString()));
			Assert.False(zzs.DeleteBroadInfo(top["Id"].ToString()));
		}

		[Fact]
		public void ResidenceCardMonthReports()
		{
			Assert.True(zzs.MakeMonthReport("110100", "2024-05-01", "2024-05-31", 1, "B1"));
			DataRow report = zzs.Show_MonthReport(0, 10, 0, ref total, 0).Tables[0].Rows[0];
			// Sub-bureau 110100 has three cards in May (C001 to C003), which is the expected Num.
			// Only C002 has an OutDate, which matches the finish count of 1.
			Assert.Equal(3L, report["Num"]);
			Assert.Equal(3, zzs.Get_SlNum("110100", "2024-05-01", "2024-05-31"));
			Assert.Equal(1, zzs.Get_FinishNum("110100", "2024-05-01", "2024-05-31"));
			Assert.Equal(1, Rows(zzs.Get_CmdListReportInfo("110100", "B1")));
			Assert.Equal(3, Rows(zzs.Get_Report_Info("1", "110100", "2024-05-01", "2024-05-31")));
			Assert.True(zzs.DeleteMonthReport(report["Id"].ToString()));
		}

		[Fact]
		public void TrcWeekAndMonthReportsAndSendLists()
		{
			Db.Exec(db.File, "insert into Task (CmdName,SubCode,CreateTime) values ('T40','110200','2024-05-03 10:00');" +
				"insert into Pack values ('P040','110200','110200001','2024-05-03','op1','2024-05-03','T40');insert into Card (CardNo,PackNo,IsSupplement) values ('C040','P040',1)");
			// The report periods come from the two seeded TrcReport rows: the month 2024-05 and
			// the week W19.
			Assert.Equal("2024-05", trc.Show_MonthReport(0, 10, ref total).Tables[0].Rows[0]["YMonth"]);
			Assert.Equal(1, Rows(trc.Show_WeekReport(0, 0, 10, ref total)));
			Assert.Equal("T40", trc.Get_CmdListReportInfo("2024-05", "110200").Tables[0].Rows[0]["CmdName"]);
			// C040, on pack P040 of task T40, is the only card with IsSupplement 1.
			Assert.Equal(1L, trc.Get_CmdListWeekReportInfo(0, "W19", "110200").Tables[0].Rows[0]["SupplementNum"]);
			Assert.Equal(1, Rows(trc.Get_SendList_ByPcsCode("2024-05", "110200001", 0, 10, 0, ref total)));
			Assert.Equal(1, Rows(trc.Get_WeekList_ByPcsCode(0, "W19", "110200001", 0, 10, 0, ref total)));
		}

		[Fact]
		public void AlarmQueriesAndLoginState()
		{
			ErrorQuery fsu = new ErrorQuery();
			// ErrorCode 3 of the FSU alarm is shown as the name stored for code 3 under ERRORTYPE
			// in Org.
			Assert.Equal("通信中断", fsu.Combin_Simple_Query("全部", "0", "2024-05-01", "2024-05-31", "全部", 0, 10, 0, ref total).Tables[0].Rows[0]["ErrorName"]);
			Assert.Equal(1, Rows(fsu.Simple_Query("F1", 2, "3", "H1", 0, 10, 0, ref total)));
			Assert.Equal(0, Rows(fsu.Combin_Simple_Query("全部", "0", "2024-05-01", "2024-05-31", "4", 0, 10, 0, ref total)));
			// The TRC alarm, with code 3 under TRCERRORTYPE, is the one with content "jam".
			Assert.Equal("jam", new TRCErrQuery().Combin_Simple_Query("全部", "0", "", "", "3", 0, 10, 0, ref total).Tables[0].Rows[0]["Content"]);
			SysAccess access = new SysAccess();
			access.LoginSuccess();
			// Exactly one login, the one recorded just above, is expected at the start of the
			// text.
			Assert.StartsWith("1 logins", access.GetAccessInfo());
		}
	}
}
