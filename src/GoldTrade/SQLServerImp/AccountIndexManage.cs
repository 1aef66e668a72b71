/*
 * Keeps a per-site numbering of game accounts in AccountIndexInfo. Queries join it to AccountInfo
 * to list accounts with their numbers or by a number range. Writes add or delete entries, renumber
 * them, or copy a whole set of numbers onto a site. Sites arrive either as a Guid or as quoted
 * text that is parsed into Guids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class AccountIndexManage
    {
        /// <summary>The site's accounts of the game with their index numbers.</summary>
        public DataSet AccountList(Guid WebSiteGuid, string GameCode)
        {
            // The site test sits in the LEFT JOIN condition, so accounts with no number on this
            // site still appear, with null IndexGuid and IndexNumber. The account side compares
            // WebSiteGuid as text. It keeps server codes that start with GameCode.
            return Connection.Query("SELECT a.Guid, a.ID, a.RealID, a.GameServerCode, i.Guid AS IndexGuid, i.AccountIndex AS IndexNumber FROM AccountInfo a "
                + "LEFT JOIN AccountIndexInfo i ON i.AccountGuid = a.Guid AND i.WebSiteGuid = @p0 WHERE a.WebSiteGuid = @p1 AND a.GameServerCode LIKE @p2 ORDER BY i.AccountIndex",
                WebSiteGuid, WebSiteGuid.ToString(), GameCode + "%");
        }

        /// <summary>The site's accounts whose index numbers lie from start to end.</summary>
        public DataSet GetAccountListByIndex(Guid websiteguid, int start, int end)
        {
            // BETWEEN includes both ends: start 1 and end 10 return numbers 1 through 10. A start
            // above the end returns nothing.
            return Connection.Query("SELECT a.* FROM AccountIndexInfo i JOIN AccountInfo a ON a.Guid = i.AccountGuid "
                + "WHERE i.WebSiteGuid = @p0 AND i.AccountIndex BETWEEN @p1 AND @p2 ORDER BY i.AccountIndex", websiteguid, start, end);
        }

        public DataSet GetIndexListByWebsite(Guid websieguid)
        {
            // Sorted by game first, then by number within each game.
            return Connection.Query("SELECT * FROM AccountIndexInfo WHERE WebSiteGuid = @p0 ORDER BY GameCode, AccountIndex", websieguid);
        }

        public bool IndexAdd(List<AccountIndexInfo> list)
        {
            // All stops at the first failed insert. Entries inserted before it stay, and the
            // result is false.
            return list.All(Table.Insert);
        }

        public bool IndexDelete(Guid guid)
        {
            return Table.Delete<AccountIndexInfo>(guid);
        }

        /// <summary>Index entries of the sites ('guid','guid',...) whose account ID holds text.</summary>
        public DataSet IndexList(string text, string s)
        {
            // Each item is trimmed of spaces and then of quotes, so " 'x' " becomes x. An item
            // that is not a Guid throws FormatException before any query runs.
            return IndexList(text, s.Split(',').Select(g => (object)new Guid(g.Trim().Trim('\''))).ToList());
        }
        public DataSet IndexList(string text, Guid s)
        {
            return IndexList(text, new List<object> { s });
        }

        private static DataSet IndexList(string text, List<object> sites)
        {
            // The LEFT JOIN keeps entries whose account row is gone; their ID and RealID come back
            // null.
            return new Sql().Add("i.WebSiteGuid", "=", sites).Like("a.ID", text)
                .Query("SELECT i.*, a.ID, a.RealID FROM AccountIndexInfo i LEFT JOIN AccountInfo a ON a.Guid = i.AccountGuid", " ORDER BY i.GameCode, i.AccountIndex");
        }

        /// <summary>The site's numbering of the listed games becomes a copy of the list.</summary>
        public bool IndexListCopy(Guid websiteguid, IList<AccountIndexInfo> listDefalut)
        {
            List<object> games = listDefalut.Select(i => (object)i.GameCode).Distinct().ToList();
            // Only the old entries of the games that appear in the list are removed. Numbering of
            // other games on the site stays.
            new Sql().Add("WebSiteGuid", "=", websiteguid).Add("GameCode", "=", games).Execute("DELETE FROM AccountIndexInfo");
            foreach (AccountIndexInfo item in listDefalut)
            {
                // Each copy gets a fresh Guid and the target site, so the source entries keep
                // their own keys. A failed insert returns false and leaves the earlier copies in
                // place.
                AccountIndexInfo copy = new AccountIndexInfo { Guid = Guid.NewGuid(), WebSiteGuid = websiteguid, AccountGuid = item.AccountGuid, AccountIndex = item.AccountIndex, GameCode = item.GameCode };
                if (!Table.Insert(copy))
                    return false;
            }
            return true;
        }

        /// <summary>Keys: index entry ids, values: their new numbers.</summary>
        public bool IndexUpdate(Dictionary<Guid, int> dlist)
        {
            bool result = true;
            // &= does not short-circuit, so every entry is updated even after one fails. The
            // result is false if any id matched no row.
            foreach (KeyValuePair<Guid, int> e in dlist)
                result &= Connection.Execute("UPDATE AccountIndexInfo SET AccountIndex = @p0 WHERE Guid = @p1", e.Value, e.Key) > 0;
            return result;
        }
    }
}
