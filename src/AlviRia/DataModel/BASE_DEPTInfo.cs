namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_DEPT (operator and merchant departments).</summary>
	public class BASE_DEPTInfo
	{
		public string DPTCODE { get; set; }
		public string DPTNAME { get; set; }
		public string DPTCODE_P { get; set; }
		public decimal SERVERID { get; set; }
	}
}
