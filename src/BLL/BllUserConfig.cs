/*
 * Reads and writes per-user configuration through the IUserConfigHelper data helper; each method
 * passes its arguments through unchanged and returns the helper's result. update_imgConfig and
 * get_imgConfig handle the picture service settings for one user id. getUserConfig takes a filter
 * string, and userConfig_config saves a whole UserConfig entity.
 */
using System.Data;

using IDAL;
using DALFactory;
using Model;

namespace BLL
{
    public class BllUserConfig
    {
        private IUserConfigHelper dal = DataAccess.createUserConfig();

        /// <summary>
        /// 更新图片服务配置
        /// </summary>
        public string update_imgConfig(string yhid, string currentUser, string bmzl, string dcsc, string hbtp, string txwz, string cdmczml, string zprqzml, string wzlxzml, string txwjmmb, string qj1jmmb, string qj2jmmb, string qj3jmmb, string sp, string cz)
        {
            // The fifteen string arguments go through in the order received, so any change to the
            // helper's parameter order must be mirrored here.
            return dal.update_imgConfig(yhid, currentUser, bmzl, dcsc, hbtp, txwz, cdmczml, zprqzml, wzlxzml, txwjmmb, qj1jmmb, qj2jmmb, qj3jmmb, sp, cz);
        }
        /// <summary>
        /// 获取图片服务配置
        /// </summary>
        public DataSet get_imgConfig(string yhid)
        {
            return dal.get_imgConfig(yhid);
        }
        /// <summary>
        /// 根据条件获取用户配置信息
        /// </summary>
        /// <param name="sqlwhere">条件</param>
        /// <returns>DataSet</returns>
        public DataSet getUserConfig(string sqlwhere)
        {
            return dal.getUserConfig(sqlwhere);
        }
        /// <summary>
        /// 用户配置接口
        /// </summary>
        /// <param name="us">用户实体</param>
        /// <returns>"1"为成功，其他为失败</returns>
        public string userConfig_config(UserConfig us)
        {
            return dal.userConfig_config(us);
        }

       
    }
}
