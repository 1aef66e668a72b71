using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_CASH_ACC: the cash fees taken with an account record (REFFC = its RECFC).</summary>
	public class REC_CASH_ACC
	{
		internal static void Add(DbHelper db, decimal REFFC, string ACCCODE, decimal OPFARE, string EMPCODE, string OPDT)
		{
			if (OPFARE == 0) return;
			db.Exec("INSERT INTO REC_CASH_ACC (REFFC, ACCCODE, OPFARE, OPDT, EMPCODE) VALUES (@p0,@p1,@p2,@p3,@p4)",
				REFFC, ACCCODE, OPFARE, OPDT, EMPCODE);
		}
	}
}
