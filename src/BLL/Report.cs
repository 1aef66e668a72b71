using System;
using System.Data.OleDb;

using CommonLib;

namespace BLL
{
	/// <summary>
	/// 汇总计算和报表基类操作的Basereport 的描述。
	/// </summary>
	public interface IBaseReport
	{
		/// <summary>
		/// 删除级次数据
		/// </summary>
		/// <param name="sYear">年</param>
		/// <param name="sOID">学校号或地区代码</param>
		/// <param name="BaseType">表类型</param>
		/// <returns></returns>
		bool DeleteBaseReportData(string sYear,string sOID,BaseTabe BaseType);
		/// <summary>
		/// 删除一个地区的分析表数据记录
		/// </summary>
		/// <param name="sYear">年份</param>
		/// <param name="sDQDM">地区代码</param>
		/// <param name="sTableName">表名</param>
		/// <returns></returns>
		bool DeleteAnalyseReportData(string sYear,string sDQDM,String sTableName);
	}
	/// <summary>
	/// JFBType JBType :基表 FXBType:分析表 JFBType HZBType:汇总表
	/// General Sql TABLE :通用的看报表
	/// </summary>
	public enum JFBType
	{
		/// <summary>
		/// Stored values are fixed numbers, so reordering or renumbering members changes what
		/// persisted data means.
		/// </summary>
		fm=0,
		jb=1,
		fxb=2,
		zb=3,
		glb=4
	}

	/// <summary>
	/// 校验公式类型
	/// </summary>
	public enum JiaoYanGongShiType
	{
		/// <summary>
		/// Must is 1, not 0, so a default enum value is neither kind.
		/// </summary>
		Must=1,
		NoMust=2
	}
}
