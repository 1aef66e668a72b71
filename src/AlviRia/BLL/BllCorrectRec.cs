/*
 * Fetches the detailed records for one correction serial number and employee code as a DataSet,
 * rethrowing any failure with only its message kept.
 */
using System;
using System.Data;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
	public class BllCorrectRec
	{
		public BllCorrectRec()
		{}

		/// <summary>
		/// 按指定的冲正流水号查询详细冲正记录信息
		/// </summary>
		public DataSet GetCorrectRec(decimal CORRECTFC,string EMPCODE)
		{
			REC_CORRECT RC = new REC_CORRECT();
			DataSet CORRECTDS = new DataSet();
			try
			{
				RC.RPT_GETCORRECTBYFCDS(CORRECTFC,EMPCODE,ref CORRECTDS);
				return CORRECTDS;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
	}
}
