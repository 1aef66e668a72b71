/*
 * Joins an account stock order's copied column values with its account and its order logs.
 */
using System;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class AccountStockOrder : AccountStockOrderInfo
    {
        public AccountStockOrder(AccountStockOrderInfo modeldetail, Entity.Account account, IList<AccountOrderLog> loglist)
        {
            Table.Copy(modeldetail, this);
            Account = account;
            Loglist = loglist;
        }

        /// <summary>
        /// Written Entity.Account because, inside this class, the bare name Account means this
        /// property.
        /// </summary>
        public Entity.Account Account { get; set; }
        public IList<AccountOrderLog> Loglist { get; set; }
    }
}
