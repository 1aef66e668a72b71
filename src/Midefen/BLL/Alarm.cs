/*
 * Forwards alarm queries to Midefen.DAL.Alarm and builds a new data-access object inside each
 * method, so no state carries over between calls and the methods can run in any order. Filters
 * such as district, station, device and object lists, alarm levels and begin and end times arrive
 * as strings and are handed on unchanged, with no parsing or checks here. Results come back either
 * as the ArrayList the DAL returns or as the DataSet the DAL assigns to the out parameter. Nothing
 * is caught, so any exception from the DAL reaches the caller.
 */
using System;
using System.Collections;
using System.Data;
namespace Midefen.BLL
{
	public class Alarm
	{
		public Alarm()
		{			
		}
		/// <summary>
		/// Hands all ten filters to the DAL Select in the same order and returns the list that call
		/// produces.
		/// </summary>
		public ArrayList GetAlarmLists(string districts,string stations,string devices,string objs,int type,
			int bHis,string alarmLevels,string alarmValue,string beginDateTime,string endDateTime )
		{
			Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
			ArrayList alarmList = new ArrayList();
			alarmList = alarmDal.Select( districts, stations, devices, objs, type,
			 bHis, alarmLevels, alarmValue, beginDateTime, endDateTime);
			return alarmList;
		}
		/// <summary>
		/// Adds bAffirm and a leading procedure-name string to the filters; the name goes to the
		/// DAL as its first argument, and the results arrive in ds.
		/// </summary>
		public void GetAlarmLists(string storeProcedName,string districts,string stations,string devices,string objs,int type,
			int bHis,int bAffirm,string alarmLevels,string alarmValue,string beginDateTime,string endDateTime,out DataSet ds )
		{
			Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
			alarmDal.Select(storeProcedName,districts, stations, devices, objs, type,
				bHis,bAffirm, alarmLevels, alarmValue, beginDateTime, endDateTime,out ds);
		}
		/// <summary>
		/// Only district, station and time bounds reach Select_power; the parameter list alone
		/// separates this method from the other GetAlarmLists overloads.
		/// </summary>
		public void GetAlarmLists(string storeProcedName,string districts,string stations,string beginDateTime,string endDateTime,out DataSet ds )
		{
			Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
			alarmDal.Select_power(storeProcedName,districts, stations,beginDateTime, endDateTime,out ds);
		}
		/// <summary>
		/// Takes the same arguments as the DataSet form of GetAlarmLists minus bHis and bAffirm, so
		/// the compiler binds a shorter DAL Select overload.
		/// </summary>
		public void GetAlarmAffirmLists(string storeProcedName,string districts,string stations,string devices,string objs,int type,
			string alarmLevels,string alarmValue,string beginDateTime,string endDateTime,out DataSet ds )
		{
			Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
			alarmDal.Select(storeProcedName,districts, stations, devices, objs, type,
				alarmLevels, alarmValue, beginDateTime, endDateTime,out ds);
		}
		/// <summary>
		/// Filters by alarm levels and a time range only; no location or device filter is passed.
		/// </summary>
		public void GetAlarmSysEvent(string alarmLevels,string beginDateTime,string endDateTime,out DataSet ds )
		{
			Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
			alarmDal.Select(alarmLevels,beginDateTime,endDateTime,out ds);
		}
		/// <summary>
		/// Takes objName alongside the object list and binds the DAL Select overload that has nine
		/// arguments plus ds.
		/// </summary>
		public void GetAlarmInterval(string districts,string stations,string devices,string objs,string objName,int type,
			string alarmLevels,string beginDateTime,string endDateTime,out DataSet ds )
		{
			Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
			alarmDal.Select(districts,stations,devices,objs,objName,type,alarmLevels,beginDateTime,endDateTime,out ds);
		}
		/// <summary>
		/// Passes a second pair of time bounds, confirmBTime and confirmETime, along with userId,
		/// after the main range, all as strings.
		/// </summary>
		public void GetAlarmAnalysis(string districts,string stations,string devices,string objs,string alarmLevels,string beginDateTime,
			string endDateTime,string userId,string confirmBTime,string confirmETime,out DataSet ds)
		{
			Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
			alarmDal.Select(districts,stations,devices,objs,alarmLevels,beginDateTime,endDateTime,userId,confirmBTime,confirmETime,out ds);
		}
        /// <summary>
        /// The proname string reaches Select_statistal as given, last before ds.
        /// </summary>
        public void GetAlarmStatistal(string districts, string stations, string devices, string alarmLevels, string beginDateTime, string endDateTime,String proname,out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select_statistal(districts, stations, devices, alarmLevels, beginDateTime, endDateTime,proname, out ds);
        }
        public void Getgenerator(string districts, string stations, string deviceclass, string beginDateTime, string endDateTime, out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select(districts, stations, deviceclass, beginDateTime, endDateTime, out ds);
        }
        /// <summary>
        /// Takes the same five strings as Getgenerator but calls Select_tag instead of a Select
        /// overload.
        /// </summary>
        public void Get_tag(string districts, string stations, string deviceclass, string beginDateTime, string endDateTime, out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select_tag(districts, stations, deviceclass, beginDateTime, endDateTime, out ds);
        }
        public void Getdynamic(string districts, string stations, string alarmLevels, string beginDateTime, string endDateTime, String proname, out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select_dynamic(districts, stations, alarmLevels, beginDateTime, endDateTime, proname, out ds);
        }
        /// <summary>
        /// Uses only district, station and time bounds, with the five-argument DAL Select overload.
        /// </summary>
        public void Getstation(string districts, string stations, string beginDateTime, string endDateTime, out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select(districts, stations, beginDateTime, endDateTime, out ds);
        }
        /// <summary>
        /// Differs from the other GetAlarmInterval only by dropping devices, objects, objName and
        /// type, which binds a different DAL Select.
        /// </summary>
        public void GetAlarmInterval(string districts, string stations, string alarmLevels,string beginDateTime, string endDateTime, out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select(districts, stations, alarmLevels, beginDateTime, endDateTime, out ds);
        }
        public void GetMonitoring(string districts, string stations, string devices, string objs, int type, string alarmLevels, string beginDateTime,
            string endDateTime, String proname, out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select_monitoring(districts, stations, devices, objs, type, alarmLevels, beginDateTime, endDateTime, proname, out ds);
        }
        public void GetPowerload(string districts, string stations, string devices, string objs,String powertype,int type ,string beginDateTime,string endDateTime, out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select_powerload(districts, stations, devices, objs,powertype ,type, beginDateTime, endDateTime, out ds);
        }
        /// <summary>
        /// The integer nLXBM comes first, so this overload is told apart from the other
        /// GetAlarmLists forms by its leading int.
        /// </summary>
        public void GetAlarmLists(int nLXBM, string districtId, string stationId, string alarmLevelId, string beginDateTime, string endDateTime, out DataSet ds)
        {
            Midefen.DAL.Alarm alarmDal = new Midefen.DAL.Alarm();
            alarmDal.Select(nLXBM,districtId, stationId, alarmLevelId, beginDateTime, endDateTime, out ds);
        }
    }
}
