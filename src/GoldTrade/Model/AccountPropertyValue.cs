/*
 * Declares a property-value record that can be built from a DataRow through Table.Fill, plus a
 * static GetArray that turns a whole DataTable into an array.
 */
using System;
using System.Data;
using DAL.Database.SqlServe;

namespace Model
{
    public class AccountPropertyValue
    {
        public AccountPropertyValue()
        {
        }
        public AccountPropertyValue(DataRow row)
        {
            Table.Fill(this, row);
        }

        public Guid AccountGuid { get; set; }
        public string ConfigTypeName { get; set; }
        public Guid Guid { get; set; }
        public string ImageName { get; set; }
        public int Type { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Leaves the per-row work to Table.Rows with this type as its argument, then calls ToArray
        /// on the result.
        /// </summary>
        public static AccountPropertyValue[] GetArray(DataTable table)
        {
            return Table.Rows<AccountPropertyValue>(table).ToArray();
        }
    }
}
