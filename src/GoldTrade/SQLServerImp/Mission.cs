/*
 * Inserts, deletes by Guid, lists by Hashtable conditions and updates stock auto-price missions
 * (MissionStockAutoPriceInfo) and their elements (MissionStockAuroPriceElement), each call passed
 * straight to the Table helper.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class Mission
    {
        public bool DeleteMissionStockAutoPriceElement(Guid m_Guid)
        {
            return Table.Delete<MissionStockAuroPriceElement>(m_Guid);
        }

        public bool DeleteMissionStockAutoPriceInfo(Guid m_Guid)
        {
            return Table.Delete<MissionStockAutoPriceInfo>(m_Guid);
        }

        public bool InsertMissionStockAutoPriceElement(MissionStockAuroPriceElement element)
        {
            return Table.Insert(element);
        }

        public bool InsertMissionStockAutoPriceInfo(MissionStockAutoPriceInfo mission)
        {
            return Table.Insert(mission);
        }

        public DataSet SelectMissionStockAutoPriceElementList(Hashtable ht)
        {
            // The DataSet from Table.List is returned as it is, without being turned into models.
            return Table.List<MissionStockAuroPriceElement>(ht);
        }

        public DataSet SelectMissionStockAutoPriceInfoList(Hashtable ht)
        {
            return Table.List<MissionStockAutoPriceInfo>(ht);
        }

        /// <summary>
        /// pars maps columns to new values for the row whose key is Guid. The same holds for the
        /// mission update below.
        /// </summary>
        public bool UpdateMissionStockAutoPriceElement(Hashtable pars, Guid Guid)
        {
            return Table.Update<MissionStockAuroPriceElement>(pars, Guid);
        }

        public bool UpdateMissionStockAutoPriceInfo(Hashtable pars, Guid Guid)
        {
            return Table.Update<MissionStockAutoPriceInfo>(pars, Guid);
        }
    }
}
