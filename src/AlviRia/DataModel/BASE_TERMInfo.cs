namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_TERM (terminals).</summary>
	public class BASE_TERMInfo
	{
		public decimal TERMID { get; set; }
		public string TERMNAME { get; set; }
	}
}
