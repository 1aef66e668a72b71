/*
 * Declares per-user configuration: image settings written field by field and read by user id,
 * configuration lookup by condition, and saving a UserConfig model.
 */
using System.Data;
using Model;

namespace IDAL
{
    /// <summary>
    /// 用户配置的数据访问
    /// </summary>
    public interface IUserConfigHelper
    {
        string update_imgConfig(string yhid, string currentUser, string bmzl, string dcsc, string hbtp, string txwz, string cdmczml, string zprqzml, string wzlxzml, string txwjmmb, string qj1jmmb, string qj2jmmb, string qj3jmmb, string sp, string cz);
        DataSet get_imgConfig(string yhid);
        DataSet getUserConfig(string sqlwhere);
        string userConfig_config(UserConfig us);
    }
}
