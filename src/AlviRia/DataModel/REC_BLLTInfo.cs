using System;

namespace AlviRia.DataModel
{
	/// <summary>A row of REC_BLLT (the black list of cards); LOSSDT 1900-01-01 means not lost.</summary>
	public class REC_BLLTInfo
	{
		public decimal CARDNO { get; set; }
		public DateTime LOSSDT { get; set; } = new DateTime(1900, 1, 1);
	}
}
