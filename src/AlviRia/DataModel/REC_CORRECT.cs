/*
 * Reads back one correction run's rows for one operator, with each customer's name and external
 * id.
 */
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_CORRECT: corrections of consumption records (written by BASE_CUSTOMERS.PROC_CORRECT).</summary>
	public class REC_CORRECT
	{
		public void RPT_GETCORRECTBYFCDS(decimal CORRECTFC, string EMPCODE, ref DataSet ds)
		{
			// CORRECTFARE is the old fare minus the new one, so a fare corrected from 5.00 to 3.50
			// gives 1.50.
			ds = DbHelper.Select("SELECT r.*, c.NAME, c.OUTID, r.OLDOPFARE - r.NEWOPFARE AS CORRECTFARE FROM REC_CORRECT r"
				+ " JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=r.CUSTOMERID WHERE r.CORRECTFC=@p0 AND r.EMPCODE=@p1", CORRECTFC, EMPCODE);
		}
	}
}
