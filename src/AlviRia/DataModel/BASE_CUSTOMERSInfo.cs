/*
 * Holds one BASE_CUSTOMERS row as settable properties, with numeric columns as decimal and text
 * columns as string.
 */
namespace AlviRia.DataModel
{
	/// <summary>A row of BASE_CUSTOMERS (card holders).</summary>
	public class BASE_CUSTOMERSInfo
	{
		/// <summary>
		/// CUSTOMERID is the key that card-making rows and terminal events join on.
		/// </summary>
		public decimal CUSTOMERID { get; set; }
		public string OUTID { get; set; }
		public string NAME { get; set; }
		public decimal SEX { get; set; }
		public string CUSTDEPT { get; set; }
		public decimal CARDNO { get; set; }
		public decimal CARDSN { get; set; }
		public decimal STATUS { get; set; }
	}
}
