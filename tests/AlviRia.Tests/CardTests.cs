/*
 * Drives the card life cycle of the AlviRia business layer against the shared seeded database. The
 * tests cover issuing, recording and then batch issuing, loss and unloss with a new card, deposits
 * and withdrawals, write-off, status checks and customer upkeep. Each test first issues a card to
 * an outid of its own through AlviRiaDb.Issue, so its customer and card numbers belong to it
 * alone. It then calls the BLL classes and checks the bool result, the ref ret code and table
 * rows. The one test that blacklists a key batch removes that row in finally.
 */
using System;
using System.Collections;
using System.Data;
using AlviRia.BLL;
using AlviRia.DataModel;
using Xunit;

namespace AlviRia.Tests
{
    [Collection("AlviRia")]
    public class CardTests
    {
        private readonly AlviRiaDb db;

        public CardTests(AlviRiaDb db)
        {
            this.db = db;
        }

        [Fact]
        public void IssueGivesACardOfTheKeyBatchThatChecksValid()
        {
            decimal[] c = db.Issue("C100", "赵一");
            Assert.True(c[0] > 0);
            // Dividing the card number by 65536 and flooring gives 3, the batch seeded in
            // BASE_BATNUM.
            Assert.Equal(3m, Math.Floor(c[1] / 65536));
            // A freshly issued card with its own outid checks as status 0.
            Assert.Equal(0, new BllCheckCust().GetCustStatus("C100", c[1]));
            // Issuing with card type 1 writes a cash record with code '309' for 20, the amount
            // seeded in the card type row. The query links it through REFFC to the newest RECFC of
            // the customer's account records.
            Assert.Equal(20m, Convert.ToDecimal(db.Scalar("SELECT OPFARE FROM REC_CASH_ACC WHERE ACCCODE='309' AND REFFC=(SELECT MAX(RECFC) FROM REC_CUST_ACC WHERE CUSTOMERID=@p0)", c[0])));
        }

        [Fact]
        public void RecordThenBatchIssue()
        {
            BllPutoutCard bll = new BllPutoutCard();
            BASE_CUSTDEPTInfo dept = new BllPublicInfo().GetByDeptCode("01");
            decimal id = 0, card = 0, ret = 0;
            string pwd = "", msg = "";
            // 录入信息 records the customer; its id and card are compared below with those that 批量发卡
            // gives for outid C200.
            Assert.True(bll.录入信息("钱二", "", "C200", 0, 0, "CN", "01", 1, 1, 1, "", "", "01", AlviRiaDb.Today, "2030-01-01", "E01", 1, "", dept,
                ref id, ref card, ref pwd, ref msg, ref ret));
            decimal id2 = 0, card2 = 0;
            // The batch issue finds the recorded customer by outid and returns the same id and
            // card number.
            Assert.True(bll.批量发卡("C200", AlviRiaDb.Today, "E01", "", 0, 30, 0, 0, 1, 21, 0, "N", 0, 0, 0, ref id2, ref card2, ref pwd, ref msg, ref ret));
            Assert.Equal(id, id2);
            Assert.Equal(card, card2);
            Assert.Single(bll.GetCardMakeRec(id, 0));
            // A second batch issue for the same outid returns false with ret 102.
            Assert.False(bll.批量发卡("C200", AlviRiaDb.Today, "E01", "", 0, 30, 0, 0, 1, 21, 0, "N", 0, 0, 0, ref id2, ref card2, ref pwd, ref msg, ref ret));
            Assert.Equal(102m, ret);
        }

        [Fact]
        public void IssueRefusesAnOutIdInUse()
        {
            db.Issue("C300", "孙三");
            decimal[] again = db.Issue("C300", "孙三");
            // A second Issue with an outid already in use comes back with id 0.
            Assert.Equal(0m, again[0]);
        }

        [Fact]
        public void LossThenUnlossWithANewCard()
        {
            decimal[] c = db.Issue("C400", "李四");
            string msg = "";
            decimal ret = 0;
            // After the loss, the old card number checks as -1.
            Assert.True(new BllCustLoss().CustLoss(c[0], "127.0.0.1", "E01", 1, 0, 1, ref msg, ref ret));
            Assert.Equal(-1, new BllCheckCust().GetCustStatus("C400", c[1]));
            DateTime lost = DateTime.MinValue;
            Assert.True(new BllCustLoss().GetMaxLossDT(c[0], ref lost, ref msg, ref ret));
            // GetMaxLossDT gives the time of the loss just made, which falls today.
            Assert.Equal(DateTime.Today, lost.Date);

            string push = "";
            decimal newCard = 0;
            // The 12.5 passed here is what ProcFreezeFare later pays out.
            Assert.True(new BllCustUnloss().CustUnLoss("C400", "E01", DateTime.Now, c[0], c[1], 12.5m, 1, ref push, 0, 3, 0, 1, ref newCard, ref msg, ref ret, 21));
            // The new card number is the old one plus one, and it checks as 0 while the old card
            // stays at -1.
            Assert.Equal(c[1] + 1, newCard);
            Assert.Equal(0, new BllCheckCust().GetCustStatus("C400", newCard));
            Assert.Equal(-1, new BllCheckCust().GetCustStatus("C400", c[1]));
            // The frozen amount is paid out once, for 12.5; the second ProcFreezeFare returns
            // false.
            Assert.True(new BllPutoutCard().IfHaveFreezeFare(c[0]));
            decimal sn = 0, add = 0;
            Assert.True(new BllPutoutCard().ProcFreezeFare(c[0], 0, 0, 0, ref sn, ref add, ref msg, ref ret));
            Assert.Equal(12.5m, add);
            Assert.False(new BllPutoutCard().ProcFreezeFare(c[0], 0, 0, 0, ref sn, ref add, ref msg, ref ret));
        }

