/*
 * Thin business-layer wrappers for group records, each forwarding to the matching DAL.CRMGroup
 * call and returning its result unchanged. Only GetGroupList adds logic: it turns an empty result
 * into null. The class holds no state, so calls need no order.
 */
using System;
using System.Data;

namespace BLL.CRM
{
    /// <summary>
    /// 分组管理
    /// </summary>
   public  class ManageGroup
    {
        #region 获取分组 GetGroupList()
        /// <summary>
        /// 获取分组
        /// </summary>
        /// <returns></returns>
      public static  DataTable GetGroupList()
        {
            DataTable dt =  DAL.CRMGroup.GetGroupList();
            if(dt != null && dt.Rows.Count > 0)
            {
                return dt;
            }
            // Both a null table and a table with zero rows come back as null, so callers never get
            // an empty table and must check for null before reading rows.
            return null;
        }
        #endregion

        #region  删除分组 DeleteGroup(Guid guid)

        ///<summary>
        /// 删除分组
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
      public static int DeleteGroup(Guid guid)
      {
          // No check on an empty Guid here; the int result is whatever the DAL returns.
          return DAL.CRMGroup.DeleteGroup(guid);
      }
        #endregion

        #region 修改分组
        /// <summary>
        /// 修改分组
        /// </summary>
        /// <param name="mg"></param>
        /// <returns></returns>
      public static int UpdateGroup(Model.ManageGroup mg)
      {
          return   DAL.CRMGroup.UpdateGroup(mg);
      }
        #endregion

        #region 增加分组AddGroup(Model.ManageGroup mg)
        /// <summary>
        ///  增加分组
        /// </summary>
        /// <param name="mg"></param>
        /// <returns></returns>
      public static int AddGroup(Model.ManageGroup mg)
      {
          return DAL.CRMGroup.AddGroup(mg);
      }
        #endregion
    }
}
