namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_CARDFUNC (card functions).</summary>
	public class BASE_CARDFUNCInfo
	{
		public decimal CARDFUNC { get; set; }
		public string FUNCNAME { get; set; }
	}
}
