/*
 * Passes card-loss requests to REC_LOSS and turns its integer return code into a boolean: 100
 * gives true, and any other value gives false. Other results, such as the message, the out value
 * and the last loss date, come back through the ref parameters in both cases. Exceptions are
 * rethrown as a plain Exception carrying only the original message.
 */
using System;
using AlviRia.DataModel;


namespace AlviRia.BLL
{
	/// <summary>
	/// BllCustLoss 的摘要说明。
	/// </summary>
	public class BllCustLoss
	{
		public BllCustLoss()
		{
		
		}
		public bool CustLoss(decimal fltCUSTOMERID,string ip1,string prmEMPCODE,decimal prmIFBLACK,decimal prmIFWEB,decimal prmSOURCETYPE,ref string prmMESSAGE,ref decimal OutValue)
		{
			REC_LOSS fltLoss = new REC_LOSS();
			try
			{
				if (fltLoss.CUST_LOSS(fltCUSTOMERID,ip1,prmEMPCODE,prmIFBLACK,prmIFWEB,prmSOURCETYPE,ref prmMESSAGE,ref OutValue) == 100)
				{
					return true;
				}
					
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message); 
			}
			return false;
		}

		#region "取卡损录入的上次补偿日期"
		public bool GetMaxLossDT(decimal PRMCUSTOMERID,ref DateTime PRMMAXLOSSDT,ref string PRMMSG,ref decimal PRMRET)
		{
			REC_LOSS fltLoss = new REC_LOSS();
			try
			{
				if (fltLoss.GETMAXLOSSDT(PRMCUSTOMERID,ref PRMMAXLOSSDT,ref PRMMSG,ref PRMRET) == 100)
				{
					return true;
				}
					
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message); 
			}
			return false;
		}

		#endregion
	}
}
