/*
 * Inserts an Itm_OrderLogInfo by passing it to Table.Insert and returns that bool.
 */
using System;
using IOSS3.Item.Model;
using DAL.Database.SqlServe;

namespace IOSS3.Item.SQLServerDAL
{
    public class OrderLogInfo
    {
        public bool Add(Itm_OrderLogInfo model)
        {
            return Table.Insert(model);
        }
    }
}
