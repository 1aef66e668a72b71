namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_CARDTYPE (card types).</summary>
	public class BASE_CARDTYPEInfo
	{
		public decimal CARDTYPE { get; set; }
		public string TYPENAME { get; set; }
	}
}
