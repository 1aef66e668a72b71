/*
 * An in-memory cache of sale orders whose CRM order type is unset, keyed by order Guid. The
 * constructor runs the filtered order query once and maps each row to a SaleOrderInfo. The
 * indexer, GetList, Insert, Remove, Update and RemoveAll then work on the synchronized Hashtable.
 * Insert adds only new Guids, while Update and Remove act only on Guids already present and report
 * false otherwise. Dispose nulls the table, ending the instance's use.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Model;
using SQLServerImp;

namespace BLL.Caching
{
    sealed class GoldSaleOrderProblem
    {
        private Hashtable cache;

        internal GoldSaleOrderProblem()
        {
            cache = Hashtable.Synchronized(new Hashtable());
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleOrderInfo.CrmOrderType, -1);//查询出有问题的CRM管理订单（CrmOrderType未设置为有状态的）
            DataSet ds = SaleOrderOperation.Value.SelectSaleOrderInfoList(ht);
            // With no table the cache stays empty; a table with no rows also leaves it empty,
            // because the loop does not run.
            if (ds == null || ds.Tables.Count <= 0) return;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.SaleOrderInfo orderinfo = new Model.SaleOrderInfo();
                // Decimal columns are read through their string form, so Convert.ToDecimal parses
                // them with the current culture's number format.
                orderinfo.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[i]["BonusValue"].ToString()) : 0;
                orderinfo.BrowserLanguage = dt.Rows[i]["BrowserLanguage"] != DBNull.Value ? dt.Rows[i]["BrowserLanguage"].ToString() : "";
                orderinfo.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                orderinfo.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                orderinfo.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                orderinfo.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                // Int, DateTime and Guid columns are cast directly and must come back with exactly
                // those types.
                orderinfo.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                orderinfo.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                orderinfo.FromUrl = dt.Rows[i]["FromUrl"] != DBNull.Value ? dt.Rows[i]["FromUrl"].ToString() : "";
                orderinfo.Fullname = dt.Rows[i]["Fullname"] != DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                orderinfo.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                orderinfo.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[i]["GivenValue"].ToString()) : 0;
                orderinfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                orderinfo.LockStatus = dt.Rows[i]["LockStatus"] != DBNull.Value ? (int)dt.Rows[i]["LockStatus"] : 0;
                orderinfo.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                orderinfo.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                orderinfo.OrderCheckStatus = dt.Rows[i]["OrderCheckStatus"] != DBNull.Value ? (int)dt.Rows[i]["OrderCheckStatus"] : 0;
                orderinfo.OrderRate = dt.Rows[i]["OrderRate"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                orderinfo.OrderRateName = dt.Rows[i]["OrderRateName"] != DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                orderinfo.OrderType = dt.Rows[i]["OrderType"] != DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                orderinfo.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                orderinfo.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                orderinfo.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                orderinfo.ResendNumber = dt.Rows[i]["ResendNumber"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[i]["ResendNumber"].ToString()) : 0;
                orderinfo.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[i]["ResendGivenValue"].ToString()) : 0;
                orderinfo.ResendStatus = dt.Rows[i]["ResendStatus"] != DBNull.Value ? (int)dt.Rows[i]["ResendStatus"] : 0;
                orderinfo.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[i]["SaleTotalPrice"].ToString()) : 0;
                orderinfo.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[i]["SaleTotalValue"].ToString()) : 0;
                orderinfo.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                orderinfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                orderinfo.TranStates = dt.Rows[i]["TranStates"] != DBNull.Value ? (int)dt.Rows[i]["TranStates"] : 0;
                // The "0" prefix makes a NULL ExtendFlags parse as 0: "" becomes "0".
                orderinfo.ExtendFlags = int.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                // Concatenating with string.Empty turns DBNull into an empty string.
                orderinfo.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;
                orderinfo.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                // When the query returns duplicate Guids, the first row wins; rows with a NULL
                // Guid all share Guid.Empty and only one of them is kept.
                if (cache.ContainsKey(orderinfo.Guid)) continue;
                cache.Add(orderinfo.Guid, orderinfo);
            }
            dt.Dispose();
            ds.Dispose();
        }

        internal Model.SaleOrderInfo this[Guid guid]
        {
            get
            {
                // A missing order yields null rather than an exception.
                if (cache.ContainsKey(guid)) return cache[guid] as Model.SaleOrderInfo;
                else return null;
            }
        }

        internal IList<Model.SaleOrderInfo> GetList()
        {
            // The values are copied into a new list, so changes to the returned list do not touch
            // the cache.
            Model.SaleOrderInfo[] infos = new Model.SaleOrderInfo[cache.Count];
            cache.Values.CopyTo(infos, 0);
            return new List<Model.SaleOrderInfo>(infos);
        }

        internal bool Insert(Model.SaleOrderInfo orderinfo)
        {
            // A Guid already in the cache leaves the existing entry in place and returns false.
            if (cache.ContainsKey(orderinfo.Guid)) return false;
            cache.Add(orderinfo.Guid, orderinfo);
            return true;
        }

        internal bool Remove(Guid orderguid)
        {
            // Removing an unknown Guid is reported as false rather than ignored silently.
            if (!cache.ContainsKey(orderguid)) return false;
            cache.Remove(orderguid);
            return true;
        }

        internal bool Update(Model.SaleOrderInfo orderinfo)
        {
            // Holding SyncRoot across the check and the assignment keeps them together with
            // respect to other code that locks it.
            lock (cache.SyncRoot)
            {
                // Update only replaces an existing order; it never adds one.
                if (!cache.ContainsKey(orderinfo.Guid)) return false;
                cache[orderinfo.Guid] = orderinfo;
            }
            return true;
        }

        internal bool RemoveAll()
        {
            // Clears all entries and always reports true.
            cache.Clear();
            return true;
        }

        internal void Dispose()
        {
            // After this the table is null, so any further call on the instance fails.
            cache.Clear();
            cache = null;
        }

    }
}
