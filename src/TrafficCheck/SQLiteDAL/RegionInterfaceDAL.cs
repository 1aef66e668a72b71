/*
 * Lists REGIONINTERFACE rows that match the caller's condition, which passes through
 * DbHelper.Where before it is appended to the select.
 */
using System.Data;
using IDAL;

namespace SQLiteDAL
{
    /// <summary>
    /// 区域上传接口 (REGIONINTERFACE)
    /// </summary>
    public class RegionInterfaceDAL : IRegionInterfaceHelper
    {
        public DataSet getRegionInterface(string sqlWhere)
        {
            return DbHelper.Query("select * from REGIONINTERFACE" + DbHelper.Where(sqlWhere));
        }
    }
}
