using System.Collections;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_CARD_MAKE: every card made for a customer (CFLG 0; 1 once the customer is written off).</summary>
	public class REC_CARD_MAKE
	{
		public ArrayList GetByCustIDFlag(decimal CUSTOMERID, decimal CFLG)
		{
			return InfoMapper.ToList(typeof(REC_CARD_MAKEInfo), DbHelper.Select(
				"SELECT * FROM REC_CARD_MAKE WHERE CUSTOMERID=@p0 AND CFLG=@p1 ORDER BY CARDFC", CUSTOMERID, CFLG));
		}
	}
}
