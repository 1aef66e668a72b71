namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_AREA (service areas).</summary>
	public class BASE_AREAInfo
	{
		public decimal AREAID { get; set; }
		public string AREANAME { get; set; }
	}
}
