/*
 * Names the database kinds a connection can target; the uppercase members are aliases with the
 * same values as Access and SqlServer, so they compare equal to them.
 */
namespace DataAcc
{
    /// <summary>
    /// 数据库连接信息
    /// </summary>
    public class DBConnInfo
    {
        /// <summary>
        /// 连接的数据库类型（配置文件中以整数保存，见 ConstString.SetDbType）
        /// </summary>
        public enum enumConnType
        {
            Access = 0,
            SqlServer = 1,
            Oracle = 2,
            MySql = 3,
            // 调用方使用的别名
            ACCESS = Access,
            SQLServer = SqlServer,
            MICROSOFT_SQL = SqlServer
        }
    }
}
