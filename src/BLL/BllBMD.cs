/*
 * Business-layer wrapper that forwards BMD lookups, inserts and deletes to a data-access object
 * from DataAccess; its only own logic turns the hpys value "-1" into an empty string before a
 * lookup.
 */
using System;
using System.Data;
using DALFactory;
using IDAL;
namespace BLL
{
    /// <summary>
    /// BMD 的类
    /// </summary>
    public class BllBMD
    {
        private readonly IBMDHelper dal = DataAccess.createBMD();
        /// <summary>
        /// 查询
        /// </summary>
        public DataSet getBMD(string hphm, string hpys)
        {
            string _hpys = hpys;
            // Equals is called on hpys itself, so a null hpys throws here.
            if (hpys.Equals("-1"))
                _hpys = "";
            return dal.getBMD(hphm, _hpys);
        }
        public string insertBMD(string hphm, string hpys, string xxms, string sxfw, string currentUser)
        {
            return dal.insertBMD(hphm, hpys, xxms, sxfw, currentUser);
        }
        public string deleteBMD(string hphm, string hpys, string currentUser)
        {
            return dal.deleteBMD(hphm, hpys, currentUser);
        }
    }
}
