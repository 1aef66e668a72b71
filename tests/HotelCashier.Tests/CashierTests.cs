/*
 * xUnit tests drive the front-desk cashier business layer against the shared CashierDb fixture and
 * check its return codes and the rows it writes. Every test runs on the same database and the same
 * two fake services, and xUnit fixes no order for the tests. So most tests first check in a fresh
 * guest with db.Guest and then look only at that account or registration. Guests can share a room,
 * and some rooms have no Room row. Results come back as string or int arrays whose first element
 * is a status code ("0" or 0 means success in most calls), and the later elements carry ids or
 * amounts that feed the next call.
 */
using System;
using System.Data;
using BLL;
using Example;
using Xunit;

namespace HotelCashier.Tests
{
	/// <summary>
	/// The one CashierDb instance is built once for the class and disposed after all its tests, so
	/// rows written by one test stay visible to the others.
	/// </summary>
	public class CashierTests : IClassFixture<CashierDb>
	{
		private readonly CashierDb db;
		/// <summary>
		/// A single business object serves every call in a test. All state lives in the database
		/// and the two fake services.
		/// </summary>
		private readonly Cashier2006BLL bll = new Cashier2006BLL();

		public CashierTests(CashierDb db)
		{
			this.db = db;
		}

		/// <summary>
		/// Positional wrapper for posting a charge. Element [0] is the status code and element [1]
		/// is the new transaction id, which later calls pass back as a transaction list. An empty
		/// date lets the layer choose the posting date. Folio "1" is the main folio that Guest
		/// creates.
		/// </summary>
		private string[] Post(string acct, string code, string amount, string clerk = "c1", string folio = "1", string date = "")
		{
			return bll.inCashierPostTransBLL(acct, CashierDb.Reg(acct), "0", "", date, "", code, "", amount, "", folio, "", "", clerk, "M");
		}

		/// <summary>
		/// Settles folio 1 with one payment code and amount. Element [0] of the result is the
		/// status, and element [1] is the receipt number that the receipt tests reuse. A non-empty
		/// checkOut asks for check-out in the same call.
		/// </summary>
		private int[] Settle(string acct, string payCode, string amount, string checkOut = "")
		{
			return bll.inCashierSettleBLL(acct, CashierDb.Reg(acct), "0", "", "1", payCode, amount, "", "", "1", "", "", "", "", "", "", checkOut, "c1", "u1");
		}

		[Fact]
		public void GuestListsAndFolios()
		{
			string a = db.Guest("201");
			// The list is filtered by status "I" and this test's account, so guests from other
			// tests don't change row 0.
			DataTable list = bll.GetGstListTB("", "", "", "", "", "", "", "I", a, "", "0", "", "");
			Assert.Equal("201", list.Rows[0]["Room"]);
			// Folio id "-1" makes a second folio beside the main folio 1, so the call returns 2
			// and the folio list then has two rows.
			Assert.Equal(2, bll.InsertOrUpdateFolioBLL(a, "0", "-1", "Extras", "", "", "", "", "", "", "1", "", "c1", "M", 0, CashierDb.Reg(a)));
			Assert.Equal(2, bll.GetGstFolioListBLL(a, "0", CashierDb.Reg(a), "c1").Rows.Count);
			Assert.Equal("Guest " + a, bll.GetGstNameByAcctBLL(a, "0"));
		}

		[Fact]
		public void PostingAChargeShowsInTheAccountDetail()
		{
			string a = db.Guest("102");
			// The can-post check runs before the real post, and both are expected to return "0"
			// for a known dining code on an open account.
			Assert.Equal("0", bll.inCashierCanPostTransBLL(a, CashierDb.Reg(a), "0", "88.5", "2000", "c1")[0]);
			Assert.Equal("0", Post(a, "2000", "88.5")[0]);
			DataRow row = bll.GetAccountDetailTB("0", a, "", "0", 0, "", "", "", "", "", "").Rows[0];
			Assert.Equal(88.5, row["Debit"]);
			Assert.Equal("餐费", row["ChnDescp"]);
		}

