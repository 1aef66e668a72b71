/*
 * Supplies lookup lists of districts, stations, station types and signals, devices, objects and
 * object types from Midefen.DAL.Object, returning the ArrayList each DAL call produces. Every
 * method builds its own DAL object, so calls share nothing and need no order. Narrower lookups
 * such as GetStations, GetDevices and GetObject take the ids of the enclosing district, station or
 * device as strings, and an optional int type selects a different DAL overload.
 */
using System;
using System.Collections;
namespace Midefen.BLL
{
	/// <summary>
	/// Inside namespace Midefen.BLL the simple name Object refers to this class, not System.Object,
	/// because types in the enclosing namespace take precedence over those imported by using
	/// directives; the keyword object is unaffected.
	/// </summary>
	public class Object
	{
		public Object()
		{			
		}
        /// <summary>
        /// Passes stime, etime and type to Selectstr and returns its list as is.
        /// </summary>
        public ArrayList Getstr(string stime, string etime, string type)
        {
            Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
            ArrayList districtsList = new ArrayList();
            districtsList = objectDal.Selectstr(stime, etime, type);
            return districtsList;
        }
		public ArrayList GetDistricts()
        {
            Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
            ArrayList districtsList = new ArrayList();
            districtsList = objectDal.Select();
            return districtsList;
        }
        /// <summary>
        /// GetStation takes no district, unlike GetStations, and calls select_station.
        /// </summary>
        public ArrayList GetStation()
        {
            Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
            ArrayList districtsList = new ArrayList();
            districtsList = objectDal.select_station();
            return districtsList;
        }
         public ArrayList Getstationtype()
        {
            Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
            ArrayList districtsList = new ArrayList();
            districtsList = objectDal.selecttype();
            return districtsList;
        }
         public ArrayList Getstationsingal()
         {
             Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
             ArrayList districtsList = new ArrayList();
             districtsList = objectDal.selectSignal();
             return districtsList;
         }
		public ArrayList GetStations(string districtId)
		{
			Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
			ArrayList stationsList = new ArrayList();
			stationsList = objectDal.Select(districtId);
			return stationsList;
		}
		public ArrayList GetDevices(string districtId,string stationId,string deviceClass)
		{
			Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
			ArrayList devicesList = new ArrayList();
			devicesList = objectDal.SelectDevice(districtId,stationId,deviceClass);
			return devicesList;
		}
        /// <summary>
        /// GetDevices1 takes the same arguments as GetDevices but calls SelectDevice1.
        /// </summary>
        public ArrayList GetDevices1(string districtId, string stationId, string deviceClass)
        {
            Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
            ArrayList devicesList = new ArrayList();
            devicesList = objectDal.SelectDevice1(districtId, stationId, deviceClass);
            return devicesList;
        }
		public ArrayList GetObject(string districtId,string stationId,string deviceId)
		{
			Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
			ArrayList objectList = new ArrayList();
			objectList = objectDal.Select(districtId,stationId,deviceId);
			return objectList;
		}
		/// <summary>
		/// The extra int type binds the four-argument Select overload instead of the three-string
		/// one.
		/// </summary>
		public ArrayList GetObject(string districtId,string stationId,string deviceId,int type)
		{
			Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
			ArrayList objectList = new ArrayList();
			objectList = objectDal.Select(districtId,stationId,deviceId,type);
			return objectList;
		}
		public ArrayList GetObjectType(string deviceTypeId)
		{
			Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
			ArrayList objectList = new ArrayList();
			objectList = objectDal.SelectObjectType(deviceTypeId);
			return objectList;
		}
		/// <summary>
		/// As with GetObject, adding type switches to the two-argument SelectObjectType overload.
		/// </summary>
		public ArrayList GetObjectType(string deviceTypeId,int type)
		{
			Midefen.DAL.Object objectDal = new Midefen.DAL.Object();
			ArrayList objectList = new ArrayList();
			objectList = objectDal.SelectObjectType(deviceTypeId,type);
			return objectList;
		}
	}
}
