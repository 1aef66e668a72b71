using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_STAT_SIGN: the daily statistics mark of a date (0 none, 1 running, 2 done).</summary>
	public class BASE_STAT_SIGN
	{
		public void SIGN_GETSTAT(string STATDATE, ref decimal SIGN)
		{
			using (DbHelper db = new DbHelper())
			{
				SIGN = db.Number("SELECT SIGN FROM BASE_STAT_SIGN WHERE STATDATE=@p0", DbHelper.Day(STATDATE));
			}
		}
	}
}