		[Fact]
		public void PostingIsRefusedForUnknownClosedOrBadInput()
		{
			string a = db.Guest("102");
			// Each refusal has its own code: unknown account "1", unknown transaction code "4",
			// non-numeric amount "5", closed account "2". Freeing the account makes posting work
			// again.
			Assert.Equal("1", Post("999999", "2000", "10")[0]);
			Assert.Equal("4", Post(a, "7777", "10")[0]);
			Assert.Equal("5", Post(a, "2000", "ten")[0]);
			bll.AccountCloseBLL(a, CashierDb.Reg(a), "0", "", "M", "c1");
			Assert.Equal("2", Post(a, "2000", "10")[0]);
			bll.AccountFreeBLL(a, CashierDb.Reg(a), "0", "", "M", "c1");
			Assert.Equal("0", Post(a, "2000", "10")[0]);
		}

		[Fact]
		public void AccountLocksKeepOtherUsersOut()
		{
			string a = db.Guest("102");
			// The first lock by u1 gets "1", a repeat by the same user gets "2", and a second user
			// is refused with "0". The lock check takes a LIKE pattern, and its text names the
			// holder.
			Assert.Equal("1", bll.InsertSdpLockNewBLL(a, "NETWORKLOCK000001", "u1", "account", "10.0.0.1")[0]);
			Assert.Equal("2", bll.InsertSdpLockNewBLL(a, "NETWORKLOCK000001", "u1", "account", "10.0.0.1")[0]);
			Assert.Equal("0", bll.InsertSdpLockNewBLL(a, "NETWORKLOCK000001", "u2", "account", "10.0.0.2")[0]);
			Assert.Equal("NETWORKLOCK000001 locked by u1", bll.IfExistSdpLockBLL(a, "NETWORKLOCK%", "account"));
			// Posting checks the lock by clerk: u2 is refused with "3" while the lock holder u1
			// can still post.
			Assert.Equal("3", Post(a, "2000", "10", "u2")[0]);
			Assert.Equal("0", Post(a, "2000", "10", "u1")[0]);
			// The lock is deleted at the end because the fixture database outlives this test.
			bll.DeleteSpdLockBLL(a, "NETWORKLOCK000001", "account");
			Assert.Equal("", bll.IfExistSdpLockBLL(a, "NETWORKLOCK%", "account"));
		}

		[Fact]
		public void SettleThenCheckOutAndCancelTheCheckOut()
		{
			// Room 301 has no Room row, yet check-in, check-out and cancel all work on it. Charges
			// of 100 and 50 are settled with exactly 150 in cash, so the balance is zero and
			// check-out returns 0.
			string a = db.Guest("301");
			Post(a, "2000", "100");
			Post(a, "1000", "50");
			int[] code = Settle(a, "9000", "150");
			Assert.Equal(0, code[0]);
			Assert.Equal(150.0, bll.GetReceiptListBLL(a, "0", "", "1", "10")[0].Rows[0]["Amount"]);
			Assert.Equal(0, bll.CheckOutRoomByUnitInvoiceBLL(a, CashierDb.Reg(a), "301", "c1", "0"));
			Assert.Equal("O", bll.GetGstStatusBLL(a, "0", ""));
			// Cancelling the check-out by registration returns 1 and moves the guest back to
			// status "I".
			Assert.Equal(1, bll.CancelCheckOutRoomBLL(CashierDb.Reg(a), "301", "c1", "M"));
			Assert.Equal("I", bll.GetGstStatusBLL(a, "0", ""));
		}

		[Fact]
		public void SettleAndCheckOutAreRefusedWhileMoneyIsOwed()
		{
			string a = db.Guest("102");
			Post(a, "2000", "100");
			// The payment of 60 falls short of the 100 owed, so the settle returns {2, 0} with no
			// receipt. Check-out returns 1, and deleting the folio that holds the charge returns
			// 0. An unknown account gives {1, 0}.
			Assert.Equal(new[] { 2, 0 }, Settle(a, "9000", "60"));
			Assert.Equal(1, bll.CheckOutRoomByUnitInvoiceBLL(a, CashierDb.Reg(a), "102", "c1", "0"));
			Assert.Equal(0, bll.DeleteGstFolioBLL(a, "0", "1", "c1", "M"));
			Assert.Equal(new[] { 1, 0 }, Settle("999999", "9000", "60"));
		}

