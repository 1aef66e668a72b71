/*
 * Passes two name strings and a start and end time to Midefen.DAL.SwitchAlarm.Select and returns
 * the filled DataSet.
 */
using System;
using System.Data;
namespace Midefen.BLL
{
	public class SwitchAlarm
	{
		public SwitchAlarm()
		{			
		}
		public void GetSwitch( String outChinessName, String inChinessName,String starttime,String endtime,out DataSet ds)
		{
			Midefen.DAL.SwitchAlarm switchDal = new Midefen.DAL.SwitchAlarm();			
			switchDal.Select(outChinessName,inChinessName,starttime,endtime,out ds);
		}
	}
}
