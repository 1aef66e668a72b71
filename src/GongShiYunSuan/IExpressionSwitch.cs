namespace GongShiYunSuan
{
	/// <summary>
	/// 用于从指标表达式中解析并返回实际数值的接口
	/// </summary>
	public interface IExpressionSwitch
	{
		/// <summary>
		/// 得到字符串，但是没有替换掉指标
		/// </summary>
		/// <param name="expression">指标表达式</param>
		/// <returns></returns>
		string GetSwitchedExpressionWithParams(string expression);

		/// <summary>
		/// 得到字符串，并且替换掉指标
		/// </summary>
		/// <param name="expression"> 指标表达式</param>
		/// <returns></returns>
		string GetSwitchedExpressionWithRealValue(string expression);

		/// <summary>
		/// 外部数据读取接口
		/// </summary>
		IYunSuanDataRead DataReader{get;set;}
	}
}
