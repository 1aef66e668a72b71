/*
 * Keeps system settings: order colour rules, reminder entries and the single account bank record.
 * Each is read and written through Table or Connection, and the class holds no state of its own.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SystemBaseSet
    {
        public bool DeleteOrderColorInfo(Guid ordercolorguid)
        {
            return Table.Delete<OrderColorInfo>(ordercolorguid);
        }

        public bool DeleteSysRemindInfo(Guid m_Guid)
        {
            return Table.Delete<SysRemindInfo>(m_Guid);
        }

        public AccountBankInfo GetAccountBankInfo()
        {
            // Only the first row is read, and null comes back when no record is stored.
            DataTable table = Connection.Query("SELECT * FROM AccountBankInfo LIMIT 1").Tables[0];
            return table.Rows.Count == 0 ? null : Table.Fill(new AccountBankInfo(), table.Rows[0]);
        }

        public bool InsertOrderColorInfo(OrderColorInfo m_OrderColorInfo)
        {
            return Table.Insert(m_OrderColorInfo);
        }

        public bool InsertSysRemindInfo(SysRemindInfo m_SysRemindInfo)
        {
            return Table.Insert(m_SysRemindInfo);
        }

        public DataSet SelectOrderColorInfoList(Hashtable Parameter)
        {
            return Table.List<OrderColorInfo>(Parameter);
        }

        public DataSet SelectSysRemindInfoList(Hashtable ht)
        {
            return Table.List<SysRemindInfo>(ht);
        }

        public bool SetAccountBankInfo(AccountBankInfo info)
        {
            // The platform keeps one account setting: the new one replaces it.
            Connection.Execute("DELETE FROM AccountBankInfo");
            // The delete runs first and its count is not checked, so an empty table still takes
            // the new row.
            return Table.Insert(info);
        }

        public bool UpdateOrderColorInfo(Hashtable ht_Update, Guid Guid)
        {
            return Table.Update<OrderColorInfo>(ht_Update, Guid);
        }

        public bool UpdateSysRemindInfo(SysRemindInfo m_SysRemindInfo)
        {
            return Table.Update(m_SysRemindInfo);
        }
    }
}
