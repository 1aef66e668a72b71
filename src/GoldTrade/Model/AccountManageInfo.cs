/*
 * Declares a two-property record, Guid and ManageName, that can be built empty or by passing
 * itself and a DataRow to Table.Fill.
 */
using System;
using System.Data;
using DAL.Database.SqlServe;

namespace Model
{
    public class AccountManageInfo
    {
        public AccountManageInfo()
        {
        }
        public AccountManageInfo(DataRow row)
        {
            Table.Fill(this, row);
        }

        public Guid Guid { get; set; }
        public string ManageName { get; set; }
    }
}
