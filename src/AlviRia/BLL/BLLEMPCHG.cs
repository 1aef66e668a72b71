/*
 * Loads the employee's department, takes the highest STATSN recorded for that employee and date
 * plus one, and runs the payment procedure under it; GetEmpStInfo reads one employee's payment
 * report into a DataSet.
 */
using System;
using System.Data;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	/// <summary>
	/// 挂床升级后，把员工信息修改为同一个人，薪资重新核算
	/// </summary>
	public class BllEmpChg
	{
		public BllEmpChg()
		{

		}

		public void EmpChgProc(String OPDT, String EMPCODE, ref Decimal STATSN, ref String MSG, ref Decimal RET)
		{
			ST_EMPPAYMENT obj=new ST_EMPPAYMENT();
			BASE_EMP objBeEmp=new BASE_EMP();
			BASE_EMPInfo objBeEmpInfo=new BASE_EMPInfo();
            ST_DEPT_LOG objLog=new ST_DEPT_LOG();
			try
			{
				objBeEmpInfo.EMPCODE=EMPCODE;
				objBeEmp.Load(objBeEmpInfo);
				//计算班次
                objLog.GetMaxStatSN(EMPCODE, OPDT, 2, ref STATSN);
				STATSN=STATSN+1;
				// Only 1 to 8 pass. A recorded maximum of 8 gives 9, which sets MSG and returns
				// without setting RET.
				if(STATSN<=0 || STATSN>=9)
				{
					MSG="已到最大班号！";
					return;
				}
				obj.SP_ST_EMPPAYMENT(OPDT,objBeEmpInfo.DPTCODE,EMPCODE,EMPCODE,
					STATSN,2,ref MSG,ref RET);
			}
			catch(Exception err)
			{
				// Keeps only the message, so the original exception type and stack trace are lost.
				throw new Exception(err.Message);
			}
		}

		public DataSet GetEmpStInfo(String EMPCODE,Decimal STATSN,String OPDT)
		{
			ST_EMPPAYMENT obj=new ST_EMPPAYMENT();
			DataSet ds=new DataSet();
			try
			{
				obj.RPT_EMPPAYMENTBYEMPBANDS(EMPCODE,OPDT,STATSN,ref ds);
				return ds;
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
		}
	}
}
