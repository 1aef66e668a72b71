/*
 * Extends an account row with just those property values and rent prices whose AccountGuid matches
 * its Guid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class Account : AccountInfo
    {
        public Account()
        {
        }
        public Account(DataRow row, AccountPropertyValue[] pvs)
        {
            Table.Fill(this, row);
            // Runs after Table.Fill because the match uses the Guid that Fill read from the row;
            // Apvalues then shares this same array.
            Pvs = Array.FindAll(pvs, p => p.AccountGuid == Guid);
            Apvalues = Pvs;
        }

        public Account(DataRow row, AccountPropertyValue[] pvs, AccountRentPriceInfo[] rentPrices) : this(row, pvs)
        {
            RentPrices = Array.FindAll(rentPrices, r => r.AccountGuid == Guid);
        }

        public IList<AccountPropertyValue> Apvalues { get; set; }
        public AccountPropertyValue[] Pvs { get; set; }
        public AccountRentPriceInfo[] RentPrices { get; set; }
    }
}
