/*
 * Forwards operation-log and login-log searches to Midefen.DAL.Operate, returning the DAL's
 * DataSet through the out parameter.
 */
using System.Data;
namespace Midefen.BLL
{
	public class Operate
	{
		public Operate()
		{			
		}
		public void GetOperates(string districts,string stations,string deviceTypes,string chinessName,string operateContent,string operateTime,string beginDateTime,string endDateTime,out DataSet ds)
		{
			Midefen.DAL.Operate optDal = new Midefen.DAL.Operate();
			optDal.Select(districts,stations,deviceTypes,chinessName,operateContent,operateTime,beginDateTime,endDateTime,out ds);
		}
		/// <summary>
		/// Reaches a different DAL Select overload than GetOperates only because it passes seven
		/// strings instead of eight, so changing the count or types of the arguments could bind the
		/// other overload.
		/// </summary>
		public void GetUserLoginLog(string districts,string stations,string workNo,string chinessName,string operateTime,string beginDateTime,string endDateTime,out DataSet ds)
		{
			Midefen.DAL.Operate optDal = new Midefen.DAL.Operate();
			optDal.Select(districts,stations,workNo,chinessName,operateTime,beginDateTime,endDateTime,out ds);
		}
	}
}
