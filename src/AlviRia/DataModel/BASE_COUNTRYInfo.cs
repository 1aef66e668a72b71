namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_COUNTRY (countries).</summary>
	public class BASE_COUNTRYInfo
	{
		public string COUNTRY { get; set; }
		public string COUNTRYNAME { get; set; }
	}
}
