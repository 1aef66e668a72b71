/*
 * Passes QJSZ model inserts and updates, deletes by id and queries by sqlWhere straight to the
 * data-access object that DataAccess creates, returning its string or DataSet results unchanged.
 */
using System.Data;
using DALFactory;
using IDAL;
using Model;
namespace BLL
{
    /// <summary>
    /// QJSZ 的类
    /// </summary>
    public class BllQJSZ
    {
        private readonly IQJSZHelper dal=DataAccess.createQJSZ();
        /// <summary>
        /// 新增数据
        /// </summary>
        public string insertQJSZ(QJSZ model)
        {
            return dal.insertQJSZ(model);
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        public string updateQJSZ(QJSZ model)
        {
            return dal.updateQJSZ(model);
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public string deleteQJSZ(string id)
        {
            return dal.deleteQJSZ(id);
        }
        /// <summary>
        /// 查询
        /// </summary>
        public DataSet getQJSZ(string sqlWhere)
        {
            // sqlWhere is forwarded as given; nothing here checks or changes it.
            return dal.getQJSZ(sqlWhere);
        }
    }
}
