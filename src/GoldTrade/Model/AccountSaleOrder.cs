/*
 * Extends AccountSaleOrderInfo with a payment and lists of accounts and logs; the four-argument
 * constructor passes the source order and this instance to Table.Copy, then stores the other
 * arguments.
 */
using System;
using System.Collections.Generic;
using DAL.Database.SqlServe;

namespace Model
{
    public class AccountSaleOrder : AccountSaleOrderInfo
    {
        public AccountSaleOrder()
        {
        }
        public AccountSaleOrder(AccountSaleOrderInfo orderinfo, PaymentPaypal pay, IList<AccountInfo> accountinfolist, IList<AccountOrderLog> loglist)
        {
            Table.Copy(orderinfo, this);
            // The arguments are stored as given, so the lists are shared with the caller and may
            // be null.
            Pay = pay;
            Accountinfolist = accountinfolist;
            Loglist = loglist;
        }

        public PaymentPaypal Pay { get; set; }
        public IList<AccountInfo> Accountinfolist { get; set; }
        public IList<AccountOrderLog> Loglist { get; set; }
    }
}
