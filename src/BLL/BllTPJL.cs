/*
 * Fetches picture records through the ITPJLHelper data helper. Each method passes its command
 * text, record id or picture type unchanged and returns the helper's DataSet.
 */
using System.Data;
using DALFactory;
using IDAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 图片记录
    /// </summary>
    public class BllTPJL
    {
        private readonly ITPJLHelper dal = DataAccess.createTPJL();

        /// <summary>
        /// Uses the caller's command text exactly as given, so the caller is responsible for
        /// building it.
        /// </summary>
        public DataSet getTPJL(string cmdText)
        {
            return dal.getTPJL(cmdText);
        }

        /// <summary>
        /// 根据通行记录id获取图片信息
        /// </summary>
        /// <param name="id">通行记录表的唯一序列</param>
        /// <param name="type">图片类型</param>
        /// <returns>DataSet</returns>
        public DataSet getTPJLById(string id, string type)
        {
            return dal.getTPJLById(id, type);
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="strsql">sql语句</param>
        /// <returns>DataSet</returns>
        public DataSet getSingleTPJL(string strsql)
        {
            return dal.getSingleTPJL(strsql);
        }
        
    }
}
