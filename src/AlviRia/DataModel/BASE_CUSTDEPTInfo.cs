/*
 * Carries one BASE_CUSTDEPT row; InfoMapper pairs its properties with columns by name, ignoring
 * case.
 */
using System;

namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_CUSTDEPT (customer departments, four levels).</summary>
	public class BASE_CUSTDEPTInfo
	{
		public string DPCODE1 { get; set; }
		public string DPCODE2 { get; set; }
		public string DPCODE3 { get; set; }
		public string DPCODE4 { get; set; }
		public string DPNAME1 { get; set; }
		public string DPNAME2 { get; set; }
		public string DPNAME3 { get; set; }
		public string DPNAME4 { get; set; }
		public decimal BATNUM { get; set; }
		public decimal SERVERID { get; set; }
		/// <summary>
		/// Starts at 1900-01-01 instead of DateTime.MinValue, so an Insert that never sets it
		/// stores that date.
		/// </summary>
		public DateTime NOUSEDATE { get; set; } = new DateTime(1900, 1, 1);
		public decimal ISUSE { get; set; }
	}
}
