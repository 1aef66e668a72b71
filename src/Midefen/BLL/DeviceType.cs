/*
 * Returns device lists from Midefen.DAL.DeviceType by device class, with an overload that also
 * passes district and station; each call builds its own DAL object and returns the DAL's
 * ArrayList.
 */
using System.Collections;
namespace Midefen.BLL
{
	public class DeviceType
	{
		public DeviceType()
		{			
		}
		public ArrayList GetDevices(string deviceClass)
		{
			Midefen.DAL.DeviceType devDal = new Midefen.DAL.DeviceType();
			ArrayList devList = new ArrayList();
			devList = devDal.Select(deviceClass);
			return devList;
		}
		public ArrayList GetDevices(string districtId,string stationId,string deviceClass)
		{
			Midefen.DAL.DeviceType devDal = new Midefen.DAL.DeviceType();
			ArrayList devList = new ArrayList();
			devList = devDal.Select(districtId,stationId,deviceClass);
			return devList;
		}
	}
}
