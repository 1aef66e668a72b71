using System;
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_LOSS: reported card losses.</summary>
	public class REC_LOSS
	{
		/// <summary>
		/// Reports the card of a normal customer lost: the customer turns to status 2, the card goes
		/// on the black list when IFBLACK is not 0, and a loss and a 403 account record are written.
		/// Returns RET: 100 done, 101 no such customer, 102 already lost, 103 card not in use.
		/// </summary>
		public decimal CUST_LOSS(decimal CUSTOMERID, string IP, string EMPCODE, decimal IFBLACK, decimal IFWEB, decimal SOURCETYPE, ref string MSG, ref decimal RET)
		{
			using (DbHelper db = new DbHelper())
			{
				DataSet ds = db.Query("SELECT CARDNO, STATUS, ODDFARE FROM BASE_CUSTOMERS WHERE CUSTOMERID=@p0", CUSTOMERID);
				if (ds.Tables[0].Rows.Count == 0)
				{
					MSG = "客户不存在";
					RET = 101;
					return RET;
				}
				DataRow c = ds.Tables[0].Rows[0];
				decimal status = Convert.ToDecimal(c["STATUS"]);
				if (status != 1)
				{
					MSG = status == 2 ? "该卡已挂失" : "卡状态不正常，不能挂失";
					RET = status == 2 ? 102 : 103;
					return RET;
				}
				string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				db.Exec("UPDATE BASE_CUSTOMERS SET STATUS=2 WHERE CUSTOMERID=@p0", CUSTOMERID);
				if (IFBLACK != 0)
					db.Exec("UPDATE REC_BLLT SET LOSSDT=@p1 WHERE CARDNO=@p0", c["CARDNO"], now);
				db.Exec("INSERT INTO REC_LOSS (CUSTOMERID, CARDNO, LOSSDT, EMPCODE, IP, IFBLACK, IFWEB, SOURCETYPE) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)",
					CUSTOMERID, c["CARDNO"], now, EMPCODE, IP, IFBLACK, IFWEB, SOURCETYPE);
				REC_CUST_ACC.Write(db, CUSTOMERID, "403", 0, 0, Convert.ToDecimal(c["ODDFARE"]), 0, "挂失", 0, EMPCODE, 0, now);
				db.Commit();
				MSG = "挂失成功";
				RET = 100;
				return RET;
			}
		}

		/// <summary>The latest loss date of a customer; RET 100, or 101 when the customer never lost a card.</summary>
		public decimal GETMAXLOSSDT(decimal CUSTOMERID, ref DateTime MAXLOSSDT, ref string MSG, ref decimal RET)
		{
			using (DbHelper db = new DbHelper())
			{
				string last = db.Text("SELECT MAX(LOSSDT) FROM REC_LOSS WHERE CUSTOMERID=@p0", CUSTOMERID);
				if (last == null)
				{
					MSG = "没有挂失记录";
					RET = 101;
					return RET;
				}
				MAXLOSSDT = DateTime.Parse(last);
				MSG = "";
				RET = 100;
				return RET;
			}
		}
	}
}
