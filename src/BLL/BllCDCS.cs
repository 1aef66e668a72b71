using System.Data;
using IDAL;
using DALFactory;
using Model;

namespace BLL
{
    /// <summary>
    /// 车道参数操作
    /// </summary>
    public class BllCDCS
    {
        /// <summary>
        /// Each instance gets its own data-access helper from DataAccess.createCDCS when it is
        /// constructed.
        /// </summary>
        private readonly ICDCSHelper dal = DataAccess.createCDCS();

        /// <summary>
        /// 插入车道参数
        /// </summary>
        /// <param name="cdcs">车道参数</param>
        /// <returns>1为成功其他失败</returns>
        public string insertCDCS(Cdcs cdcs)
        {
           return dal.insertCDCS(cdcs);
        }

        /// <summary>
        /// 更新车道参数
        /// </summary>
        /// <param name="cdcs"></param>
        /// <returns></returns>
        public string updateCDCS(Cdcs cdcs)
        {
            return dal.updateCDCS(cdcs);
        }

        /// <summary>
        /// Goes to the data layer's separate updateShortCDCS call rather than updateCDCS. Nothing
        /// is checked here.
        /// </summary>
        public string updateShortCDCS(Cdcs model)
        {
            return dal.updateShortCDCS(model);
        }

        /// <summary>
        /// 删除车道参数
        /// </summary>
        /// <param name="id"> 车道参数Id</param>
        /// <returns></returns>
        public string deleteCDCS(string id)
        {
            return dal.deleteCDCS(id);
        }

        /// <summary>
        /// 查询车道参数
        /// </summary>
        /// <param name="sqlWhere"></param>
        /// <returns></returns>
        public DataSet getCDCS(string sqlWhere)
        {

            // The condition string reaches the data layer unchanged.
            return dal.getCDCS(sqlWhere);
        }        
    }
}
