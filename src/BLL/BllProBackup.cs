/*
 * Turns a table from the data layer into one backup string, and passes a restore statement back to
 * the data layer unchanged.
 */
using System;
using System.Data;
using System.Linq;
using DALFactory;
using IDAL;
using System.Text;

namespace BLL
{/// <summary>
 /// 数据库备份
 /// </summary>
    public class BllProBackup
    {
        private readonly IProBackup dal = DataAccess.createProBackup();

        /// <summary>
        /// 数据库备份
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public string backup(string tableName)
        {
            DataTable dtss = dal.backup(tableName);
            StringBuilder sb = new StringBuilder();
            // Each row's column values are joined with no separator between them. DBNull becomes
            // the text NULL, and every row, the last one included, ends with six spaces. For
            // example, a row holding 1, null and "a" gives "1NULLa      ".
            foreach (DataRow dr in dtss.Rows)
            {
                for (int i = 0; i < dtss.Columns.Count; i++)
                {
                    if (dr[i] == DBNull.Value)
                    {
                        sb.Append("NULL");
                    }
                    else
                    {
                        sb.Append(dr[i].ToString());
                    }

                }
                sb.Append("      ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 数据库还原
        /// </summary>
        /// <param name="sql">还原SQL语句</param>
        /// <returns></returns>
        public string comeBack(string sql)
        {
            return dal.comeBack(sql);
        }
    }
}
