using System;

namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_SYSPARA (card host registration and system parameters).</summary>
	public class BASE_SYSPARAInfo
	{
		public decimal DPID { get; set; }
		public string DPNAME { get; set; }
		public string DPPWD { get; set; }
		public decimal UNITBAT { get; set; }
		public DateTime SYSSTARTDT { get; set; } = new DateTime(1900, 1, 1);
	}
}
