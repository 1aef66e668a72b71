using System;

namespace AlviRia.DataModel
{
	/// <summary>A row of REC_BLLT_BAT (recalled card batches); OPDT 1900-01-01 means not recalled.</summary>
	public class REC_BLLT_BATInfo
	{
		public decimal BATNUM { get; set; }
		public DateTime OPDT { get; set; } = new DateTime(1900, 1, 1);
	}
}
