/*
 * Business rules for stock-handling records attached to sale orders: creating and editing them,
 * locking and releasing a record for one stock user, voiding it, and searching. Two locks are
 * involved. The sale order's lock, read through Order.GetSaleOrderInfo, gates Add, Update and
 * InvalidHandle, while the record's own LockUserCode and LockUserName are set by LockHandle and
 * cleared by UNLockHandle. Writes go through DAL.StorageHandle, and successful writes append a
 * SaleOrderLog through Order.Value.LogAdd (Update does so only when OutValue changed). Timestamps
 * are UTC plus eight hours.
 */
using System;
using System.Collections.Generic;
using Model;
using DAL;
using Arguments;
using System.Data;
using Entity;
using BLL.Mission;
using BLL.Gold.Sale;

namespace BLL.Gold.Storage
{
    public class StorageHandle
    {
        /// <summary>
        /// Creates a record only for an order that exists and is locked under the caller's
        /// username; user must not be null. StartTime and CreateTime are overwritten with the
        /// current time. On success the order log records the new OutValue together with the
        /// order's current Status and CreateTime. The result of LogAdd does not affect the return
        /// value.
        /// </summary>
        public static bool Add(StorageHandleLog log, SysUser user)
        {

            SaleOrderInfo orderInfo = Order.GetSaleOrderInfo(log.OrderGuid);
            if (orderInfo == null || orderInfo.LockUserName != user.Username)
                return false;
            log.StartTime = DateTime.UtcNow.AddHours(8);
            log.CreateTime = DateTime.UtcNow.AddHours(8);
            if (DAL.StorageHandle.Add(log))
            {
                SaleOrderLog o = new SaleOrderLog();
                o.CreateTime = DateTime.UtcNow.AddHours(8);
                o.CreateUserCode = user.UserCode;
                o.CreateUsername = user.Username;
                o.Guid = Guid.NewGuid();
                o.GuidOrder = log.OrderGuid;
                o.LogConetent = "[设置库存可出库量:"+log.OutValue+"]";
                o.OrderStatus = orderInfo.Status;
                o.OrderTime = orderInfo.CreateTime;
                Order.Value.LogAdd(o, user);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Edits the record identified by log.Guid. The caller may edit when either the order is
        /// locked under their username or the record itself is locked under their user code. Only
        /// fields that differ from the stored record are sent to the data layer. The lock fields
        /// and OrderGuid are not compared, so this method never changes them.
        /// </summary>
        public static bool Update(StorageHandleLog log, SysUser user)
        {

            StorageHandleLog oldlog = DAL.StorageHandle.GetInfo(log.Guid);
            if (oldlog == null)
                return false;
            // The order is looked up from the stored record, not from the incoming log, so the
            // caller cannot point the lock check at a different order.
            SaleOrderInfo orderInfo = Order.GetSaleOrderInfo(oldlog.OrderGuid);
            if (orderInfo == null || 
                (orderInfo.LockUserName != user.Username && oldlog.LockUserCode != user.UserCode))
                return false;
            Dictionary<Model.StorageHandleLog.Value, object> updateData = new Dictionary<StorageHandleLog.Value, object>();
            if (oldlog.StartTime != log.StartTime)
                updateData.Add(StorageHandleLog.Value.StartTime,log.StartTime);
            if (oldlog.EndTime != log.EndTime)
                updateData.Add(StorageHandleLog.Value.EndTime, log.EndTime);
            if (oldlog.OutValue != log.OutValue)
                updateData.Add(StorageHandleLog.Value.OutValue, log.OutValue);
            if(oldlog.UserName != log.UserName)
                updateData.Add(StorageHandleLog.Value.UserName, log.UserName);
            if (oldlog.Status != log.Status)
                updateData.Add(StorageHandleLog.Value.Status, log.Status);
            if(oldlog.CreateUserName!=log.CreateUserName)
                updateData.Add(StorageHandleLog.Value.CreateUserName, log.CreateUserName);
            if(oldlog.CreateUserCode!=log.CreateUserCode)
                updateData.Add(StorageHandleLog.Value.CreateUserCode, log.CreateUserCode);
            if (DAL.StorageHandle.Update(updateData,log.Guid))
            {
                // An order log is written only when OutValue changed. For example, an old value of
                // 100 and a new value of 150 logs 150, while a change to only EndTime returns true
                // with no log.
                if (!updateData.ContainsKey(StorageHandleLog.Value.OutValue))
                    return true;
                SaleOrderLog o = new SaleOrderLog();
                o.Guid = Guid.NewGuid();
                o.CreateTime = DateTime.UtcNow.AddHours(8);
                o.CreateUserCode = user.UserCode;
                o.CreateUsername = user.Username;
                o.GuidOrder = oldlog.OrderGuid;
                o.LogConetent = "[修改库存可出库量为:" + log.OutValue + "]";
                Order.Value.LogAdd(o, user);
                return true;
            }
            return false;
        }

        public static StorageHandleLog GetInfo(Guid guid)
        {
            return DAL.StorageHandle.GetInfo(guid);
        }
        /// <summary>
        /// Turns each set query field into a filter entry: non-empty strings, dates after
        /// DateTime.MinValue and a non-empty StatusList. It then runs DAL.StorageHandle.search and
        /// maps every row. Returns null for a null query or when no rows come back. Status is
        /// filtered only through StatusList here.
        /// </summary>
        public static IList<StorageHandleLog> Search(StorageHandleQuery query)
        {
            if (query == null)
                return null;
            Dictionary<StorageHandleLog.Value, object> where = new Dictionary<StorageHandleLog.Value, object>();
            if (!string.IsNullOrEmpty(query.UserName))
                where.Add(StorageHandleLog.Value.UserName, query.UserName);
            if (query.StartTime > DateTime.MinValue)
                where.Add(StorageHandleLog.Value.StartTime, query.StartTime);
            if (query.EndTime > DateTime.MinValue)
                where.Add(StorageHandleLog.Value.EndTime, query.EndTime);
            if(!string.IsNullOrEmpty(query.OrderCode))
                where.Add(StorageHandleLog.Value.OrderCode,query.OrderCode);
            if (query.OrderST > DateTime.MinValue)
                where.Add(StorageHandleLog.Value.OrderST, query.OrderST);
            if (query.OrderET > DateTime.MinValue)
                where.Add(StorageHandleLog.Value.OrderET, query.OrderET);
            if(query.StatusList!=null&&query.StatusList.Count>0)
                where.Add(StorageHandleLog.Value.StatusList, query.StatusList);
            DataTable dt = DAL.StorageHandle.search(where);
            if (dt == null || dt.Rows.Count == 0)
                return null;
            IList<StorageHandleLog> rtn = new List<StorageHandleLog>();
            StorageHandleLog tmp;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                tmp = new StorageHandleLog();
                tmp.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                tmp.EndTime = dt.Rows[i]["EndTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["EndTime"] : DateTime.MinValue;
                tmp.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                tmp.OrderCode = dt.Rows[i]["OrderCode"] != DBNull.Value ? dt.Rows[i]["OrderCode"].ToString() : string.Empty;
                tmp.OrderGuid = dt.Rows[i]["OrderGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["OrderGuid"] : Guid.Empty;
                tmp.OrderTime = dt.Rows[i]["OrderTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["OrderTime"] : DateTime.MinValue;
                // OutValue is read as decimal; a null maps to 0.
                tmp.OutValue = dt.Rows[i]["OutValue"] != DBNull.Value ? (decimal)dt.Rows[i]["OutValue"] : 0;
                tmp.StartTime = dt.Rows[i]["StartTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["StartTime"] : DateTime.MinValue;
                tmp.UserName = dt.Rows[i]["UserName"] != DBNull.Value ? dt.Rows[i]["UserName"].ToString() : string.Empty;
                // A null Status maps to -1 rather than 0. Note that 0 and -2 are the statuses
                // InvalidHandle accepts, and -1 is the status it sets.
                tmp.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : -1;
                tmp.CreateUserName = dt.Rows[i]["CreateUserName"] != DBNull.Value ? dt.Rows[i]["CreateUserName"].ToString() : string.Empty;
                tmp.CreateUserCode = dt.Rows[i]["CreateUserCode"] != DBNull.Value ? dt.Rows[i]["CreateUserCode"].ToString() : string.Empty;
                tmp.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                tmp.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                rtn.Add(tmp);
            }
            return rtn;
        }
        /// <summary>
        /// Same filters as Search, but returns the raw DataTable, which may be null or empty. The
        /// difference is the status filter: without a StatusList, query.Status is always added, so
        /// a default Status of 0 filters for status 0 instead of leaving status open.
        /// </summary>
        public static DataTable SearchForTable(StorageHandleQuery query)
        {
            if (query == null)
                return null;
            
            Dictionary<StorageHandleLog.Value, object> where = new Dictionary<StorageHandleLog.Value, object>();
            if (!string.IsNullOrEmpty(query.UserName))
                where.Add(StorageHandleLog.Value.UserName, query.UserName);
            if (query.StartTime > DateTime.MinValue)
                where.Add(StorageHandleLog.Value.StartTime, query.StartTime);
            if (query.EndTime > DateTime.MinValue)
                where.Add(StorageHandleLog.Value.EndTime, query.EndTime);
            if (!string.IsNullOrEmpty(query.OrderCode))
                where.Add(StorageHandleLog.Value.OrderCode, query.OrderCode);
            if (query.OrderST > DateTime.MinValue)
                where.Add(StorageHandleLog.Value.OrderST, query.OrderST);
            if (query.OrderET > DateTime.MinValue)
                where.Add(StorageHandleLog.Value.OrderET, query.OrderET);
            if (query.StatusList != null && query.StatusList.Count > 0)
                where.Add(StorageHandleLog.Value.StatusList, query.StatusList);
            else
                where.Add(StorageHandleLog.Value.Status, query.Status);
            DataTable dt = DAL.StorageHandle.search(where);
            return dt;
        }
      
 
        /// <summary>
        /// Delegates to the data layer; the GUID is not checked here.
        /// </summary>
        public static bool IsCanBeAdded(Guid orderguid)
        {
            return DAL.StorageHandle.IsCanBeAdded(orderguid);
        }
        public static StorageHandleLog GetOrderHandleInfo(Guid orderguid)
        {
            return DAL.StorageHandle.GetOrderHandleInfo(orderguid);
        }
        /// <summary>
        /// 获取商品帐号类型
        /// </summary>
        /// <param name="partguid">商品GUID</param>
        /// <returns>>= 0  成功 获取帐号类型 , -1 失败</returns>
        public static int GetPartAccountType(Guid partguid)
        {
            // An empty GUID returns -1 without a data call.
            if (partguid == Guid.Empty)
                return -1;
            return DAL.StorageHandle.GetPartAccountType(partguid);
        }
        /// <summary>
        /// 锁定处理 订单处理记录
        /// </summary>
        /// <param name="logguid">订单处理记录GUID</param>
        /// <param name="user">签收人员</param>
        public static StorageHandleLog LockHandle(Guid logguid, SysUser user)
        {
            if (logguid == Guid.Empty )
                return null;
            // GetInfo may return null for an unknown GUID, in which case null is returned.
            StorageHandleLog shLog = GetInfo(logguid);
            if (shLog == null || !string.IsNullOrEmpty(shLog.LockUserCode) || user == null)
                return null;
            Dictionary<StorageHandleLog.Value, object> updateData = new Dictionary<StorageHandleLog.Value, object>();
            updateData.Add(StorageHandleLog.Value.LockUserCode, user.UserCode);
            updateData.Add(StorageHandleLog.Value.LockUserName, user.Username);
            updateData.Add(StorageHandleLog.Value.StartTime, DateTime.UtcNow.AddHours(8));
            // The returned object is updated in memory before the write; if the write fails it is
            // discarded and null is returned.
            shLog.LockUserCode = user.UserCode;
            shLog.LockUserName = user.Username;
            if (DAL.StorageHandle.Update(updateData, logguid))
            {
                Model.SaleOrderLog log = new SaleOrderLog();
                log.Guid = Guid.NewGuid();
                log.CreateTime = DateTime.UtcNow.AddHours(8);
                log.CreateUserCode = user.UserCode;
                log.CreateUsername = user.Username;
                log.GuidOrder = shLog.OrderGuid;
                log.LogConetent = "[库存人员签收订单]";
                Order.Value.LogAdd(log, user);
                return shLog;
            }
            return null;
        }
        /// <summary>
        /// 销毁释放订单
        /// </summary>
        public static bool UNLockHandle(Guid logguid, SysUser user)
        {
            if (logguid == Guid.Empty || user==null)
                return false;
            StorageHandleLog shLog = GetInfo(logguid);
            if (shLog == null || shLog.LockUserCode != user.UserCode)
                return false;
            Dictionary<StorageHandleLog.Value, object> updateData = new Dictionary<StorageHandleLog.Value, object>();
            updateData.Add(StorageHandleLog.Value.LockUserCode, string.Empty);
            updateData.Add(StorageHandleLog.Value.LockUserName, string.Empty);
            if (DAL.StorageHandle.Update(updateData, logguid))
            {
                Model.SaleOrderLog log = new SaleOrderLog();
                log.Guid = Guid.NewGuid();
                log.CreateTime = DateTime.UtcNow.AddHours(8);
                log.CreateUserCode = user.UserCode;
                log.CreateUsername = user.Username;
                log.GuidOrder = shLog.OrderGuid;
                log.LogConetent = "[库存人员释放订单]";
                Order.Value.LogAdd(log, user);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 无效处理
        /// 订单处理记录状态设置为-1
        /// </summary>
        public static bool InvalidHandle(Guid orderguid, SysUser user)
        {
            SaleOrderInfo orderInfo = Order.GetSaleOrderInfo(orderguid);
            if (orderInfo == null || orderInfo.Status != 2 ||
                user.UserCode != orderInfo.LockUserCode)
                return false;
            StorageHandleLog orderHandleInfo = GetOrderHandleInfo(orderguid);
            if (orderHandleInfo == null ||
                (orderHandleInfo.Status != -2 && orderHandleInfo.Status != 0))
                return false;
            Dictionary<StorageHandleLog.Value, object> updateData = new Dictionary<StorageHandleLog.Value, object>();
            updateData.Add(StorageHandleLog.Value.Status, -1);
            if (DAL.StorageHandle.Update(updateData, orderHandleInfo.Guid))
            {
                Model.SaleOrderLog log = new SaleOrderLog();
                log.Guid = Guid.NewGuid();
                log.CreateTime = DateTime.UtcNow.AddHours(8);
                log.CreateUserCode = user.UserCode;
                log.CreateUsername = user.Username;
                log.GuidOrder = orderguid;
                log.LogConetent = "[作废库存处理]";
                Order.Value.LogAdd(log, user);
                return true;
            }
            return false;
        }
    }
}
