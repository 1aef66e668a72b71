/*
 * Holds one BASE_EMP operator row, which BASE_EMP.Update writes back keyed on EMPCODE.
 */
namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_EMP (operators).</summary>
	public class BASE_EMPInfo
	{
		public string EMPCODE { get; set; }
		/// <summary>
		/// When an account record is written, the department comes from this DPTCODE before the
		/// terminal's.
		/// </summary>
		public string DPTCODE { get; set; }
		public string EMPNAME { get; set; }
		public decimal EMPID { get; set; }
		public string EMPPWD { get; set; }
		public decimal EMPSTATE { get; set; }
		public decimal LOGINST { get; set; }
		public decimal EMPCARDNO { get; set; }
	}
}
