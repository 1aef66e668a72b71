using BLL.RangeCalc.Explain;
namespace BLL.RangeCalc
{
	/// <summary>
	/// 超级清册计算实现接口
	/// </summary>
	public interface ISuperRangeCalc
	{
		/// <summary>
		/// 计算
		/// </summary>
		/// <returns></returns>
		clsReportData Calc();
		/// <summary>
		/// 计算
		/// </summary>
		/// <param name="rds"></param>
		/// <returns></returns>
		clsReportData Calc(clsReportData[] rds);
		/// <summary>
		/// 设置报表头及快速计算数据
		/// </summary>
		/// <param name="rd"></param>
		void SetupRD(clsReportData rd);
		/// <summary>
		/// 是否需要计算
		/// </summary>
		/// <returns></returns>
		bool IsYunSuan();
		/// <summary>
		/// 取报表头项
		/// </summary>
		/// <returns></returns>
		string[] GetRepNames();
	}
}
