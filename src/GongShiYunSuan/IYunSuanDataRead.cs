using System.Collections;

namespace GongShiYunSuan
{
	/// <summary>
	/// IYunSuanDataRead 的摘要说明。
	/// </summary>
	public interface IYunSuanDataRead
	{
		/// <summary>
		/// 前台设置行的详细列表
		/// </summary>
		ArrayList RowCollection{get;set;}

		/// <summary>
		/// 指标列表，若函数参数为空则使用该表
		/// </summary>
		object[] ParamsList{get;set;}

		/// <summary>
		/// 得到正确的值
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		object GetValue(string value);
	}
}
