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
            Pvs = pvs;
        }

        public Account(DataRow row, AccountPropertyValue[] pvs, AccountRentPriceInfo[] rentPrices)
        {
            Table.Fill(this, row);
            Pvs = pvs;
            RentPrices = rentPrices;
        }

        public IList<AccountPropertyValue> Apvalues { get; set; }
        public AccountPropertyValue[] Pvs { get; set; }
        public AccountRentPriceInfo[] RentPrices { get; set; }
    }
}
