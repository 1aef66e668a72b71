namespace AlviRia.DataModel
{
	/// <summary>A row of the view V_DEPT (customer departments with joined codes and names).</summary>
	public class V_DEPTInfo
	{
		public string DPCODE { get; set; }
		public decimal SERVERID { get; set; }
	}
}
