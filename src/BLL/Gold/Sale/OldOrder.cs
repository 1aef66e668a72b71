/*
 * Reads legacy sale orders and their log and product rows through SaleOrderOperation, and maps
 * each returned DataTable row into model objects. OldOrderDataList fetches one page of orders,
 * using paging values taken from the caller's parameter table. GetOldLogList and GetOldProductList
 * each filter by one order Guid, and GetOldOrder calls both of them to build a GoldSaleOrder.
 * Every mapper turns DBNull into a fixed default: an empty string, zero, Guid.Empty or
 * DateTime.MinValue. Each method returns an empty list rather than null when the data layer gives
 * back no table, and disposes the DataTable and DataSet once the rows are copied.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using System.Collections;
using SQLServerImp;
using MailModel;
using SynchroMessageQueue;
using Tool;
using Entity;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// All members are static and the class keeps no state, so calls need no particular order.
    /// </summary>
    public class OldOrder
    {
        #region 订单检索


        /// <summary>
        /// 订单检索
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="recordcount"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static  IList<Model.OldSaleOrderInfo> OldOrderDataList(Hashtable parameter, SysUser operater, out int recordcount, out int count)
        {
            recordcount = 0;
            count = 0;
            IList<Model.OldSaleOrderInfo> lista = new List<Model.OldSaleOrderInfo>();
            // Page size defaults to 20 and page index to 0 when the parameter table has no paging
            // keys. For example, with only PageCount set to 2, the query asks for page 2 of 20-row
            // pages.
            int pagesize = 20;
            int pageindex = 0;
            // Every key in the parameter table must be a Model.ARule.OldSaleOrderInfo value, or
            // the foreach cast throws InvalidCastException. Keys other than the two paging ones
            // are ignored here but still reach the query.
            foreach (Model.ARule.OldSaleOrderInfo key in parameter.Keys)
            {
                switch (key)
                {
                    case Model.ARule.OldSaleOrderInfo.PageSize:
                        // The value under the PageSize key is read into pagesize.
                        pagesize = int.Parse(parameter[key].ToString());
                        break;
                    case Model.ARule.OldSaleOrderInfo.PageCount:
                        // The value under the PageCount key is the page index (from 0). int.Parse
                        // throws if either value is not numeric.
                        pageindex = int.Parse(parameter[key].ToString());
                        break;
                }
            }
            // The whole parameter table, paging keys included, is passed on. The data layer sets
            // recordcount and count through the out parameters.
            DataSet ds = SaleOrderOperation.Value.OldOrderDataList(parameter, out recordcount, out count, pagesize, pageindex);
            // With no DataSet or no table this returns the empty list, and recordcount and count
            // keep whatever the data layer set.
            if (ds == null || ds.Tables.Count <= 0)
                return lista;

            // Only the first table is read. Any further tables in the DataSet are ignored.
            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.OldSaleOrderInfo m_OldSaleOrder = new Model.OldSaleOrderInfo();
                // Each column is checked against DBNull before it is cast. A non-null value of a
                // type other than the one the cast expects throws InvalidCastException.
                m_OldSaleOrder.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                m_OldSaleOrder.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                // Only GameServerCode is trimmed. The other string columns keep any leading or
                // trailing spaces.
                m_OldSaleOrder.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString().Trim() : "";
                m_OldSaleOrder.Fullname = dt.Rows[i]["Fullname"] != DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                m_OldSaleOrder.USAPhone = dt.Rows[i]["USAPhone"] != DBNull.Value ? dt.Rows[i]["USAPhone"].ToString() : "";
                m_OldSaleOrder.ETCPhone = dt.Rows[i]["ETCPhone"] != DBNull.Value ? dt.Rows[i]["ETCPhone"].ToString() : "";
                m_OldSaleOrder.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                m_OldSaleOrder.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                m_OldSaleOrder.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                // Money and amount columns go through ToString and then Convert.ToDecimal, which
                // parses with the current culture. A stored 12.50 becomes 12.50m, and DBNull
                // becomes 0.
                m_OldSaleOrder.SaleValue = dt.Rows[i]["SaleValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleValue"].ToString()) : 0;
                m_OldSaleOrder.TotalPrice = dt.Rows[i]["TotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TotalPrice"].ToString()) : 0;
                m_OldSaleOrder.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["BonusValue"].ToString()) : 0;
                m_OldSaleOrder.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["GivenValue"].ToString()) : 0;
                // A null status becomes 0, which looks the same as a stored 0.
                m_OldSaleOrder.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                // Missing dates become DateTime.MinValue, so callers must test for that value
                // rather than for null.
                m_OldSaleOrder.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                m_OldSaleOrder.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                m_OldSaleOrder.IELanguage = dt.Rows[i]["IELanguage"] != DBNull.Value ? dt.Rows[i]["IELanguage"].ToString() : "";
                m_OldSaleOrder.OnlyCode = dt.Rows[i]["OnlyCode"] != DBNull.Value ? dt.Rows[i]["OnlyCode"].ToString() : "";
                m_OldSaleOrder.FromeUrl = dt.Rows[i]["FromeUrl"] != DBNull.Value ? dt.Rows[i]["FromeUrl"].ToString() : "";
                m_OldSaleOrder.PriceId = dt.Rows[i]["PriceId"] != DBNull.Value ? dt.Rows[i]["PriceId"].ToString() : "";
                m_OldSaleOrder.Price = dt.Rows[i]["Price"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["Price"].ToString()) : 0;
                m_OldSaleOrder.Handling = dt.Rows[i]["Handling"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["Handling"].ToString()) : 0;
                m_OldSaleOrder.PriceTime = dt.Rows[i]["PriceTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PriceTime"] : DateTime.MinValue;
                m_OldSaleOrder.PriceStatus = dt.Rows[i]["PriceStatus"] != DBNull.Value ? dt.Rows[i]["PriceStatus"].ToString() : "";
                m_OldSaleOrder.PriceEmail = dt.Rows[i]["PriceEmail"] != DBNull.Value ? dt.Rows[i]["PriceEmail"].ToString() : "";
                m_OldSaleOrder.PriceIP = dt.Rows[i]["PriceIP"] != DBNull.Value ? dt.Rows[i]["PriceIP"].ToString() : "";
                m_OldSaleOrder.PriceFullname = dt.Rows[i]["Fullname"] != DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                m_OldSaleOrder.PriceCountry = dt.Rows[i]["PriceCountry"] != DBNull.Value ? dt.Rows[i]["PriceCountry"].ToString() : "";
                m_OldSaleOrder.PricePhone = dt.Rows[i]["PricePhone"] != DBNull.Value ? dt.Rows[i]["PricePhone"].ToString() : "";
                m_OldSaleOrder.PriceFax = dt.Rows[i]["PriceFax"] != DBNull.Value ? dt.Rows[i]["PriceFax"].ToString() : "";
                m_OldSaleOrder.PriceZipCode = dt.Rows[i]["PriceZipCode"] != DBNull.Value ? dt.Rows[i]["PriceZipCode"].ToString() : "";
                m_OldSaleOrder.PriceAddress = dt.Rows[i]["PriceAddress"] != DBNull.Value ? dt.Rows[i]["PriceAddress"].ToString() : "";
                m_OldSaleOrder.PriceEmailChecked = dt.Rows[i]["PriceEmailChecked"] != DBNull.Value ? (int)dt.Rows[i]["PriceEmailChecked"] : 0;
                m_OldSaleOrder.PriceAddressChecked = dt.Rows[i]["PriceEmailChecked"] != DBNull.Value ? (int)dt.Rows[i]["PriceEmailChecked"] : 0;
                m_OldSaleOrder.PriceAdminTime = dt.Rows[i]["PriceAdminTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PriceAdminTime"] : DateTime.MinValue;
                m_OldSaleOrder.PriceAdminUsername = dt.Rows[i]["PriceAdminUsername"] != DBNull.Value ? dt.Rows[i]["PriceAdminUsername"].ToString() : "";
                m_OldSaleOrder.CheckTime = dt.Rows[i]["PriceAdminTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PriceAdminTime"] : DateTime.MinValue;
                m_OldSaleOrder.CheckAdminUsername = dt.Rows[i]["CheckAdminUsername"] != DBNull.Value ? dt.Rows[i]["CheckAdminUsername"].ToString() : "";
                m_OldSaleOrder.StorageTime = dt.Rows[i]["StorageTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["StorageTime"] : DateTime.MinValue;
                m_OldSaleOrder.StorageAdminUsername = dt.Rows[i]["StorageAdminUsername"] != DBNull.Value ? dt.Rows[i]["StorageAdminUsername"].ToString() : "";
                m_OldSaleOrder.ErrorTime = dt.Rows[i]["ErrorTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ErrorTime"] : DateTime.MinValue;
                m_OldSaleOrder.ErrorAdminUsername = dt.Rows[i]["ErrorAdminUsername"] != DBNull.Value ? dt.Rows[i]["ErrorAdminUsername"].ToString() : "";
                m_OldSaleOrder.RefundTime = dt.Rows[i]["ChargeBackTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ChargeBackTime"] : DateTime.MinValue;
                m_OldSaleOrder.RefundAdminUsername = dt.Rows[i]["RefundAdminUsername"] != DBNull.Value ? dt.Rows[i]["RefundAdminUsername"].ToString() : "";
                m_OldSaleOrder.ChargeBackTime = dt.Rows[i]["ChargeBackTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ChargeBackTime"] : DateTime.MinValue;
                m_OldSaleOrder.ChargeBackAdminUsername = dt.Rows[i]["ChargeBackAdminUsername"] != DBNull.Value ? dt.Rows[i]["ChargeBackAdminUsername"].ToString() : "";
                // IsResend is cast to int, while ResendNumber is parsed as a decimal in the same
                // way as the money columns.
                m_OldSaleOrder.IsResend = dt.Rows[i]["IsResend"] != DBNull.Value ? (int)dt.Rows[i]["IsResend"] : 0;
                m_OldSaleOrder.ResendNumber = dt.Rows[i]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendNumber"].ToString()) : 0;
                m_OldSaleOrder.LockTime = dt.Rows[i]["LockTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LockTime"] : DateTime.MinValue;
                m_OldSaleOrder.LockAdminUsername = dt.Rows[i]["LockAdminUsername"] != DBNull.Value ? dt.Rows[i]["LockAdminUsername"].ToString() : "";
                m_OldSaleOrder.RefundPrice = dt.Rows[i]["RefundPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["RefundPrice"].ToString()) : 0;
                m_OldSaleOrder.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                m_OldSaleOrder.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                // One model is added per row, in the order the data layer returns the rows.
                lista.Add(m_OldSaleOrder);
            }
            // Disposed only after mapping. The returned models hold values copied out of the rows.
            dt.Dispose();
            ds.Dispose();
            // Returns the filled list. recordcount and count were already set by the data-layer
            // call.
            return lista;
        }

        #endregion

        #region 获取与订单相关的操作日志列表

        /// <summary>
        /// 获取日志列表
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static IList<Model.SaleOrderLog> GetOldLogList(Guid orderguid)
        {
            // The list starts empty, so a missing result still gives a list rather than null.
            IList<Model.SaleOrderLog> saleorderloglist = new List<Model.SaleOrderLog>();
            Hashtable ht = new Hashtable();
            // The order Guid under SaleOrderGuid is the only filter. Guid.Empty is passed through
            // unchanged.
            ht.Add(Model.ARule.SaleOrderLog.SaleOrderGuid, orderguid);
            DataSet ds = SaleOrderOperation.Value.SelectOldDataLogList(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return saleorderloglist;

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.SaleOrderLog m_SaleOrderLog = new Model.SaleOrderLog();
                m_SaleOrderLog.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                // CreateUsername is read from the CreateAdminUsername column.
                m_SaleOrderLog.CreateUsername = dt.Rows[i]["CreateAdminUsername"] != DBNull.Value ? dt.Rows[i]["CreateAdminUsername"].ToString() : "";
                m_SaleOrderLog.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                m_SaleOrderLog.GuidOrder = dt.Rows[i]["SaleOrderGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["SaleOrderGuid"] : Guid.Empty;
                m_SaleOrderLog.OrderTime = dt.Rows[i]["OrderTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["OrderTime"] : DateTime.MinValue;
                // The log body is read from the column named text.
                m_SaleOrderLog.LogConetent = dt.Rows[i]["text"] != DBNull.Value ? dt.Rows[i]["text"].ToString() : "";
                saleorderloglist.Add(m_SaleOrderLog);
            }
            dt.Dispose();
            ds.Dispose();
            return saleorderloglist;
        }

        #endregion

        #region 获取与订单相关的产品列表


        /// <summary>
        /// 获取产品列表
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static IList<Model.SaleOrderProduct> GetOldProductList(Guid orderguid)
        {
            IList<Model.SaleOrderProduct> saleorderproductlist = new List<Model.SaleOrderProduct>();
            Hashtable ht = new Hashtable();
            // Filters product rows by the order Guid, with the same key shape as the log query.
            ht.Add(Model.ARule.SaleOrderProduct.SaleOrderGuid, orderguid);
            DataSet ds = SaleOrderOperation.Value.SelectOldDataProductList(ht);
            if (ds == null || ds.Tables.Count <= 0)
                return saleorderproductlist;

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.SaleOrderProduct m_SaleOrderProduct = new Model.SaleOrderProduct();
                m_SaleOrderProduct.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                // Column names differ from the model: saleorderGuid feeds GuidOrder, name feeds
                // ProductName, Amount feeds ProductPrice and Number feeds ProductNumber.
                m_SaleOrderProduct.GuidOrder = dt.Rows[i]["saleorderGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["saleorderGuid"] : Guid.Empty;
                m_SaleOrderProduct.ProductName = dt.Rows[i]["name"] != DBNull.Value ? dt.Rows[i]["name"].ToString() : "";
                m_SaleOrderProduct.ProductPrice = dt.Rows[i]["Amount"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["Amount"].ToString()) : 0;
                // Number is parsed as a decimal, so fractional quantities are kept.
                m_SaleOrderProduct.ProductNumber = dt.Rows[i]["Number"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["Number"].ToString()) : 0;
                saleorderproductlist.Add(m_SaleOrderProduct);
            }
            dt.Dispose();
            ds.Dispose();
            return saleorderproductlist;
        }

        #endregion

        /// <summary>
        /// 得到订单信息
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static Entity.GoldSaleOrder GetOldOrder(Guid orderguid)
        {
            // Runs the product query and then the log query, each as its own call to the data
            // layer.
            IList<Model.SaleOrderProduct> productinfo = GetOldProductList(orderguid);
            IList<Model.SaleOrderLog> loginfo = GetOldLogList(orderguid);
            // Only LogList and Product are filled; every other GoldSaleOrder member keeps whatever
            // its constructor sets. An order with no rows gives an object holding two empty lists.
            Entity.GoldSaleOrder lmodel = new Entity.GoldSaleOrder();
            lmodel.LogList = loginfo;
            lmodel.Product = productinfo;
            return lmodel;
        }

    }
}
