/*
 * Business operations for visit-and-review work. The picture-info methods check their input and
 * then pass through to the CRM data layer. OrderLock and OrderUnLock write or clear the locking
 * user on a CRM order record. Only when that update succeeds do they raise a "crmorderlock"
 * sale-order trigger that carries the order Guid and the lock user's name and code.
 * SaleNOCrmOrderSearch returns the first result table, or null if it is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;

namespace BLL.CRM
{
    /// <summary>
    /// 回访和审单
    /// </summary>
    public class VisitCheck
    {
        /// <summary>
        /// 添加回访审单图片信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool AddVisitCheckInfo(VisitCheckInfo info)
        {
            // Picture info must name a player, otherwise nothing is written.
            if (info == null || info.PlayerGuid == Guid.Empty)
            {
                return false;
            }
            // The data layer returns the new picture id. Any id above zero counts as success; zero
            // or a negative value gives false.
            int pid = DAL.CRMManager.AddVisitPictureInfo(info);
            bool result = false;
            if (pid > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 删除回访审单图片
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public static bool DeleteVisitCheckInfo(int pid)
        {
            // Ids of zero or below are refused without a database call.
            if (pid <= 0)
            {
                return false;
            }
            return DAL.CRMManager.DeleteVisitPictureInfo(pid);
        }

        /// <summary>
        /// 获取回访审单信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static VisitCheckInfo GetVisitCheckInfo(int id)
        {
            // Non-positive ids return null, the same result as a missing record.
            if (id <= 0)
            {
                return null;
            }
            return DAL.CRMManager.GetVisitPictureInfo(id);
        }

        /// <summary>
        /// 回访锁定
        /// </summary>
        /// <param name="orderguid"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool OrderLock(Guid orderguid,Entity.SysUser operater)
        {
            if (operater == null) { return false;}
            Dictionary<string, object> list = new Dictionary<string, object>();
            // A new object carrying only the Guid and the lock fields is handed to the update.
            CRMOrderInfo info = new CRMOrderInfo();
            info.Guid = orderguid;
            info.LockUserCode = operater.UserCode;
            info.LockUserName = operater.Username;
            // If the record update fails, false is returned and no trigger event is raised.
            if (!DAL.CRMOrderInfoManage.Update(info))
            {
                return false;
            }
            list.Add("Guid", orderguid);
            list.Add("CRMLockUserName",operater.Username);
            list.Add("CRMLockUserCode",operater.UserCode);
            // Listeners get the order Guid and the new lock holder's name and code under these
            // exact keys.
            Trigger.SaleOrderCall(BLL.Event.EventType.Add,"crmorderlock", list);
            return true;
        }

        /// <summary>
        /// 回访解锁
        /// </summary>
        /// <param name="orderguid"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool OrderUnLock(Guid orderguid, Entity.SysUser operater)
        {
            // The operator is only checked for null here; none of its fields are written on
            // unlock.
            if (operater == null) { return false; }
            Dictionary<string, object> list = new Dictionary<string, object>();
            CRMOrderInfo info = new CRMOrderInfo();
            info.Guid = orderguid;
            // The record's lock fields are set to null, but the event payload below carries empty
            // strings instead.
            info.LockUserCode = null;
            info.LockUserName = null;
            if (!DAL.CRMOrderInfoManage.Update(info))
            {
                return false;
            }
            list.Add("Guid", orderguid);
            list.Add("CRMLockUserName", string.Empty);
            list.Add("CRMLockUserCode", string.Empty);
            // Unlock raises the same event name and EventType.Add as a lock; listeners can tell
            // them apart only by the empty name and code.
            Trigger.SaleOrderCall(BLL.Event.EventType.Add,"crmorderlock", list);
            return true;
        }
        /// <summary>
        /// 获取CRM管理订单分页奖励价格为未设置的订单列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DataTable SaleNOCrmOrderSearch(Arguments.GoldSaleOrderQuery query)
        {
            DataSet dt = DAL.CRMManager.SaleNOCrmOrderSearch(query);
            // Null is returned both when there is no table and when the table has no rows.
            if (dt == null || dt.Tables.Count <= 0 || dt.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            return dt.Tables[0];
        }
    }
}
