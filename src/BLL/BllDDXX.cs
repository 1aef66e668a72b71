using System.Data;
using IDAL;
using DALFactory;
using Model;

namespace BLL
{
    /// <summary>
    ///　地点信息表增删改查操作业务
    /// </summary>
    public class BllDDXX
    {
        /// <summary>
        /// Helper from DataAccess.createDDXX, created per instance.
        /// </summary>
        private readonly IDDXXHelper dal = DataAccess.createDDXX();

        /// <summary>
        /// 插入地点信息
        /// </summary>
        /// <param name="model">地点实体</param>
        /// <returns>1为成功其他为失败</returns>
        public string insertDDXX(Ddxx model)
        {
            // The string status comes straight from the data layer. Per the doc comments, "1"
            // means success.
            return dal.insertDDXX(model);
        }

        /// <summary>
        /// 更新地点信息
        /// </summary>
        /// <param name="model">地点实体</param>
        /// <returns>1为成功其他为失败</returns>
        public string updateDDXX(Ddxx model)
        {
            return dal.updateDDXX(model);
        }

        /// <summary>
        /// 删除地点信息
        /// </summary>
        /// <param name="ID">地点ID</param>
        /// <returns>1,成功，其他为失败</returns>
        public string deleteDDXX(string ID)
        {
            return dal.deleteDDXX(ID);
        }

        /// <summary>
        /// 查询地点信息
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>DataSet</returns>
        public DataSet getDDXX(string strWhere)
        {
          // strWhere reaches the data layer unchanged.
          return  dal.getDDXX(strWhere);
        }

    }
}
