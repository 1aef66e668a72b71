/*
 * Declares reading a region interface configuration by id and saving a list of them, which returns
 * an int.
 */
using System.Collections.Generic;
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 区域接口配置的数据访问
    /// </summary>
    public interface IRegionInterfaceConfigHelper
    {
        DataSet getRegionInterfaceConfig(string id);
        int updateRegionInterfaceConfig(List<RegionInterfaceConfig> ric, string currentUser);
    }
}