		[Fact]
		public void SettleWithCheckOutLeavesInAGuestWhoStillOwes()
		{
			string a = db.Guest("102");
			// Folio 1 owes 10 and folio 2 owes 20. Paying 10 with check-out requested still
			// succeeds as a settle, but the guest stays "I" because folio 2 is still unpaid.
			Post(a, "2000", "10");
			Post(a, "2000", "20", folio: "2");
			Assert.Equal(0, Settle(a, "9000", "10", "1")[0]);
			Assert.Equal("I", bll.GetGstStatusBLL(a, "0", ""));
		}

		[Fact]
		public void PreSettleCanBeTakenBack()
		{
			string a = db.Guest("102");
			Post(a, "2000", "40");
			// Element [1] of the pre-settle result is the id that the take-back needs. After a
			// pre-settle, the item count is 0. After the take-back it is 2. A second take-back of
			// the same id returns 1.
			int[] code = bll.inCashierPreSettleBLL(a, CashierDb.Reg(a), "0", "", "1", "9000", "40", "", "", "", "", "", "", "c1", "u1", "2024-05-02", "0");
			Assert.Equal(1, bll.GetPreReceiptListBLL(a, "0", "").Rows.Count);
			Assert.Equal(0, bll.GetTransItemNumberBLL(CashierDb.Reg(a), a, "0"));
			Assert.Equal(0, bll.OperBackPreSettledBLL(a, CashierDb.Reg(a), code[1].ToString(), "", "0", "", "c1"));
			Assert.Equal(2, bll.GetTransItemNumberBLL(CashierDb.Reg(a), a, "0"));
			Assert.Equal(1, bll.OperBackPreSettledBLL(a, CashierDb.Reg(a), code[1].ToString(), "", "0", "", "c1"));
		}

		[Fact]
		public void CancelCheckOutIsRefusedWhileAnotherGuestHasTheRoom()
		{
			// Two guests share room 302. With b still in the room, the plain cancel of a's
			// check-out returns 0, and the force variant returns 1.
			string a = db.Guest("302"), b = db.Guest("302");
			Assert.Equal(0, bll.CheckOutRoomByUnitInvoiceBLL(a, CashierDb.Reg(a), "302", "c1", "0"));
			Assert.Equal(0, bll.CancelCheckOutRoomBLL(CashierDb.Reg(a), "302", "c1", "M"));
			Assert.Equal(1, bll.CancelCheckOutRoomForceBLL(CashierDb.Reg(a), "302", "c1", "M"));
		}

		[Fact]
		public void TransfersToFrontDeskReceivableAndFolioTargets()
		{
			string a = db.Guest("101"), b = db.Guest("101"), c = db.Guest("101");
			// The transaction id from a's post becomes the item list for each transfer step. First
			// it moves to b's folio 1, then from b to AR account 5001, whose balance becomes the
			// 70 posted.
			string s = Post(a, "2000", "70")[1];
			int[] moved = bll.inCashierTransferToFrontBLL(new[] { a }, new[] { CashierDb.Reg(a) }, new[] { "0" }, new[] { "101" }, new[] { "1" }, "", "",
				b, CashierDb.Reg(b), "0", "1", "", "", new[] { s }, new[] { "" }, new[] { "" }, new[] { "" }, "c1", "u1", "M");
			Assert.Equal(new[] { 0, 1 }, moved);
			Assert.Equal(new[] { 0, 1 }, bll.inCashierTransferToArBLL(b, CashierDb.Reg(b), "0", "", "1", "", "5001", "", "", s, "", "", "", "c1", "u1", "M"));
			Assert.Equal(70.0, bll.GetSpecialInfoBLL("5001").Rows[0]["Balance"]);
			// Folio 2 of c points at AR account 5001, so the automatic transfer at settlement
			// moves the 30 posted there. An AR account that doesn't exist ("404") is refused with
			// {1, 0}.
			bll.InsertOrUpdateFolioBLL(c, "0", "2", "To company", "", "", "5001", "", "", "1", "0", "", "c1", "M", 0, CashierDb.Reg(c));
			Post(c, "2000", "30", "c1", "2");
			Assert.Equal(new[] { 0, 1 }, bll.JieZhangAutoTrTransferBLL(c, CashierDb.Reg(c), "0", "101", "", "c1", "u1", "M"));
			Assert.Equal(new[] { 1, 0 }, bll.inCashierTransferToArBLL(c, CashierDb.Reg(c), "0", "", "1", "", "404", "", "", "", "", "", "", "c1", "u1", "M"));
		}

