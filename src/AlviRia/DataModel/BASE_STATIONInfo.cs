namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_STATION (stations).</summary>
	public class BASE_STATIONInfo
	{
		public decimal STATIONID { get; set; }
	}
}
