/*
 * Saves and reads a user's USERCONFIG row in two column groups: the picture-service group named by
 * ImgCols, and the MYTS, MRDD, SXJG group. Each group is written through the statement that
 * DbHelper.Upsert builds for key YHID.
 */
using System.Data;
using IDAL;
using Model;

namespace SQLiteDAL
{
    /// <summary>
    /// 用户配置 (USERCONFIG, one row a user YHID): the picture-service settings and the user's own settings
    /// </summary>
    public class UserConfigDAL : IUserConfigHelper
    {
        private const string ImgCols = "BMZL,DCSC,HBTP,TXWZ,CDMCZML,ZPRQZML,WZLXZML,TXWJMMB,QJ1JMMB,QJ2JMMB,QJ3JMMB,SP,CZ";

        public string update_imgConfig(string yhid, string currentUser, string bmzl, string dcsc, string hbtp, string txwz, string cdmczml, string zprqzml, string wzlxzml, string txwjmmb, string qj1jmmb, string qj2jmmb, string qj3jmmb, string sp, string cz)
        {
            // Parameters are positional: yhid comes first, then the thirteen values in the same
            // order as the columns in ImgCols, so a column added there needs its argument at the
            // same place.
            return DbHelper.Change(currentUser, "更新图片服务配置", DbHelper.Upsert("USERCONFIG", "YHID", ImgCols),
                yhid, bmzl, dcsc, hbtp, txwz, cdmczml, zprqzml, wzlxzml, txwjmmb, qj1jmmb, qj2jmmb, qj3jmmb, sp, cz);
        }

        public DataSet get_imgConfig(string yhid)
        {
            return DbHelper.Query("select YHID," + ImgCols + " from USERCONFIG where YHID=@p0", yhid);
        }

        public DataSet getUserConfig(string sqlwhere)
        {
            return DbHelper.Query("select * from USERCONFIG" + DbHelper.Where(sqlwhere));
        }

        public string userConfig_config(UserConfig us)
        {
            return DbHelper.Change(null, null, DbHelper.Upsert("USERCONFIG", "YHID", "MYTS,MRDD,SXJG"), us.YHID, us.MYTS, us.MRDD, us.SXJG);
        }
    }
}
