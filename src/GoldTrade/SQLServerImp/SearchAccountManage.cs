/*
 * Reads and writes search accounts (SearchAccountInfo) and the game servers each account is linked
 * to (ServerCodeAccount rows). Single-row work goes through the Table helpers. The joined look-ups
 * all start from the AccountServers query, and Servers adds the optional server and account
 * filters to it. Adding or updating an account from a SearchAccountEntity also rewrites its server
 * rows from GameServerList through AddServers. Deleting an account removes its server rows before
 * the account itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class SearchAccountManage
    {
        /// <summary>
        /// The servers of the accounts, with each account's name and password.
        /// </summary>
        private const string AccountServers = "SELECT s.Guid, s.SearchAccountGuid, s.GameServerCode, a.AccountName, a.AccountPassWord FROM ServerCodeAccount s JOIN SearchAccountInfo a ON a.Guid = s.SearchAccountGuid";

        /// <summary>
        /// Stores the account and one server row for each code of its GameServerList.
        /// </summary>
        public bool AddAccountInfo(SearchAccountEntity entity)
        {
            SearchAccountInfo info = new SearchAccountInfo();
            Table.Copy(entity, info);
            // The && means server rows are written only when the account row was stored. A false
            // result can still leave the account stored with only some of its servers, because
            // AddServers stops at its first failed insert.
            return Table.Insert(info) && AddServers(entity);
        }

        public bool AddAccountInfoList(IList<SearchAccountInfo> accountInfo)
        {
            // All stops at the first insert that returns false, so later items are not tried; an
            // empty list gives true.
            return accountInfo.All(Table.Insert);
        }

        public bool AddAccountServer(ServerCodeAccount info)
        {
            return Table.Insert(info);
        }

        public bool AddServerInfo(IList<ServerCodeAccount> list)
        {
            return list.All(Table.Insert);
        }

        public bool DeleteAccountInfo(Guid accountguid)
        {
            // The account's server rows are removed before the account. The result reports only
            // the account delete, not how many server rows went.
            Connection.Execute("DELETE FROM ServerCodeAccount WHERE SearchAccountGuid = @p0", accountguid);
            return Table.Delete<SearchAccountInfo>(accountguid);
        }

        public bool DeleteAccountServer(Guid guid)
        {
            return Table.Delete<ServerCodeAccount>(guid);
        }

        /// <summary>
        /// The accounts on the servers of a game (server codes start with the game code).
        /// </summary>
        public DataTable GetAccountByServerCode(string gamecode)
        {
            // The trailing % makes this a prefix match: game code "G1" finds "G1", "G1-01" and
            // "G1X", ordered by server code and then account name.
            return Connection.Query(AccountServers + " WHERE s.GameServerCode LIKE @p0 ORDER BY s.GameServerCode, a.AccountName", gamecode + "%").Tables[0];
        }

        public SearchAccountInfo GetAccountInfo(Guid accountguid)
        {
            return Table.Select<SearchAccountInfo>(accountguid);
        }

        public DataTable GetAccountList()
        {
            return Connection.Query("SELECT * FROM SearchAccountInfo ORDER BY AccountName").Tables[0];
        }

        public IList<ServerCodeAccount> GetAccountServerInfo(Guid accountguid)
        {
            return Table.Rows<ServerCodeAccount>(Connection.Query("SELECT * FROM ServerCodeAccount WHERE SearchAccountGuid = @p0 ORDER BY GameServerCode", accountguid).Tables[0]);
        }

        public ServerCodeAccount GetServerInfo(Guid guid)
        {
            return Table.Select<ServerCodeAccount>(guid);
        }

        /// <summary>
        /// Keys are SearchAccountInfo.Member values; GameServerCode finds the accounts on that server.
        /// </summary>
        public DataTable SearchAccountInfo(Hashtable ht)
        {
            Sql q = new Sql();
            // Each key is cast to SearchAccountInfo.Member, so a key of any other type throws.
            // GameServerCode becomes a subquery on the server links, and any other key is used as
            // a bracketed column name compared with its value.
            foreach (DictionaryEntry e in ht)
                q.And((Model.SearchAccountInfo.Member)e.Key == Model.SearchAccountInfo.Member.GameServerCode ? "Guid IN (SELECT SearchAccountGuid FROM ServerCodeAccount WHERE GameServerCode = {0})" : "[" + e.Key + "] = {0}", e.Value);
            return q.Query("SELECT * FROM SearchAccountInfo", "ORDER BY AccountName").Tables[0];
        }

        public DataTable SearchAccountServerList(AccountServerQuery args)
        {
            return Servers(args.GameServerCode, args.SearchAccountGuid);
        }

        /// <summary>
        /// The accounts by server code; dic may hold a "GameServerCode" to look at one server.
        /// </summary>
        public Dictionary<string, object> SearchServerAndAccountSearch(Dictionary<string, object> dic)
        {
            object code;
            // With dic null, the key absent, or a non-string value, the code is null and every
            // server of every account is returned.
            DataTable rows = Servers(dic != null && dic.TryGetValue("GameServerCode", out code) ? code as string : null, Guid.Empty);
            // Yields one entry per server code, each holding a List of AccountServerEntity boxed
            // as object.
            return Table.Rows<AccountServerEntity>(rows).GroupBy(a => a.GameServerCode).ToDictionary(g => g.Key, g => (object)g.ToList());
        }

        /// <summary>
        /// The account found by the Guid key takes the other keys' values.
        /// </summary>
        public bool SetAccountStatus(Hashtable ht)
        {
            Hashtable columns = (Hashtable)ht.Clone();
            // The clone keeps the caller's table whole while the Guid key is removed: it picks the
            // row to change and is not itself a column to set.
            columns.Remove(Model.SearchAccountInfo.Member.Guid);
            // True only when at least one row was updated, so an unknown Guid gives false.
            return new Sql().And("Guid = {0}", ht[Model.SearchAccountInfo.Member.Guid]).Update("SearchAccountInfo", columns) > 0;
        }

        /// <summary>
        /// Updates the account; a GameServerList given replaces its servers.
        /// </summary>
        public bool Update(SearchAccountEntity entity)
        {
            SearchAccountInfo info = new SearchAccountInfo();
            Table.Copy(entity, info);
            if (!Table.Update(info)) return false;
            // A null GameServerList leaves the servers as they were. An empty list falls through
            // and removes every server of the account.
            if (entity.GameServerList == null) return true;
            Connection.Execute("DELETE FROM ServerCodeAccount WHERE SearchAccountGuid = @p0", info.Guid);
            return AddServers(entity);
        }

        public bool UpdateAccountServer(ServerCodeAccount info)
        {
            return Table.Update(info);
        }

        private static bool AddServers(SearchAccountEntity entity)
        {
            // A null list counts as empty and gives true. Each code gets a new row with a fresh
            // Guid, and All stops at the first failed insert.
            return (entity.GameServerList ?? new List<string>()).All(code => Table.Insert(new ServerCodeAccount { Guid = Guid.NewGuid(), SearchAccountGuid = entity.Guid, GameServerCode = code }));
        }

        private static DataTable Servers(string code, Guid account)
        {
            Sql q = new Sql();
            // An empty code or Guid.Empty drops that filter; with both, every account-server pair
            // is returned.
            if (!string.IsNullOrEmpty(code)) q.And("s.GameServerCode = {0}", code);
            if (account != Guid.Empty) q.And("s.SearchAccountGuid = {0}", account);
            return q.Query(AccountServers, "ORDER BY s.GameServerCode, a.AccountName").Tables[0];
        }
    }
}
