/*
 * Declares the enumerations that parameterize range report calculation: enumListType picks the
 * list layout, enumQSLX the fetch mode and enumReportUnit the money unit.
 */
using CommonLib;
using DataAcc;
using BLL.RangeCalc.Explain;
namespace BLL.RangeCalc {
	/// <summary>
	/// 报表计算类型
	/// </summary>
	public enum enumListType
	{
		/// <summary>
		/// clsSuperRangeCalc_Z6 tests only for ShouRuLeiBie_Main and handles every other value,
		/// None included, as the attached layout.
		/// </summary>
		None                  =    0,
		XueXiao_ZhongYang     =       1,
		XueXiao_DiFang        =       2,
		XueXiao_QiYe          =       3,
		XueXiao_SheHui        =       4,
		Sheng                 =       5,
		ShengBenJi            =       6,
		DiXian                =       7,
		XueXiaoLeiXing_Main   =       8,
		XueXiaoLeiXing_Attach =       9,
		ShouRuLeiBie_Main     =       10,
		ShouRuLeiBie_Attach   =       11,
		DiQu_GuoLu            =       12
	}

	/// <summary>
	/// 取数类型
	/// </summary>
	public enum enumQSLX
	{
		NoCare                =       0,
		HeJi                  =       1,
		ZhongYang             =       2,
		DiFang                =       3
	}

	/// <summary>
	/// 报表金额单位
	/// </summary>
	public enum enumReportUnit
	{
		Yuan                  =       0,
		QianYuan              =       1,
		WanYuan               =       2
	}
}
