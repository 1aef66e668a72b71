/*
 * Passes the Hashtable to Table.List for Itm_OrderProductInfo and turns its first result table
 * into typed rows through Table.Rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IOSS3.Item.Model;
using DAL.Database.SqlServe;

namespace IOSS3.Item.SQLServerDAL
{
    public class OrderProductInfo
    {
        public IList<Itm_OrderProductInfo> GetList(Hashtable ht)
        {
            return Table.Rows<Itm_OrderProductInfo>(Table.List<Itm_OrderProductInfo>(ht).Tables[0]);
        }
    }
}
