/*
 * Returns the region list by passing the filter string unchanged to the IRegionInterfaceHelper
 * data helper.
 */
using System.Data;

using DALFactory;
using IDAL;
using Model;


namespace BLL
{
    /// <summary>
    /// 区域列表
    /// </summary>
    public class BllRegionInterface
    {
        private readonly IRegionInterfaceHelper dal = DataAccess.createRegionInterface();
        public DataSet getRegionInterface (string sqlWhere)
        {
            return dal.getRegionInterface(sqlWhere);
        }
    }
}
