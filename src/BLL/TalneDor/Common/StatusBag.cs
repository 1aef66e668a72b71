/*
 * Holds a yes/no value for every ordered pair of an enum's members, such as whether one status may
 * move to another. The constructor builds one row per pair set to false, and Set and Get find the
 * pair's row by the members' names.
 */
using System;
using System.Data;

namespace BLL.TalneDor.Common
{
	/// <summary>
	/// 装在状态之间对应关系的箱子StatusBag<TEnum>
	/// 该类是状态应用的一个通用的工作
	/// </summary>
	public class StatusBag<TEnum> where TEnum : struct
	{
		/// <summary>
		/// 状态表，合乎规范的类建议不定义字段为Public，只定义为private
		/// 合乎规范每个类的公共属性中绝对少不了属性
		/// 该类就不再定义公共属性
		/// </summary>
		private DataTable _TblStatus;

		/// <summary>
		/// 构造函数
		/// 构造默认都为false的状态表，第一列为nowStatus,第二列为tobeStatus,第三列为value;
		/// </summary>
		public StatusBag()
		{
			_TblStatus = new DataTable();
			_TblStatus.Columns.Add("NowStatus");
			_TblStatus.Columns.Add("ToBeStatus");
			// Columns added by name only are string columns, so false is stored as the text False,
			// and Get turns the text back with Convert.ToBoolean.
			_TblStatus.Columns.Add("Value");

			try
			{
				string[] names = Enum.GetNames(typeof(TEnum));
				foreach (string nowstatus in names)
				{
					// An enum with members A and B gives four rows: A-A, A-B, B-A and B-B.
					foreach (string tobestatus in Enum.GetNames(typeof(TEnum)))
					{
						DataRow dr = _TblStatus.NewRow();
						dr["NowStatus"] = nowstatus;
						dr["ToBeStatus"] = tobestatus;
						dr["Value"] = false;
						_TblStatus.Rows.Add(dr);
					}

				}
			}
			catch (ArgumentException)
			{

				// Enum.GetNames throws ArgumentException when TEnum isn't an enum. The error is
				// thrown again with the class name and TEnum as the parameter.
				string message = GetType().Namespace + "." + GetType().Name + ":The type of generic parameter must be Enum type.";
				string paramName = "TEnum";
				throw new ArgumentException(message, paramName);
			}
		}


		/// <summary>
		/// 为某种状态与某种状态确定Value值;
		/// </summary>
		/// <param name="NowStatus">当前状态</param>
		/// <param name="ToBeStatus">将要状态</param>
		/// <param name="Value">为真或者假</param>
		public void Set(TEnum NowStatus, TEnum ToBeStatus, bool Value)
		{
			_TblStatus.Select("NowStatus='" + NowStatus.ToString() + "' and ToBeStatus='" + ToBeStatus.ToString() + "'")[0]["Value"] = Value;
		}

		/// <summary>
		/// 获取某种状态与另一种状态的对应关系
		/// </summary>
		/// <param name="NowStatus">当前状态</param>
		/// <param name="ToBeStatus">将要状态</param>
		/// <returns>布尔</returns>
		public bool Get(TEnum NowStatus, TEnum ToBeStatus)
		{
			string value = _TblStatus.Select("NowStatus='" + NowStatus.ToString() + "' and ToBeStatus='" + ToBeStatus.ToString() + "'")[0]["Value"].ToString();
			return Convert.ToBoolean(value);
		}
	}
}
