/*
 * Violation-type business layer: both getWFLX overloads (one filtered by number, one without
 * arguments) and the insert and update methods pass their arguments straight to the IWFLXHelper
 * data helper and return its result unchanged.
 */
using System.Data;
using DALFactory;
using IDAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 违法类型
    /// </summary>
    public class bllWFLX
    {
        private readonly IWFLXHelper dal = DataAccess.createWFLX();

        public DataSet getWFLX(string BH)
        {
            return dal.getWFLX(BH);
        }

        public string updateWFLX(WFLX wflx,string currentUser)
        {
            return dal.updateWFLX(wflx, currentUser);
        }

        public string insertWFLX(WFLX wflx, string currentUser)
        {
            return dal.insertWFLX(wflx, currentUser);
        }

        public DataSet getWFLX()
        {
            return dal.getWFLX();
        }
    }
}
