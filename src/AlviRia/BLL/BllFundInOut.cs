using System;
using System.Runtime.InteropServices;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	/// <summary>
	/// BllFundInOut 的摘要说明。
	/// </summary>

	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class BllFundInOut :收付款接口
	{
		public BllFundInOut()
		{
			
		}
		#region 收付款接口实现
		/// <summary>
		/// 客户冲正
		/// </summary>
		public bool ProcChgAcc(string EMPCODE,DateTime OPDT,decimal CUSTOMERID,decimal OPFARE,decimal DIR,decimal SUMFARE,decimal ODDFARE,decimal OPCOUNT,decimal CARDSN,decimal TERMID,decimal RESTORE,ref string MSG,ref decimal RET)
		{
			BASE_CUSTOMERS fltCustomer = new BASE_CUSTOMERS();
			try
			{
				// OPDT goes to the data layer as text from DateTime.ToString(), so its format
				// follows the current culture. Success is read from RET after the call, with 100
				// meaning true, rather than from a return value.
				fltCustomer.PROC_CHGACC(EMPCODE,OPDT.ToString(),CUSTOMERID,OPFARE,DIR,SUMFARE,ODDFARE,OPCOUNT,CARDSN,TERMID,RESTORE,ref MSG,ref RET);
				if (RET == 100)
				{
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message); 
			}
			
		}
		#endregion
	}
}
