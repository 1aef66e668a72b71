/*
 * Holds the settings of one formula item: field, year, region, list type, QSLX and two code
 * conditions. It can copy itself and render those settings as a multi-line explanation text.
 */
using System;
using System.Text;

namespace BLL.RangeCalc.Explain
{
	public struct clsFormulaExplain
	{
		public string Field;
		public string FieldName;
		public enumListType ListType;
		public string Year;
		public string DQDM;
		public string DQMC;
		public enumQSLX QSLX;
		public string LSGXDM;
		public string XXLBDM;


		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns></returns>
		public clsFormulaExplain Clone()
		{
			// Copies all nine fields one by one into a new value.
			clsFormulaExplain zc = new clsFormulaExplain();
			zc.Field=Field;
			zc.DQDM=DQDM;
			zc.DQMC=DQMC;
			zc.FieldName = FieldName;
			zc.ListType=ListType;
			zc.QSLX=QSLX;
			zc.LSGXDM=LSGXDM;
			zc.XXLBDM=XXLBDM;
			zc.Year=Year;
			return zc; 
		}


		/// <summary>
		/// Declared without override, so this hides object.ToString and is used only through a
		/// clsFormulaExplain-typed reference. The list-type line keeps a literal {0} placeholder in
		/// the text it returns.
		/// </summary>
		public string ToString()
		{
			
			StringBuilder ds = new  StringBuilder();
			ds.Append(this.FieldName);
			ds.Append("\n");
			ds.Append("年：");
			ds.Append(this.Year);
			ds.Append("\n");
			ds.Append("地区范围：");

			ds.Append(this.DQMC);
			ds.Append("(");
			ds.Append(this.DQDM);
			ds.Append(")\n");

			switch (this.ListType)
			{
				case enumListType.XueXiao_ZhongYang:
				case enumListType.XueXiao_DiFang:
				case enumListType.XueXiao_QiYe:
				case enumListType.XueXiao_SheHui:
					ds.Append("学校名称：{0}\n");
					break;
				case enumListType.Sheng:
				case enumListType.DiXian:
					ds.Append("行政区划名称：{0}\n");
					break;
				case enumListType.XueXiaoLeiXing_Main:
				case enumListType.XueXiaoLeiXing_Attach:
					ds.Append("学校类型：{0}\n");
					break;
				default:
					ds.Append("{0}\n");
					break;
			}

			switch (this.QSLX)
			{
				case enumQSLX.HeJi:
					ds.Append("取数类型：合计\n");
					break;
				case enumQSLX.DiFang:
					ds.Append("取数类型：地方\n");
					break;
				case enumQSLX.ZhongYang:
					ds.Append("取数类型：中央\n");
					break;
				default:
					ds.Append("取数类型：无\n");
					break;
			}

			// Turns the SQL condition into display form: $ becomes a field label, like becomes =,
			// % becomes * and _ becomes ?, matching the closing note about wildcards. LSGXDM and
			// XXLBDM must be non-null here.
			ds.Append(this.LSGXDM.Replace("$","隶属关系代码").Replace("like","=").Replace("%","*").Replace("_","?"));
			ds.Append("\n");

			ds.Append(this.XXLBDM.Replace("$","学校类别代码").Replace("like","=").Replace("%","*").Replace("_","?"));
			ds.Append("\n");
			ds.Append("注：“*”是通配符，代表多个任意字符。“?”是通配符，代表任意一个字符。");

			return ds.ToString();

		}

	}
}
