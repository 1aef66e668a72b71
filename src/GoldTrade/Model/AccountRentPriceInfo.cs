/*
 * Declares a rent-price record tied to an account Guid, holding Days and a decimal Price, with a
 * GetArray helper that turns a DataTable into an array through Table.Rows.
 */
using System;
using System.Data;
using DAL.Database.SqlServe;

namespace Model
{
    public class AccountRentPriceInfo
    {
        public Guid AccountGuid { get; set; }
        public int Days { get; set; }
        public Guid Guid { get; set; }
        public decimal Price { get; set; }

        public static AccountRentPriceInfo[] GetArray(DataTable table)
        {
            return Table.Rows<AccountRentPriceInfo>(table).ToArray();
        }
    }
}
