/*
 * Writes and reads DEVICE rows through DbHelper, binding each value to a positional @pN parameter
 * in argument order; none of these writes passes a user or action text to DbHelper.Change.
 */
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 设备信息 (DEVICE), keyed by 设备标识 SBBS
    /// </summary>
    public class DeviceDAL : IDeviceHelper
    {
        public string insertDevice(Device model)
        {
            return DbHelper.Change(null, null, "insert into DEVICE(SBBS,SBMC,DDID,CDID,IP) values(@p0,@p1,@p2,@p3,@p4)", model.SBBS, model.SBMC, model.DDID, model.CDID, model.IP);
        }

        public string updateDevice(Device model)
        {
            // SBBS binds @p0 and appears only in the where clause, so an update never changes a
            // device's key.
            return DbHelper.Change(null, null, "update DEVICE set SBMC=@p1,DDID=@p2,CDID=@p3,IP=@p4 where SBBS=@p0", model.SBBS, model.SBMC, model.DDID, model.CDID, model.IP);
        }

        public string deleteDevice(string SBBS)
        {
            return DbHelper.Change(null, null, "delete from DEVICE where SBBS=@p0", SBBS);
        }

        public DataSet getDevice(string sqlWhere)
        {
            return DbHelper.Query("select * from DEVICE" + DbHelper.Where(sqlWhere) + " order by SBBS");
        }
    }
}
