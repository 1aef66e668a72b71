namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_CARDSF (charging modes).</summary>
	public class BASE_CARDSFInfo
	{
		public decimal CARDSF { get; set; }
		public string SFNAME { get; set; }
	}
}
