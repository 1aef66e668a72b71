namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_NATION (nations).</summary>
	public class BASE_NATIONInfo
	{
		public string NATION { get; set; }
		public string NATIONNAME { get; set; }
	}
}
