/*
 * Passes user record operations directly to one data-layer object created with each instance,
 * adding no checks or changes of its own.
 */
using System.Collections;
using System.Collections.Generic;


namespace BLL
{
    /// <summary>
    /// cUserInfo 的摘要说明
    /// </summary>
    public class cUserInfo
    {
        /// <summary>
        /// Created once per instance; every member below calls this object and returns its result
        /// as is.
        /// </summary>
        private DAL.IcUserInfo _cuserinfo = new DAL.IcUserInfo();
        public cUserInfo()
        {
        }

        /// <summary>
        /// Read from the data-layer object on each access rather than stored here.
        /// </summary>
        public int RecordCount
        {
            get { return _cuserinfo.RecordCount; }
        }
        public int Insert(Model.cUserInfoInfo cuserinfoinfo)
        {
            return _cuserinfo.Insert(cuserinfoinfo);
        }
        public int Update(Model.cUserInfoInfo cuserinfoinfo)
        {
            return _cuserinfo.Update(cuserinfoinfo);
        }
        public int Del(int U_ID)
        {
            return _cuserinfo.Del(U_ID);
        }
        public Model.cUserInfoInfo GetcUserInfoInfo(int U_ID)
        {
            return _cuserinfo.GetcUserInfoInfo(U_ID);
        }
        /// <summary>
        /// The page size and page number are passed on without range checks.
        /// </summary>
        public IList GetcUserInfoList(int pageSize, int pageNo)
        {
            return _cuserinfo.GetcUserInfoList(pageSize, pageNo);
        }
        public int ExistsUserInfo(Model.cUserInfoInfo cu)
        {
            return _cuserinfo.ExistsUserInfo(cu);
        }


    }
}