		[Fact]
		public void PickingItemsLeavesOutTheSameRegistration()
		{
			string a = db.Guest("102"), b = db.Guest("102");
			// Both guests share room 102. Two transaction ids, one from each guest, go into the
			// selection for a, and the selection ends up counting one item. The amount lookup by
			// id still finds b's 7.
			string own = Post(a, "2000", "5")[1], other = Post(b, "2000", "7")[1];
			bll.SelTransCheckInsertIntoBLL(a, "0", CashierDb.Reg(a), "c1", own + "," + other, "", "", "");
			Assert.Equal(1, bll.SelTransCheckDataCountBLL(a, "0", CashierDb.Reg(a)));
			Assert.Equal(7.0, bll.SelTransCheckGetAmountBLL(other).Rows[0]["Debit"]);
		}

		[Fact]
		public void ReceiptsChangePaymentAndCancel()
		{
			string a = db.Guest("102");
			Post(a, "2000", "20");
			// Element [1] of the settle result is the receipt number. Changing its payment to card
			// code 9100 works. Changing it to dining code 2000 is refused with "4". Cancelling the
			// receipt works once, and a second cancel returns "1".
			string receipt = Settle(a, "9000", "20")[1].ToString();
			Assert.Equal("0", bll.UpdataPaymentTypeBLL(a, CashierDb.Reg(a), "0", "", receipt, "9100", "VISA", "M", "c1"));
			Assert.Equal("4", bll.UpdataPaymentTypeBLL(a, CashierDb.Reg(a), "0", "", receipt, "2000", "", "M", "c1"));
			Assert.Equal(20.0, bll.InvoiceUnintBLL("0", a, "", "").Rows[0]["Debit"]);
			Assert.Equal("0", bll.CancelReceiptBLL(a, CashierDb.Reg(a), "0", "", receipt, "boss", "typo", "M", "c1"));
			Assert.Equal("1", bll.CancelReceiptBLL(a, CashierDb.Reg(a), "0", "", receipt, "boss", "typo", "M", "c1"));
			Assert.Equal(2, bll.GetTransItemNumberBLL(CashierDb.Reg(a), a, "0"));
		}

		[Fact]
		public void RoomFeesHourFeesAndPreCalculation()
		{
			string a = db.Guest("102");
			// Room 999 doesn't exist, so the hour-fee lookup gives "1". Room 101 for 90 minutes
			// gives the three-part answer shown.
			Assert.Equal(new[] { "0", "100", "2" }, bll.GetHourRoomFeeBLL("101", "90", "c1"));
			Assert.Equal("1", bll.GetHourRoomFeeBLL("999", "90", "c1")[0]);
			Assert.Equal("0", bll.TransPostRoomFeeBLL(a, CashierDb.Reg(a), "102", "280", "300", "1", "c1", "M")[0]);
			Assert.Equal(1, bll.IfAddRoomFeeBLL(CashierDb.Reg(a)));
			Assert.Equal("0", bll.GetRoomFeeForGstBLL(CashierDb.Reg(a), "280", "300", "1"));
			// The pre-calculated fee of 600 equals the guest's rate of 300 taken twice.
			Assert.Equal(new[] { "0", "600" }, bll.PreCalRmFeeBLL(a, "0", CashierDb.Reg(a), "102", "1", "2", "c1", "u1"));
			// RoomFeeBLL lists guests for a room range, building and floor. The Select keeps only
			// this test's account, since other tests also put guests in 102.
			Assert.Single(new RoomFeeBLL().GetGstListTB("102", "102", "A", "1", "", "").Select("Acct='" + a + "'"));
		}

