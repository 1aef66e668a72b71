using System;

namespace EVLALIO.Model
{
	/// <summary>
	/// 产品大类 (row of ProductCategory)
	/// </summary>
	[Serializable]
	public class ProductCategory
	{
		public int id { get; set; }
		public string name { get; set; }
		public string remark { get; set; }
	}
}
