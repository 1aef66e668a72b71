/*
 * Forwards device-log queries to Midefen.DAL.DLogInfo, creates a fresh DAL object in each method
 * and returns results only through the out DataSet. Filters come in as strings, with integer
 * extras for object type, value bounds or a minute interval, and are passed on in the order
 * received. The GetDeviceTag overloads are told apart solely by their parameter lists.
 */
using System.Data;
namespace Midefen.BLL
{
	public class DLogInfo
	{
		public DLogInfo()
		{			
		}
		public void GetDevices(string districtId,string stationId ,string deviceTypeId,string qryTime,out DataSet ds)
		{
			Midefen.DAL.DLogInfo devDal = new Midefen.DAL.DLogInfo();
			devDal.Select(districtId,stationId,deviceTypeId,qryTime,out ds);
		}
		public void GetAccumulatorsTag(string districts,string stations,string deviceClass,string devices,
			string objects,int type,string beginTime,string endTime,out DataSet ds)
		{
			Midefen.DAL.DLogInfo devDal = new Midefen.DAL.DLogInfo();
			devDal.Select(districts,stations,deviceClass,devices,objects,type,beginTime,endTime,out ds);
		}
		/// <summary>
		/// minV and maxV go to the DAL as integers, unchanged, between type and the time bounds.
		/// </summary>
		public void GetAccumulatorsVTag(string districts,string stations,string deviceClass,string devices,
			string objects,int type,int minV,int maxV,string beginTime,string endTime,out DataSet ds)
		{
			Midefen.DAL.DLogInfo devDal = new Midefen.DAL.DLogInfo();
			devDal.Select(districts,stations,deviceClass,devices,objects,type,minV,maxV,beginTime,endTime,out ds);
		}
		/// <summary>
		/// The leading storeProcdName string goes to the DAL first, followed by the filters and
		/// then dateType just before the time range.
		/// </summary>
		public void GetDeviceTag(string storeProcdName,string districts,string stations,string deviceClass,
			string devices,string objects,int type,string dateType,string beginTime,string endTime,out DataSet ds)
		{
			Midefen.DAL.DLogInfo devDal = new Midefen.DAL.DLogInfo();
			devDal.Select(storeProcdName,districts,stations,deviceClass,devices,objects,type,dateType,beginTime,endTime,out ds);
		}
		public void GetDeviceTag(string storeProcdName,string districts,string stations,string deviceClass,
			int minute,string beginTime,string endTime,out DataSet ds)
		{
			Midefen.DAL.DLogInfo devDal = new Midefen.DAL.DLogInfo();
			devDal.Select(storeProcdName,districts,stations,deviceClass,minute,beginTime,endTime,out ds);
		}
		/// <summary>
		/// Takes only a time range, which binds the two-string DAL Select overload.
		/// </summary>
		public void GetDeviceTag(string beginTime,string endTime,out DataSet ds)
		{
			Midefen.DAL.DLogInfo devDal = new Midefen.DAL.DLogInfo();
			devDal.Select(beginTime,endTime,out ds);
		}
        /// <summary>
        /// Takes the same arguments as the minute-based GetDeviceTag but routes them to
        /// SelectByEnv.
        /// </summary>
        public void GetDeviceTagByEnv(string storeProcdName, string districts, string stations, string deviceClass,
            int minute, string beginTime, string endTime, out DataSet ds)
        {
            Midefen.DAL.DLogInfo devDal = new Midefen.DAL.DLogInfo();
            devDal.SelectByEnv(storeProcdName, districts, stations, deviceClass, minute, beginTime, endTime, out ds);
        }
    }
}