		[Fact]
		public void SignBillTemplatesAndPostControl()
		{
			string a = db.Guest("201"), b = db.Guest("201");
			// Template T1 was seeded with codes "2000,1000", which gives two detail rows. Saving
			// the same two codes for a guest also returns 2.
			Assert.Equal(2, bll.GetPostTemplateDetailFolioListByCodeBLL("T1").Rows.Count);
			Assert.Equal(2, bll.QianDanSavePostCtrlDetailBLL(a, CashierDb.Reg(a), "0", "2000,1000", "500", "c1", "M"));
			Assert.Equal(2, bll.GetQianDanDetailQuerryBLL(a, "0", CashierDb.Reg(a)).Rows.Count);
			Assert.Equal(1, bll.SavePostCtrlForQiandanBLL(a, CashierDb.Reg(a), "0", "T1", "c1", "M"));
			Assert.Equal("T1", bll.GetGstFolioPostCtrlBLL(a, CashierDb.Reg(a), "0"));
			// The group folio save takes comma-joined accounts and registrations in the same
			// order, and it returns the number of guests given folio 3.
			Assert.Equal("2", bll.GrpQianDanSaveFolioBLL(a + "," + b, "0", "3", "Sign", "", "", "", "", "", "", "1", "", "c1", "M", CashierDb.Reg(a) + "," + CashierDb.Reg(b)));
			Assert.Equal(1, bll.IfExistFolioCodeByCodeBLL(b, "3"));
		}

		[Fact]
		public void SpecialAccountsFreezeCancelAndDelete()
		{
			// 5003 is frozen, so a posting to it is refused with "2". After unfreezing, a 100
			// charge is posted, and then both cancel and delete of 5003 return "2". 5004 has
			// nothing posted: its cancel sets status "X", its delete returns "0", and a second
			// delete returns "1".
			Db.Exec(db.File, "insert into Account (Acct,AcctType,CompanyName) values ('5003','2','Beta'),('5004','4','Gamma')");
			Assert.Equal("0", bll.SpecialAcctFrozeOrDefrozeBLL("5003", "c1", "M"));
			Assert.Equal("2", bll.inCashierPostTransBLL("5003", "", "2", "", "", "", "2000", "", "100", "", "1", "", "", "c1", "M")[0]);
			bll.SpecialAcctFrozeOrDefrozeBLL("5003", "c1", "M");
			bll.inCashierPostTransBLL("5003", "", "2", "", "", "", "2000", "", "100", "", "1", "", "", "c1", "M");
			Assert.Equal("2", bll.SpecialAcctCancelOrResumeBLL("5003", "c1", "M"));
			Assert.Equal("2", bll.SpecialAcctDeleteBLL("5003", "c1", "M"));
			Assert.Equal("0", bll.SpecialAcctCancelOrResumeBLL("5004", "c1", "M"));
			Assert.Equal("X", bll.GetSpecialInfoBLL("5004").Rows[0]["Status"]);
			Assert.Equal("0", bll.SpecialAcctDeleteBLL("5004", "c1", "M"));
			Assert.Equal("1", bll.SpecialAcctDeleteBLL("5004", "c1", "M"));
		}

		[Fact]
		public void MemberCardBalanceAndPayingFromIt()
		{
			string a = db.Guest("102");
			// A wrong password gives an empty balance string. The seeded card has 500, so a
			// transfer of 120 leaves 380. The 1000 charge is more than that, and its transfer is
			// refused with "2".
			Assert.Equal("", bll.GetMemberCardBalanceBLL("ID1", "wrong"));
			string s = Post(a, "2000", "120")[1], big = Post(a, "2000", "1000")[1];
			Assert.Equal(new[] { "0", "120" }, bll.inCashierTransferToMemberBLL(a, CashierDb.Reg(a), "0", "", "1", "", "", "ID1", "M001", "", "", s, "", "", "", "c1", "u1", "M"));
			Assert.Equal("380", bll.GetMemberCardBalanceBLL("ID1", "pw"));
			Assert.Equal("2", bll.inCashierTransferToMemberBLL(a, CashierDb.Reg(a), "0", "", "1", "", "", "ID1", "M001", "", "", big, "", "", "", "c1", "u1", "M")[0]);
		}

