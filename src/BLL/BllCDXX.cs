/*
 * Business-layer access to the lane information table: each method passes its arguments unchanged
 * to one ICDXXHelper from DataAccess.createCDXX and returns that helper's result as is, so
 * filtering, SQL and result codes are all decided in the data layer.
 */
using System.Data;
using IDAL;
using DALFactory;
using Model;

namespace BLL
{
    /// <summary>
    /// 车道信息表增删改查操作业务
    /// </summary>
    public class BllCDXX
    {
        /// <summary>
        /// Created once per instance at construction and shared by every method below.
        /// </summary>
        private readonly ICDXXHelper dal = DataAccess.createCDXX();

        public string insertCDXX(Model.Cdxx cdxx)
        {
            return dal.insertCDXX(cdxx);
        }

        public string updateCDXX(Cdxx cdxx)
        {
            return dal.updateCDXX(cdxx);
        }

        public string deleteCDXX(string id)
        {
            return dal.deleteCDXX(id);
        }

        public DataSet getCDXX(string sqlWhere)
        {

            return dal.getCDXX(sqlWhere);
        }
        /// <summary>
        /// 后台使用
        /// </summary>
        /// <param name="sqlWhere"></param>
        /// <returns></returns>
        public DataSet getName(string sqlWhere)
        {

            return dal.getName(sqlWhere);
        }

        /// <summary>
        /// 获取车道行驶方向
        /// </summary>
        /// <param name="sqlWhere">查询条件</param>
        /// <returns></returns>
        public DataSet getXSFX(string sqlWhere)
        {
            return dal.getXSFX(sqlWhere);
        }
    }
}
