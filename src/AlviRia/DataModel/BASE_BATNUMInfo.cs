namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_BATNUM (card key batches).</summary>
	public class BASE_BATNUMInfo
	{
		public decimal BATNUM { get; set; }
	}
}