		[Fact]
		public void CardServiceGiftsDiscountsAndStoredValue()
		{
			string a = db.Guest("102");
			// The fake card service's in-memory tables are filled directly: a gift of 30, a 0.9
			// discount on code 2000 and a stored value of 200, all for card M002.
			db.Cards.Data.Tables["Card"].Rows.Add("M002", "0", "ID2", "pw", "1");
			db.Cards.Data.Tables["Largess"].Rows.Add("M002", "L1", "2000", "30");
			db.Cards.Data.Tables["Discount"].Rows.Add("M002", "2000", "0.9");
			db.Cards.Data.Tables["SaveAmt"].Rows.Add("M002", "H1", "200");
			Post(a, "2000", "100");
			Assert.Single(bll.GetMem_PwdandStatusBLL("M002", "0", "ID2").Rows);
			DataRow gift = bll.GetTransGiftListBLL(a, "0", CashierDb.Reg(a), "M002", "0", 1, "2024-05-01", "").Rows[0];
			Assert.Equal("L1", gift["GiftCode"]);
			Assert.Equal("100", gift["RealAmount"]);
			// Using 10 of the 30 gift leaves 20 in the service's table. The 0.9 discount on the
			// 100 charge gives a discount of 10, so the posted line reads 90. Taking 50 from the
			// stored 200 leaves 150.
			bll.UpdateMemGiftAmountBLL("M002", "0", 1, "2024-05-01", "L1,", "10,", "c1", "0,");
			Assert.Equal("20", db.Cards.Data.Tables["Largess"].Rows[0]["Amount"]);
			Assert.Equal("10", bll.InsertTransYKTTotalDiscountAmountBLL(a, "0", CashierDb.Reg(a), "M002", "0", 1, "2024-05-01", 0, ""));
			bll.InsertTransYKTDiscountBLL(a, "0", CashierDb.Reg(a), "M002", "0", 1, "2024-05-01", 0, "");
			Assert.Equal(90.0, bll.GetAccountDetailTB("0", a, "", "0", 1, "", "", "", "", "", "").Rows[0]["Debit"]);
			Assert.Equal("0", bll.GetMemCardSaveAmountUpdateBLL("M002", "H1", "0", "50", "c1", "u1"));
			Assert.Equal("150", bll.GetMemCardSaveAmountBLL("M002", "H1", "0"));
		}

		[Fact]
		public void ReceiptConsumptionGoesToTheCardService()
		{
			string a = db.Guest("102");
			Post(a, "2000", "150");
			string receipt = Settle(a, "9000", "150")[1].ToString();
			// Recording the settled receipt sends one consumption row to the fake card service,
			// keyed by card number and receipt number.
			bll.InsertMemTransBLL("M003", "0", receipt, CashierDb.Reg(a), a, "0", "1", "1", "c1");
			Assert.Single(db.Cards.Data.Tables["Trans"].Select("Cardno='M003' AND Invoice='" + receipt + "'"));
			Assert.Equal("1", bll.Cancel_settledTransBLL("M003", "0", receipt, int.Parse(CashierDb.Reg(a)), 0, int.Parse(a), 1, "c1"));
		}

		[Fact]
		public void GuestPhotosMessagesAndBorrowings()
		{
			string a = db.Guest("102"), r = CashierDb.Reg(a);
			// Messages and borrowings are looked up by registration number, not by account. The
			// photo bytes are expected back unchanged.
			Db.Exec(db.File, "insert into HotelMessage values (@p0,'call home',0);insert into Borrower values (@p0,'iron',1,0)", r);
			Assert.Equal(1, bll.IfExistGstMessageBLL(r));
			Assert.Equal("call home", bll.GetGstMessageBLL(r).Rows[0]["Message"]);
			Assert.Equal(1, bll.IfExistGstBorrowBLL(r));
			bll.InsertPhotoBLL(a, "0", "me.jpg", new byte[] { 1, 2, 3 }, "3", "c1");
			Assert.Equal(new byte[] { 1, 2, 3 }, bll.GetPhotoBLL(a, "0").Rows[0]["Img"]);
		}

