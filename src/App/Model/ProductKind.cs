using System;

namespace EVLALIO.Model
{
	/// <summary>
	/// 产品种类, in a category (row of ProductKind)
	/// </summary>
	[Serializable]
	public class ProductKind
	{
		public int id { get; set; }
		public int categoryId { get; set; }
		public string name { get; set; }
	}
}
