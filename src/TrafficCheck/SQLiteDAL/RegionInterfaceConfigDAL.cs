using System.Collections.Generic;
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 区域接口配置 (REGIONINTERFACECONFIG): which sites' records go to a region's interface
    /// </summary>
    public class RegionInterfaceConfigDAL : IRegionInterfaceConfigHelper
    {
        /// <summary>
        /// 区域接口 id 的各地点配置
        /// </summary>
        public DataSet getRegionInterfaceConfig(string id)
        {
            return DbHelper.Query("select c.*,d.DDMC from REGIONINTERFACECONFIG c left join DDXX d on d.ID=c.DDID where c.QYID=@p0 order by c.ID", id);
        }

        /// <summary>
        /// 更新各配置是否上传; returns the configs updated
        /// </summary>
        public int updateRegionInterfaceConfig(List<RegionInterfaceConfig> ric, string currentUser)
        {
            int n = 0;
            foreach (RegionInterfaceConfig c in ric)
                if (DbHelper.Change(currentUser, "更新区域接口配置", "update REGIONINTERFACECONFIG set SFSC=@p1 where ID=@p0", c.ID, c.SFSC) == "1")
                    n++;
            return n;
        }
    }
}
