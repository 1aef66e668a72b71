using System.Data;
using DALFactory;
using IDAL;
using Model;
namespace BLL
{
    /// <summary>
    ///　系统缓存操作业务类　
    /// </summary>
    public class BllSysconfig
    {
        /// <summary>
        /// Helper from DataAccess.createSysconfig, created per instance.
        /// </summary>
        private readonly ISysconfigHelper dal = DataAccess.createSysconfig();

        /// <summary>
        /// 插入系统缓存
        /// </summary>
        /// <param name="model">系统缓存实体</param>
        /// <returns>1为成功其他为失败</returns>
        public string insertSysconfig(Sysconfig model)
        {
            // Insert, update and delete all return the data layer's string status, "1" on success
            // according to the doc comments.
            return dal.insertSysconfig(model);
        }

        /// <summary>
        /// 更新系统缓存
        /// </summary>
        /// <param name="model">系统缓存实体</param>
        /// <returns>1为成功其他为失败</returns>
        public string updateSysconfig(Sysconfig model)
        {
            return dal.updateSysconfig(model);
        }

        /// <summary>
        /// 删除系统缓存
        /// </summary>
        /// <param name="id">系统缓存id</param>
        /// <returns>1为成功其他为失败</returns>
        public string deleteSysconfig(string id)
        {
            return dal.deleteSysconfig(id);
        }

        /// <summary>
        /// 查询系统缓存
        /// </summary>
        /// <param name="sqlWhere">查询条件</param>
        /// <returns></returns>
        public DataSet getSysconfig(string sqlWhere)
        {
            // sqlWhere reaches the data layer unchanged.
            return dal.getSysconfig(sqlWhere);
        }
    }
}
