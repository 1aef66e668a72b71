/*
 * Reads and saves region interface configuration through the IRegionInterfaceConfigHelper data
 * helper. getRegionInterfaceConfig passes an id through, and updateRegionInterfaceConfig passes
 * the whole list with the acting user and returns the helper's integer result unchanged.
 */
using System.Collections.Generic;

using System.Data;
using DALFactory;
using IDAL;
using Model;

namespace BLL
{
    public class BllRegionInterfaceConfig
    {
        private readonly IRegionInterfaceConfigHelper dal = DataAccess.createRegionInterfaceConfig();
        /// <summary>
        /// 获取所有区域
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataSet getRegionInterfaceConfig(string id)
        {
            return dal.getRegionInterfaceConfig(id);
        }

        /// <summary>
        /// 更新配置
        /// </summary>
        /// <param name="ric">区域集合</param>
        /// <returns></returns>
        public int updateRegionInterfaceConfig(List<RegionInterfaceConfig> ric,string currentUser)
        {
            return dal.updateRegionInterfaceConfig(ric,currentUser);
        }
    }
}
