/*
 * Returns system version data by calling the ISysverHelper data helper with no filter.
 */
using System.Data;

using DALFactory;
using IDAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 系统版本
    /// </summary>
    public class BllSysver
    {
        private readonly ISysverHelper dal = DataAccess.createSysver();

        public DataSet getSysver()
        {
            return dal.getSysver();
        }
    }
}
