/*
 * Adds, deletes by Guid, lists and updates GoldSaleStockConfig rows, passing each call to the
 * Table helper and returning its result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class GoldSaleStockConfigManage
    {
        public bool AddConfig(GoldSaleStockConfig model)
        {
            return Table.Insert(model);
        }

        public bool DeleteConfig(Guid guid)
        {
            return Table.Delete<GoldSaleStockConfig>(guid);
        }

        public List<GoldSaleStockConfig> GetConfigList(Hashtable conditions)
        {
            // The first table from Table.List for the conditions is turned into a list of models
            // by Table.Rows.
            return Table.Rows<GoldSaleStockConfig>(Table.List<GoldSaleStockConfig>(conditions).Tables[0]);
        }

        public bool UpdateConfig(GoldSaleStockConfig model)
        {
            return Table.Update(model);
        }
    }
}
