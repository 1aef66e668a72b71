/*
 * Data access for the item shop: orders with their product lines, order logs, products, sale
 * configs per game and site, item types, and admin login. An order's products are always written
 * through ProductsSave, both when the order is added and when it is updated with products.
 * DeleteItemOrder removes the products before the order. SelectItemOrder turns a Hashtable of
 * column values into a filtered, paged query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class ItemSaleManage
    {
        public bool AddItemOrder(ItemOrderInfo order, IList<ItemOrderProduct> orderproduct)
        {
            // The && means products are saved only when the order insert returned true. A false
            // from either step gives false.
            return Table.Insert(order) && ProductsSave(order.Guid, orderproduct);
        }

        /// <summary>
        /// Replaces the order's whole product set: all its existing rows are deleted, then each
        /// given product is inserted. It stops at the first insert that returns false, and the
        /// products written before it stay. An empty list leaves the order with no products and
        /// returns true.
        /// </summary>
        private static bool ProductsSave(Guid orderguid, IList<ItemOrderProduct> orderproduct)
        {
            Connection.Execute("DELETE FROM ItemOrderProduct WHERE OrderGuid = @p0", orderguid);
            foreach (ItemOrderProduct product in orderproduct)
            {
                // Sets the link on the caller's own product objects before each insert.
                product.OrderGuid = orderguid;
                if (!Table.Insert(product))
                    return false;
            }
            return true;
        }

        public bool AddItemOrderLog(ItemOrderLog log)
        {
            return Table.Insert(log);
        }

        public bool AddItemProduct(ItemProductInfo info)
        {
            return Table.Insert(info);
        }

        public bool AddItemSaleConfig(ItemSaleConfig config)
        {
            return Table.Insert(config);
        }

        public ItemAdmin AdminLogin(string username, string password)
        {
            // Only Guid and UserName are read, so other fields of the returned admin keep their
            // defaults. The result is null when no row matches.
            return Table.Rows<ItemAdmin>(Connection.Query("SELECT Guid, UserName FROM ItemAdmin WHERE UserName = @p0 AND Password = @p1", username, password).Tables[0]).FirstOrDefault();
        }

        public bool DeleteItemOrder(Guid orderguid)
        {
            // The products go first so that none remain tied to the deleted order. Only the result
            // of the order delete is returned.
            Connection.Execute("DELETE FROM ItemOrderProduct WHERE OrderGuid = @p0", orderguid);
            return Table.Delete<ItemOrderInfo>(orderguid);
        }

        public bool DeleteItemProduct(Guid itemguid)
        {
            return Table.Delete<ItemProductInfo>(itemguid);
        }

        public bool DeleteItemSaleConfig(Guid configguid)
        {
            return Table.Delete<ItemSaleConfig>(configguid);
        }

        public bool DeleteItemTypeInfo(Guid guid)
        {
            return Table.Delete<ItemTypeInfo>(guid);
        }

        public ItemOrder GetItemOrderDetail(Guid orderguid)
        {
            ItemOrderInfo info = Table.Select<ItemOrderInfo>(orderguid);
            // Null when the order does not exist. Only OrderInfo is filled.
            return info == null ? null : new ItemOrder { OrderInfo = info };
        }

        public ItemProductInfo GetItemProductInfo(Guid productguid)
        {
            return Table.Select<ItemProductInfo>(productguid);
        }

        public IList<ItemProductInfo> GetItemProductList(string gameservercode, string websitemark)
        {
            return Table.Rows<ItemProductInfo>(Connection.Query("SELECT * FROM ItemProductInfo WHERE GameServerCode = @p0 AND WebSiteMark = @p1 ORDER BY ItemShowIndex", gameservercode, websitemark).Tables[0]);
        }

        public IList<ItemProductInfo> GetItemProductList(string gameservercode, string websitemark, Guid typeguid)
        {
            return Table.Rows<ItemProductInfo>(Connection.Query("SELECT * FROM ItemProductInfo WHERE GameServerCode = @p0 AND WebSiteMark = @p1 AND ItemTypeGuid = @p2 ORDER BY ItemShowIndex", gameservercode, websitemark, typeguid).Tables[0]);
        }

        public ItemSaleConfig GetItemSaleConfigInfo(string gamecode, string websitemark)
        {
            return Table.Rows<ItemSaleConfig>(Connection.Query("SELECT * FROM ItemSaleConfig WHERE GameCode = @p0 AND WebSiteMark = @p1", gamecode, websitemark).Tables[0]).FirstOrDefault();
        }

        public IList<ItemSaleConfig> GetItemSaleConfigList()
        {
            return Table.Rows<ItemSaleConfig>(Connection.Query("SELECT * FROM ItemSaleConfig ORDER BY WebSiteMark, GameCode").Tables[0]);
        }

        public IList<ItemSaleConfig> GetItemSaleConfigList(string sitemark)
        {
            return Table.Rows<ItemSaleConfig>(Connection.Query("SELECT * FROM ItemSaleConfig WHERE WebSiteMark = @p0 ORDER BY GameCode", sitemark).Tables[0]);
        }

        public ItemTypeInfo GetItemTypeInfo(Guid guid)
        {
            return Table.Select<ItemTypeInfo>(guid);
        }

        public IList<ItemTypeInfo> GetItemTypeList(string gamecode)
        {
            return Table.Rows<ItemTypeInfo>(Connection.Query("SELECT * FROM ItemTypeInfo WHERE GameCode = @p0 ORDER BY TypeName", gamecode).Tables[0]);
        }

        public bool InsertItemTypeInfo(ItemTypeInfo info)
        {
            return Table.Insert(info);
        }

        /// <summary>One page (PageNow from 1) of the orders that match hash (Model.ARule.ItemOrderInfo keys); count: all that match.</summary>
        public IList<ItemOrderInfo> SelectItemOrder(Hashtable hash, int PageSize, string PageNow, out int count)
        {
            // CreateTimeStart and CreateTimeEnd become inclusive bounds on CreateTime. Every other
            // key is taken as a column name compared for equality.
            Sql filter = new Sql();
            foreach (DictionaryEntry e in hash)
            {
                string key = e.Key.ToString();
                if (key == "CreateTimeStart")
                    filter.Add("CreateTime", ">=", e.Value);
                else if (key == "CreateTimeEnd")
                    filter.Add("CreateTime", "<=", e.Value);
                else
                    filter.Add(key, "=", e.Value);
            }
            int page;
            // An empty or unparsable PageNow leaves page at 0, which reaches Page as -1. PageNow
            // "3" gives page index 2.
            int.TryParse(PageNow, out page);
            return Table.Rows<ItemOrderInfo>(filter.Page("SELECT *", "FROM ItemOrderInfo", "CreateTime DESC", PageSize, page - 1, out count).Tables[0]);
        }

        public bool UpdataItemOrder(Hashtable hash, Guid Guid)
        {
            // hash maps columns to new values for the order with this Guid.
            return Table.Update<ItemOrderInfo>(hash, Guid);
        }

        public bool UpdataItemOrder(Hashtable hash, IList<ItemOrderProduct> orderproduct, Guid Guid)
        {
            // Products are replaced only when the order update returned true.
            return Table.Update<ItemOrderInfo>(hash, Guid) && ProductsSave(Guid, orderproduct);
        }

        public bool UpdataItemProduct(Hashtable hash, Guid Guid)
        {
            return Table.Update<ItemProductInfo>(hash, Guid);
        }

        public bool UpdataItemSaleConfig(Hashtable hash, Guid Guid)
        {
            return Table.Update<ItemSaleConfig>(hash, Guid);
        }

        public bool UpdateItemTypeInfo(ItemTypeInfo info)
        {
            return Table.Update(info);
        }
    }
}
