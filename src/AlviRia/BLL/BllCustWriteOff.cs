/*
 * Wraps two write-off procedures on BASE_CUSTOMERS, one with a card and one without, turning the
 * procedure's return code into a bool while handing the refund amount, message and code back
 * through ref parameters.
 */
using System;

namespace AlviRia.BLL
{
	public class BllCustWriteOff
	{
		public BllCustWriteOff()
		{}
		
		public bool WriteOffCustomers(string EMPCODE,DateTime OPDT,decimal CUSTOMERID,decimal CARDNO,decimal SUMFARE,decimal ODDFARE,decimal OPCOUNT,decimal CARDSN,decimal TERMID,decimal RESTORE,ref decimal BACKFARE,ref string MSG,ref decimal RET)
		{
			AlviRia.DataModel.BASE_CUSTOMERS BCUSTOMERS = new AlviRia.DataModel.BASE_CUSTOMERS();
			try
			{
				// OPDT is passed as text in the current culture's date format; a RET of 100 is the
				// only success, and any other code falls through to false.
				BCUSTOMERS.PROC_WRITEOFFCUSTOMERS(EMPCODE,OPDT.ToString(),CUSTOMERID,CARDNO,SUMFARE,ODDFARE,OPCOUNT,CARDSN,TERMID,RESTORE,ref BACKFARE,ref MSG,ref RET);
				if (RET == 100)
				{
					return true;
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return false;
		}

		public bool WriteOffCustomers_NoCard(string EMPCODE,DateTime OPDT,decimal CUSTOMERID,decimal CARDNO,decimal SUMFARE,decimal ODDFARE,decimal OPCOUNT,decimal CARDSN,decimal TERMID,decimal RESTORE,ref decimal BACKFARE,ref string MSG,ref decimal RET)
		{
			AlviRia.DataModel.BASE_CUSTOMERS BCUSTOMERS = new AlviRia.DataModel.BASE_CUSTOMERS();
			try
			{
				BCUSTOMERS.PROC_WRITEOFFCUSTOMERS_NOCARD(EMPCODE,OPDT.ToString(),CUSTOMERID,CARDNO,SUMFARE,ODDFARE,OPCOUNT,CARDSN,TERMID,RESTORE,ref BACKFARE,ref MSG,ref RET);
				if (RET == 100)
				{
					return true;
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return false;
		}

	}
}
