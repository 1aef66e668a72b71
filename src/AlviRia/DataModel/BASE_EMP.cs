using System.Collections;
using System.Data;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_EMP: the operators (cashiers, card issuers) and their departments.</summary>
	public class BASE_EMP
	{
		public void Load(BASE_EMPInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM BASE_EMP WHERE EMPCODE=@p0", info.EMPCODE));
		}

		public void Update(BASE_EMPInfo info)
		{
			using (DbHelper db = new DbHelper())
			{
				InfoMapper.Update(db, "BASE_EMP", info, "EMPCODE");
				db.Commit();
			}
		}

		public DataSet EMP_GetAllDS()
		{
			return DbHelper.Select("SELECT * FROM BASE_EMP ORDER BY EMPCODE");
		}

		public ArrayList EMP_GetAll()
		{
			return InfoMapper.ToList(typeof(BASE_EMPInfo), EMP_GetAllDS());
		}

		public DataSet GetByDPTDS(string DPTCODE)
		{
			return DbHelper.Select("SELECT * FROM BASE_EMP WHERE DPTCODE=@p0 ORDER BY EMPCODE", DPTCODE);
		}

		/// <summary>The cash fees of one account code taken with an account record, and their total.</summary>
		public void PROC_GETOPFAREDS(decimal REFFC, string ACCCODE, ref decimal TOTAL, ref DataSet ds)
		{
			using (DbHelper db = new DbHelper())
			{
				ds = db.Query("SELECT OPFARE, OPDT, EMPCODE FROM REC_CASH_ACC WHERE REFFC=@p0 AND ACCCODE=@p1 ORDER BY CASHFC", REFFC, ACCCODE);
				TOTAL = db.Number("SELECT ROUND(SUM(OPFARE),2) FROM REC_CASH_ACC WHERE REFFC=@p0 AND ACCCODE=@p1", REFFC, ACCCODE);
			}
		}

		/// <summary>One operator's business of a query type (see BASE_CUSTOMERS.QueryOps) in a date range.</summary>
		public void PROC_QUERYBYEMPDS(string EMPCODE, string SDATE, string EDATE, int TYPE, ref string MSG, ref decimal RECCOUNT, ref DataSet ds)
		{
			ds = BASE_CUSTOMERS.QueryOps(TYPE, EMPCODE, null, SDATE, EDATE);
			RECCOUNT = ds.Tables[0].Rows.Count;
			MSG = RECCOUNT == 0 ? "没有记录" : "";
		}

		/// <summary>All operators' business of a query type in a date range.</summary>
		public void PROC_QUERYALLDS(string SDATE, string EDATE, int TYPE, ref string MSG, ref decimal RECCOUNT, ref DataSet ds)
		{
			ds = BASE_CUSTOMERS.QueryOps(TYPE, null, null, SDATE, EDATE);
			RECCOUNT = ds.Tables[0].Rows.Count;
			MSG = RECCOUNT == 0 ? "没有记录" : "";
		}
	}
}
