namespace AlviRia.DataModel
{
	/// <summary>A row of REC_CARD_MAKE (cards made for a customer).</summary>
	public class REC_CARD_MAKEInfo
	{
		public decimal CARDSN { get; set; }
	}
}
