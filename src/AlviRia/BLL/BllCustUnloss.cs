using System;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	/// <summary>
	/// CustUnLoss 的摘要说明。
	/// </summary>
	public class BllCustUnloss
	{
		public BllCustUnloss()
		{
		}
		/// <summary>
		/// 挂失卡客户的解挂失，客户信息更新，发业务记录
		/// </summary>
		/// <param name="OUTID">证件号</param>
		/// <param name="EMPCODE">操作员工代码</param>
		/// <param name="OPDT">操作时间</param>
		/// <param name="CUSTOMERID">客户号</param>
		/// <param name="OLDCARDNO">原卡编号</param>
		/// <param name="ODDFARE">多出资金</param>
		/// <param name="CARDSN">卡账号</param>
		/// <param name="ifPushFare">业务标志</param>
		/// <param name="opcount">业务记录次数</param>
		/// <param name="RESTORE">补助金额</param>
		/// <param name="SYSTEMID">系统标志</param>
		/// <param name="CARDNO">新卡编号</param>
		/// <param name="MSG">返回信息</param>
		/// <param name="RET">返回代码</param>
		/// <param name="termid">操作机器</param>
		public bool CustUnLoss(string OUTID,string EMPCODE,DateTime OPDT,decimal CUSTOMERID,decimal OLDCARDNO,decimal ODDFARE,decimal CARDSN,ref string ifPushFare,decimal suboddfare,int opcount,decimal RESTORE,decimal SYSTEMID,ref decimal CARDNO,ref string MSG,ref decimal RET,int termid)
		{
			// The operation time is passed as text in the current culture's DateTime format.
			BASE_CUSTOMERS obj = new BASE_CUSTOMERS();

			try
			{
				// ifPushFare is passed by reference, so the procedure may change the flag the
				// caller sees.
				obj.PROC_UNLOSS(OUTID,EMPCODE,OPDT.ToString(),CUSTOMERID,OLDCARDNO,ODDFARE,
					CARDSN,ref ifPushFare,suboddfare,opcount,RESTORE,SYSTEMID,out CARDNO,out MSG,out RET,termid);
			 
				// Only return code 100 is treated as success. Other codes return false, and the
				// reason is left in MSG.
				if(RET==100)
				{
					return true;
				}
			}
			catch (Exception e)
			{				
				throw new Exception (e.Message); 
			}
			return false;
		}
	}
}
