/*
 * A search account's copied column values with its server-code accounts.
 */
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class SearchAccountEntity : SearchAccountInfo
    {
        public SearchAccountEntity(SearchAccountInfo info, IList<ServerCodeAccount> serverCodeAccounts)
        {
            Table.Copy(info, this);
            ServerCodeAccounts = serverCodeAccounts;
        }

        /// <summary>
        /// The constructor does not set this, so it is null until a caller fills it.
        /// </summary>
        public List<string> GameServerList { get; set; }
        public IList<ServerCodeAccount> ServerCodeAccounts { get; set; }
    }
}