		[Fact]
		public void CheckRoomNoticesGoOutBySms()
		{
			// The {room} placeholder in template CR is filled with 101, and the text is queued in
			// news_send for the seeded receiver.
			Assert.Equal(0, bll.SendMessage_CheckRoomBLL("101", "c1", "2024-05-01 10:00", "CR"));
			Assert.Equal("Please check room 101", Db.Scalar(db.File, "select Content from news_send where Mobile='13800000000'"));
			Assert.Equal(1, bll.SendMessage_TotalCommBLL("101", "1001", "0", "20", "c1", "2024-05-01 10:00"));
			// Three room entries with 101 repeated produce two CheckRoomMsg rows. Of 101, 201 and
			// 999, the room-list filter returns only 201.
			bll.SendCheckRoomMsgBLL("u1", "M", "c1", "checkout", "101,101,102", "", "");
			Assert.Equal(2L, Db.Scalar(db.File, "select count(*) from CheckRoomMsg"));
			Assert.Equal("201", bll.GetSendCheckMsgRoomListBLL("101,201,999"));
		}

		[Fact]
		public void OperatorPasswordCheck()
		{
			// Password check for the seeded clerk c1: "secret" is expected to give "1", and any
			// other text "0".
			Assert.Equal("1", bll.IfCorectPassWordBLL("c1", "secret"));
			Assert.Equal("0", bll.IfCorectPassWordBLL("c1", "guess"));
		}

		[Fact]
		public void RoomCleaningStatus()
		{
			// Only room 101 was seeded with status "D", so the dirty-room filter returns exactly
			// that row. The seed has one building with two floors.
			ClenCompleteRoom rooms = new ClenCompleteRoom();
			Assert.Single(rooms.GetBldgTB().Rows);
			Assert.Equal(2, rooms.GetFloor_By_BldgID("A").Rows.Count);
			DataTable dirty = rooms.GetRmListTB("A", "", "", "", "", "D", "", "");
			Assert.Equal("101", ((DataRow)Assert.Single(dirty.Rows))["Room"]);
		}

		[Fact]
		public void OccupancyAndIncomeQueries()
		{
			string a = db.Guest("201");
			// The guest stays two nights, and the charge is posted with an explicit date so that
			// the department income for that day is exactly the 500.
			Db.Exec(db.File, "update Account set Nation='JP',ArrDate='2023-03-10',DptDate='2023-03-12' where Acct=@p0", a);
			Post(a, "1000", "500", "c1", "1", "2023-03-15");
			IntegreatedQueryBLL q = new IntegreatedQueryBLL();
			Assert.Equal(500.0, q.GetDepartmentIncomeBLL("2023-03-15", "D").Rows[0]["Amount"]);
			Assert.Equal(33.33, q.GetRoomRentRateDayAnalyseBLL("2023-03-01", "2023-03-31").Rows[0]["Rate"]);
			DataRow jp = q.GetCountryDataTotalBLL("2023-03-31", "Asia").Select("Code='JP'")[0];
			// SQLite returns count(*) as a long. The nights column is converted because its
			// numeric type isn't fixed.
			Assert.Equal(1L, jp["Guests"]);
			Assert.Equal(2.0, Convert.ToDouble(jp["Nights"]));
		}

		[Fact]
		public void ReservationStatusGoesToTheHotelCentre()
		{
			string a = db.Guest("102");
			// A reservation row with status 0 is put in the fake centre's table for this
			// registration. HotelCode is set to "0" to match its first column. After the download,
			// the centre's row carries the status 2 that was passed in.
			db.Center.Data.Tables["Reservation"].Rows.Add(0, int.Parse(CashierDb.Reg(a)), 0, "");
			Db.Exec(db.File, "update Account set HotelCode='0' where Acct=@p0", a);
			Assert.Equal(1, bll.HotelReservationStatusDownloadBetimesBLL(CashierDb.Reg(a), a, "0", 2, "2024-05-01"));
			Assert.Equal(2, db.Center.Data.Tables["Reservation"].Select("register=" + CashierDb.Reg(a))[0]["status"]);
		}
	}
}
