/*
 * Forwards device and card-record queries to Midefen.DAL.Device, one new DAL object per call, with
 * string filters passed through unchanged. Query methods hand back the DataSet through the out
 * parameter, while CheckDeviceRecord returns the DAL's boolean directly.
 */
using System.Data;
namespace Midefen.BLL
{
	public class Device
	{
		public Device()
		{			
		}
		public void GetDevices(string districtId,string stationId ,string deviceTypeId,out DataSet ds)
		{
			Midefen.DAL.Device devDal = new Midefen.DAL.Device();
			devDal.Select(districtId,stationId,deviceTypeId,out ds);
		}
		public void GetGDCardDistrib(string districtId,string stationId ,string deviceTypeId,string cardNo,string chinessName,string WorkNo ,string Stime,string Etime,out DataSet ds)
		{
			Midefen.DAL.Device devDal = new Midefen.DAL.Device();
			devDal.Select_distribute(districtId,stationId,deviceTypeId,cardNo,chinessName,WorkNo,Stime,Etime,out ds);
		}
		/// <summary>
		/// Differs from GetGDCardRecordTag only by WorkNo, so it binds the eight-string Select
		/// overload instead of the seven-string one.
		/// </summary>
		public void GetGDCardRecord(string districtId,string stationId ,string deviceTypeId,string cardNo,string chinessName,string WorkNo,string beginTime,string endTime,out DataSet ds)
		{
			Midefen.DAL.Device devDal = new Midefen.DAL.Device();
			devDal.Select(districtId,stationId,deviceTypeId,cardNo,chinessName,WorkNo,beginTime,endTime,out ds);
		}
		public void GetGDCardRecordTag(string districtId,string stationId ,string deviceTypeId,string cardNo,string chinessName,string beginTime,string endTime,out DataSet ds)
		{
			Midefen.DAL.Device devDal = new Midefen.DAL.Device();
			devDal.Select(districtId,stationId,deviceTypeId,cardNo,chinessName,beginTime,endTime,out ds);
		}
		/// <summary>
		/// operateTime is a single string, not a begin and end pair, and goes to SelectDevice with
		/// the other filters.
		/// </summary>
		public void GetDeviceRecord(string districtId,string stationId ,string deviceId,string deviceModel,string deviceName,string operateTime,out DataSet ds)
		{
			Midefen.DAL.Device devDal = new Midefen.DAL.Device();
			devDal.SelectDevice(districtId,stationId,deviceId,deviceModel,deviceName,operateTime,out ds);
		}
		/// <summary>
		/// Returns whatever Select1 yields for the model string, without transforming it.
		/// </summary>
		public bool CheckDeviceRecord(string deviceModel)
		{
			Midefen.DAL.Device devDal = new Midefen.DAL.Device();
			return devDal.Select1(deviceModel);
		}
	}
}