        [Fact]
        public void LossAndUnlossRules()
        {
            string msg = "";
            decimal ret = 0;
            // Loss of id 99999, which no customer has, fails with ret 101.
            Assert.False(new BllCustLoss().CustLoss(99999, "", "E01", 1, 0, 1, ref msg, ref ret));
            Assert.Equal(101m, ret);
            decimal[] c = db.Issue("C500", "周五");
            new BllCustLoss().CustLoss(c[0], "", "E01", 1, 0, 1, ref msg, ref ret);
            // A second loss of the same customer fails with ret 102.
            Assert.False(new BllCustLoss().CustLoss(c[0], "", "E01", 1, 0, 1, ref msg, ref ret));
            Assert.Equal(102m, ret);
            string push = "";
            decimal card = 0;
            // Unloss with a card number that is not the customer's (c[1] + 7) fails with ret 103.
            Assert.False(new BllCustUnloss().CustUnLoss("C500", "E01", DateTime.Now, c[0], c[1] + 7, 0, 1, ref push, 0, 0, 0, 1, ref card, ref msg, ref ret, 21));
            Assert.Equal(103m, ret);
            DateTime lost = DateTime.MinValue;
            decimal[] never = db.Issue("C501", "吴六");
            // A customer that was never lost has no loss time, and unloss for it fails with ret
            // 102.
            Assert.False(new BllCustLoss().GetMaxLossDT(never[0], ref lost, ref msg, ref ret));
            Assert.False(new BllCustUnloss().CustUnLoss("C501", "E01", DateTime.Now, never[0], never[1], 0, 1, ref push, 0, 0, 0, 1, ref card, ref msg, ref ret, 21));
            Assert.Equal(102m, ret);
        }

        [Fact]
        public void UnlossMovesTheBalanceToTheFrozenAmount()
        {
            decimal[] c = db.Issue("C510", "陈十");
            string msg = "", push = "";
            decimal ret = 0, card = 0, back = 0;
            // Depositing 50 first gives the customer a balance at the time of the loss.
            new BllFundInOut().ProcChgAcc("E01", DateTime.Now, c[0], 50, 1, 0, 0, 1, 1, 21, 0, ref msg, ref ret);
            new BllCustLoss().CustLoss(c[0], "", "E01", 1, 0, 1, ref msg, ref ret);
            new BllCustUnloss().CustUnLoss("C510", "E01", DateTime.Now, c[0], c[1], 50, 1, ref push, 0, 3, 0, 1, ref card, ref msg, ref ret, 21);
            // After the unloss, the no-card write-off pays back the 50 deposited earlier.
            Assert.True(new BllCustWriteOff().WriteOffCustomers_NoCard("E01", DateTime.Now, c[0], 0, 0, 0, 1, 1, 21, 0, ref back, ref msg, ref ret));
            Assert.Equal(50m, back);
        }

        [Fact]
        public void FundInAndOutKeepTheBalance()
        {
            decimal[] c = db.Issue("C600", "郑七");
            BllFundInOut bll = new BllFundInOut();
            string msg = "";
            decimal ret = 0;
            Assert.True(bll.ProcChgAcc("E01", DateTime.Now, c[0], 50, 1, 0, 0, 1, 1, 21, 0, ref msg, ref ret));
            // With 50 on the account, a withdrawal of 80 fails with ret 103, while one of 30
            // succeeds.
            Assert.False(bll.ProcChgAcc("E01", DateTime.Now, c[0], 80, 2, 50, 50, 2, 1, 21, 0, ref msg, ref ret));
            Assert.Equal(103m, ret);
            Assert.True(bll.ProcChgAcc("E01", DateTime.Now, c[0], 30, 2, 50, 50, 2, 1, 21, 0, ref msg, ref ret));
            // This call fails, and ODDFARE stays at 20, which is 50 - 30.
            Assert.False(bll.ProcChgAcc("E01", DateTime.Now, c[0], 1, 3, 20, 20, 3, 1, 21, 0, ref msg, ref ret));
            Assert.Equal(20m, Convert.ToDecimal(db.Scalar("SELECT ODDFARE FROM BASE_CUSTOMERS WHERE CUSTOMERID=@p0", c[0])));
        }

