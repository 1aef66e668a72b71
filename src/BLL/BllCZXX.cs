/*
 * Business-layer access to penalty records: each method passes its arguments, including the acting
 * user's name where one is taken, straight to the ICZXXHelper from DataAccess.createCZXX and
 * returns its result untouched. The paged and unpaged getCZXX overloads and getCount take the same
 * Czxx filter, so a caller can fetch one page with one method and the total with another.
 */
using System.Data;
using DALFactory;
using IDAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 处罚信息
    /// </summary>
    public class BllCZXX
    {
        /// <summary>
        /// One data helper per instance, built at construction and shared by all methods.
        /// </summary>
        private readonly ICZXXHelper dal = DataAccess.createCZXX();

        public string addAndUpdate(Czxx czxx, string currentUser)
        {
            return dal.addAndUpdate(czxx, currentUser);
        }
        
        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="czxx">查询条件</param>
        /// <param name="num">每页条数</param>
        /// <param name="currentNum">当前页数</param>
        /// <returns></returns>
        public DataSet getCZXX(Czxx czxx, string num, string currentNum)
        {
            // num is the page size and currentNum the page number, both passed on as strings
            // without any checks here.
            return dal.getCZXX(czxx, num, currentNum);
        }

        /// <summary>
        /// 不分页获取数据
        /// </summary>
        /// <param name="czxx">查询条件</param>
        /// <returns></returns>
        public DataSet getCZXX(Czxx czxx)
        {
            return dal.getCZXX(czxx);
        }

        public string delCZXX(string id,string currentUser)
        {
            return dal.delCZXX(id,currentUser);
        }

        public string insertCZXX(Czxx czxx, string currentUser)
        {
            return dal.insertCZXX(czxx, currentUser);
        }

        public string updateCZXX(Czxx czxx, string currentUser)
        {
            return dal.updateCZXX(czxx,currentUser);
        }

        public int getCount(Czxx czxx)
        {
            return dal.getCount(czxx);
        }

    }
}
