using System.Data;
using DALFactory;
using IDAL;
using Model;

namespace BLL
{
    /// <summary>
    ///　设备信息表增删改查操作业务
    /// </summary>
    public class BllDevice
    {
        /// <summary>
        /// Helper from DataAccess.createDevice, created per instance.
        /// </summary>
        private readonly IDeviceHelper dal = DataAccess.createDevice();

        /// <summary>
        /// 插入到设备信息表
        /// </summary>
        /// <param name="model">设备实体</param>
        /// <returns>1位成功其他为失败</returns>
        public string insertDevice(Device model)
        {
            return dal.insertDevice(model);
        }

        /// <summary>
        /// 更新设备信息表
        /// </summary>
        /// <param name="model">设备信息实体</param>
        /// <returns>1为成功其他为失败</returns>
        public string updateDevice(Device model)
        {
            return dal.updateDevice(model);
        }

        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="SBBS">设备编号</param>
        /// <returns>1位成功其他为失败</returns>
        public string deleteDevice(string SBBS)
        {
            // Deletion is keyed by SBBS, and the value is passed on as given.
            return dal.deleteDevice(SBBS);
        }

        /// <summary>
        /// 查询设备信息
        /// </summary>
        /// <param name="sqlWhere">查询条件</param>
        /// <returns>DataSet</returns>
        public DataSet getDevice(string sqlWhere)
        {
            // sqlWhere reaches the data layer unchanged, with nothing added here.
            return dal.getDevice(sqlWhere);
        }
    }
}
