using System;

namespace EVLALIO.Model
{
	/// <summary>
	/// 仪器, of a kind (row of ProductInstrument): 名称, 型号, 生产厂家
	/// </summary>
	[Serializable]
	public class ProductInstrument
	{
		public int id { get; set; }
		public int kindId { get; set; }
		public string name { get; set; }
		public string model { get; set; }
		public string maker { get; set; }
	}
}