        [Fact]
        public void WriteOffPaysBackAndBlocksTheCard()
        {
            decimal[] c = db.Issue("C700", "王八");
            BllCustWriteOff bll = new BllCustWriteOff();
            decimal back = 0, ret = 0;
            string msg = "";
            // Write-off with the card number one past the customer's fails with ret 103. With the
            // right card it pays back the 15 passed in and blocks the card, which then checks as
            // -1.
            Assert.False(bll.WriteOffCustomers("E01", DateTime.Now, c[0], c[1] + 1, 0, 15, 1, 1, 21, 0, ref back, ref msg, ref ret));
            Assert.Equal(103m, ret);
            Assert.True(bll.WriteOffCustomers("E01", DateTime.Now, c[0], c[1], 0, 15, 1, 1, 21, 0, ref back, ref msg, ref ret));
            Assert.Equal(15m, back);
            Assert.Equal(-1, new BllCheckCust().GetCustStatus("C700", c[1]));
            // After the write-off, the no-card write-off fails with ret 102, and no frozen amount
            // remains.
            Assert.False(bll.WriteOffCustomers_NoCard("E01", DateTime.Now, c[0], 0, 0, 0, 1, 1, 21, 0, ref back, ref msg, ref ret));
            Assert.Equal(102m, ret);
            Assert.False(new BllPutoutCard().IfHaveFreezeFare(c[0]));
        }

        [Fact]
        public void CheckCustStatusRules()
        {
            decimal[] c = db.Issue("C800", "冯九");
            BllCheckCust chk = new BllCheckCust();
            // -4 covers both an unknown outid and a card number that is not the customer's.
            Assert.Equal(-4, chk.GetCustStatus("NOBODY", c[1]));
            Assert.Equal(-4, chk.GetCustStatus("C800", c[1] + 100));
            // STATUS 3 on the customer row gives -3.
            db.Exec("UPDATE BASE_CUSTOMERS SET STATUS=3 WHERE CUSTOMERID=@p0", c[0]);
            Assert.Equal(-3, chk.GetCustStatus("C800", c[1]));
            // A REC_BLLT_BAT row for batch 3 makes a card of that batch check -2. The row is
            // deleted in finally, because every card issued in these tests is of batch 3.
            db.Exec("INSERT INTO REC_BLLT_BAT VALUES (3,@p0)", AlviRiaDb.Today);
            try
            {
                Assert.Equal(-2, chk.GetCustStatus("C800", c[1]));
            }
            finally
            {
                db.Exec("DELETE FROM REC_BLLT_BAT");
            }
        }

        [Fact]
        public void CustomerInfoFindAndUpdate()
        {
            decimal[] c = db.Issue("C900", "陈十一");
            BllCustomerInfo bll = new BllCustomerInfo();
            ArrayList al = new ArrayList();
            // Searching by part of the name finds the one customer. GetCustInfoDS returns no rows
            // for the same name part but one row for outid C900.
            bll.GetCustInfo("", "十一", "", ref al);
            Assert.Single(al);
            DataSet ds = new DataSet();
            bll.GetCustInfoDS("", "十一", false, "", ref ds);
            Assert.Empty(ds.Tables[0].Rows);
            bll.GetCustInfoDS("C900", "", false, "", ref ds);
            Assert.Single(ds.Tables[0].Rows);
            decimal card = 0, ret = 0;
            string msg = "";
            // UpdateCustomer renames the customer and gives back its existing card number.
            bll.UpdateCustomer("陈十二", "", "C900", 0, 0, "CN", "01", 1, 1, 1, "", "", "01", 0, c[0], 0, 0, 2024, ref card, ref msg, ref ret);
            Assert.Equal(c[1], card);
            // UpdateSXFFlag writes the flag into IFPUSHFARE.
            bll.UpdateSXFFlag("Y", c[0]);
            BASE_CUSTOMERSInfo info = (BASE_CUSTOMERSInfo)bll.GetCustInfoByOutID("C900")[0];
            Assert.Equal("陈十二", info.NAME);
            Assert.Equal("Y", db.Scalar("SELECT IFPUSHFARE FROM BASE_CUSTOMERS WHERE CUSTOMERID=@p0", c[0]));
            info.SEX = 1;
            // UpdatePhoto saves the changed SEX as well, so the department listing finds the
            // customer with SEX=1.
            bll.UpdatePhoto(info);
            Assert.Single(bll.GetCustInfoByCustDept("01").Tables[0].Select("OUTID='C900' AND SEX=1"));
            // Updating customer id 99999, which does not exist, gives ret 101.
            bll.UpdateCustomer("x", "", "C901", 0, 0, "", "", 1, 1, 1, "", "", "01", 0, 99999, 0, 0, 0, ref card, ref msg, ref ret);
            Assert.Equal(101m, ret);
        }
    }
}
