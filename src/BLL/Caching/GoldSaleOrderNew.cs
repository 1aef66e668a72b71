/*
 * Keeps an in-memory cache of SaleOrderInfo objects keyed by order Guid. The constructor fills it
 * once from the sale-order rows selected with OrderType 1, and Insert, Update and Remove keep it
 * current afterwards. Hashtable.Synchronized makes each single Hashtable call thread-safe. Update
 * also locks SyncRoot so its check and replace happen as one step, while Insert and Remove check
 * and act in separate calls. Dispose sets the table to null, so it must be the last call made on
 * an instance.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections;
using System.Collections.Generic;
using Model;
using ARule = Model.ARule.SaleOrderInfo;

namespace BLL.Caching
{
    internal sealed class GoldSaleOrderNew
    {
        #region ====缓存实现=================================

        /// <summary>
        /// Keys are order Guids and values are SaleOrderInfo objects. The field is null only after
        /// Dispose.
        /// </summary>
        private Hashtable cache = null;

        internal GoldSaleOrderNew()
        {
            // The wrapper serializes individual reads and writes, but not sequences of them.
            cache = Hashtable.Synchronized(new Hashtable());

            //初始化数据
            Hashtable ht = new Hashtable();
            // The load is filtered to OrderType 1 only.
            ht.Add(ARule.OrderType, 1);
            DataSet ds = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfoList(ht);
            // With no DataSet or no tables, the cache stays empty but usable.
            if (ds == null || ds.Tables.Count <= 0)
                return;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SaleOrderInfo model = new SaleOrderInfo();

                // Decimal columns are converted through their text form, and DBNull becomes 0M.
                model.BonusValue = dt.Rows[i]["BonusValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["BonusValue"].ToString()) : 0M;
                model.BrowserLanguage = dt.Rows[i]["BrowserLanguage"] != System.DBNull.Value ? dt.Rows[i]["BrowserLanguage"].ToString() : "";
                model.CharacterName = dt.Rows[i]["CharacterName"] != System.DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                model.Code = dt.Rows[i]["Code"] != System.DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                model.Comments = dt.Rows[i]["Comments"] != System.DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                model.CreateIP = dt.Rows[i]["CreateIP"] != System.DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                model.CreateTime = dt.Rows[i]["CreateTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                model.Email = dt.Rows[i]["Email"] != System.DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                model.FromUrl = dt.Rows[i]["FromUrl"] != System.DBNull.Value ? dt.Rows[i]["FromUrl"].ToString() : "";
                model.Fullname = dt.Rows[i]["Fullname"] != System.DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                model.GameServerCode = dt.Rows[i]["GameServerCode"] != System.DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                model.GivenValue = dt.Rows[i]["GivenValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["GivenValue"].ToString()) : 0M;
                model.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                // Int columns are unboxed directly, so they must arrive as Int32, and DBNull
                // becomes 0.
                model.LockStatus = dt.Rows[i]["LockStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["LockStatus"] : 0;
                model.LockUserName = dt.Rows[i]["LockUserName"] != System.DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                model.LockUserCode = dt.Rows[i]["LockUserCode"] != System.DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                model.OrderCheckStatus = dt.Rows[i]["OrderCheckStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["OrderCheckStatus"] : 0;
                model.OrderRate = dt.Rows[i]["OrderRate"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0M;
                model.OrderRateName = dt.Rows[i]["OrderRateName"] != System.DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                model.OrderType = dt.Rows[i]["OrderType"] != System.DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                model.PayMethod = dt.Rows[i]["PayMethod"] != System.DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                model.PhoneOne = dt.Rows[i]["PhoneOne"] != System.DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                model.PhoneTwo = dt.Rows[i]["PhoneTwo"] != System.DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                model.ResendNumber = dt.Rows[i]["ResendNumber"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendNumber"].ToString()) : 0M;
                model.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendGivenValue"].ToString()) : 0M;
                model.ResendStatus = dt.Rows[i]["ResendStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["ResendStatus"] : 0;
                model.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalPrice"].ToString()) : 0M;
                model.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalValue"].ToString()) : 0M;
                model.Status = dt.Rows[i]["Status"] != System.DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                model.WebSiteMark = dt.Rows[i]["WebSiteMark"] != System.DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                model.TranStates = dt.Rows[i]["TranStates"] != System.DBNull.Value ? (int)dt.Rows[i]["TranStates"] : 0;
                // Prefixing "0" lets DBNull, which concatenates as empty text, parse as 0. For
                // example, 5 becomes "05", which parses to 5.
                model.ExtendFlags = Int32.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                // Concatenating String.Empty turns DBNull into "" and any other value into its
                // text.
                model.ExtendStatus = dt.Rows[i]["ExtendStatus"] + String.Empty;
                model.OnlineInfo = dt.Rows[i]["OnlineInfo"] + String.Empty;
                // When rows share a Guid, the first one is kept and later ones are ignored.
                if (cache.ContainsKey(model.Guid))
                {   
                }
                else
                    cache.Add(model.Guid, model);
            }
            dt.Dispose();
            ds.Dispose();
        }

        /// <summary>
        /// Returns null for an unknown Guid instead of throwing.
        /// </summary>
        internal SaleOrderInfo this[Guid guid]
        {
            get
            {
                if (cache.ContainsKey(guid))
                    return cache[guid] as SaleOrderInfo;

                return null;
            }
        }

        internal IList<SaleOrderInfo> GetList()
        {
            // The returned list is a snapshot copy, so later cache changes do not affect it.
            SaleOrderInfo[] array = new SaleOrderInfo[cache.Count];
            cache.Values.CopyTo(array, 0);
            return new List<SaleOrderInfo>(array);
        }

        /// <summary>
        /// An existing Guid is left unchanged and the method returns false; this method never
        /// overwrites an entry.
        /// </summary>
        internal bool Insert(SaleOrderInfo orderinfo)
        {
            if (cache.ContainsKey(orderinfo.Guid))
            {
                return false;
            }
            else
            {
                cache.Add(orderinfo.Guid, orderinfo);
                return true;
            }
        }

        /// <summary>
        /// Returns false when the Guid is absent, and true after removing it.
        /// </summary>
        internal bool Remove(Guid orderguid)
        {
            if (!cache.ContainsKey(orderguid))
                return false;

            cache.Remove(orderguid);
            return true;
        }

        internal bool Update(SaleOrderInfo orderinfo)
        {
            // Locking SyncRoot makes the presence check and the replacement one step. Update never
            // adds a missing order.
            lock (cache.SyncRoot)
            {
                if (!cache.ContainsKey(orderinfo.Guid))
                    return false;

                cache[orderinfo.Guid] = orderinfo;
            }
            return true;
        }

        internal bool RemoveAll()
        {
            // Empties the cache but keeps it usable, and always returns true.
            cache.Clear();
            return true;
        }

        internal void Dispose()
        {
            cache.Clear();
            // After this, every member dereferences null, so the instance cannot be reused.
            cache = null;
        }

        #endregion
    }
}
