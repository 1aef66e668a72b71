/*
 * Reads and writes web users, their logins, their per-server storage and their stock game levels.
 * Single records go through the generic Table helpers by Guid; lists and pages go through Sql
 * filters built from hashtables. ViewWebUserWhere turns the caller's keys into conditions on the
 * ViewWebUserInfo view for both the paged read and the newest-N read. Some keys are renamed to
 * column names before they reach the database: LastLoginIp, WebSite, QQ and UserTypes, while
 * Gamecode is turned into a code-prefix condition.
 */
using System;
using DAL.Database;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SaleGameUserManage
    {
        public bool DeleteUserWebLogin(Guid Guid)
        {
            return Table.Delete<UserWebLogin>(Guid);
        }

        public DataSet GetStockUserGameLevel(Guid userInfoGuid)
        {
            return Connection.Query("SELECT Guid, GUserInfoGuid, GameLevelName FROM StockUserGameLevel WHERE GUserInfoGuid = @p0", userInfoGuid);
        }

        public DataTable GetStorageStat(string gamecode)
        {
            // the web users' storage on each server of the game
            return new Sql().And("GameServerCode LIKE {0} || '%'", gamecode).Table("SELECT GameServerCode, COUNT(DISTINCT GuidUser) AS UserCount,"
                + " TOTAL(GameServerStroageValue) AS StorageValue, IFNULL(AVG(GameServerStoragePrice), 0.0) AS StoragePrice FROM UserWebGameServer",
                "GROUP BY GameServerCode ORDER BY GameServerCode");
        }

        public DataSet GetUserInfo(Hashtable wherelist)
        {
            return new Sql().Equal(wherelist).Set("SELECT * FROM UserWebInfo");
        }

        public DataSet GetUserInfoByGuidList(List<Guid> list)
        {
            return new Sql().In("GuidUser", list).Set("SELECT * FROM UserWebInfo");
        }

        public DataSet GetUserWebInfoByGuids(string ids)
        {
            // ids: 'guid','guid',...
            List<Guid> list = new List<Guid>();
            // Each id is trimmed of spaces and single quotes before parsing, and empty pieces from
            // stray commas are skipped; an id that is not a Guid makes the Guid constructor throw.
            foreach (string id in ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) list.Add(new Guid(id.Trim().Trim('\'')));
            return GetUserInfoByGuidList(list);
        }

        public bool InsertUserWebInfo(UserWebInfo userWebInfo)
        {
            return Table.Insert(userWebInfo);
        }

        public bool InsertUserWebLogin(UserWebLogin userweblogin)
        {
            return Table.Insert(userweblogin);
        }

        public UserWebInfo SelectUserInfoFromEmail(string strEmail)
        {
            DataTable t = DAL.Database.Connection.Query("SELECT * FROM UserWebInfo WHERE Email = @p0", strEmail).Tables[0];
            // Returns null when no user has that e-mail, and the first row when several do.
            return t.Rows.Count == 0 ? null : Table.Fill(new UserWebInfo(), t.Rows[0]);
        }

        public DataSet SelectUserWebGameServerList(Hashtable wherelist)
        {
            // "Gamecode" picks the servers of a game: their codes begin with it
            Hashtable where = (Hashtable)wherelist.Clone();
            where.Remove(Model.ARule.UserWebGameServer.Gamecode);
            return new Sql().Equal(where).AndIf("GameServerCode LIKE {0} || '%'", wherelist[Model.ARule.UserWebGameServer.Gamecode]).Set("SELECT * FROM UserWebGameServer");
        }

        public DataSet SelectUserWebInfoList(Hashtable wherelist)
        {
            return Table.List<UserWebInfo>(wherelist);
        }

        public UserWebLogin SelectUserWebLogin(Guid loginGuid)
        {
            return Table.Select<UserWebLogin>(loginGuid);
        }

        public DataSet SelectUserWebLoginList(Hashtable wherelist)
        {
            return Table.List<UserWebLogin>(wherelist);
        }

        public DataSet SelectViewUserInfo(Hashtable wherelist, out int recordcount, int PageSize, int PageIndex)
        {
            return SelectViewUserInfoWithSort(wherelist, out recordcount, PageSize, PageIndex, 0);
        }

        public DataSet SelectViewUserInfoWithSort(Hashtable wherelist, out int recordcount, int PageSize, int PageIndex, int sortCol)
        {
            // one page (PageIndex counts from 1) in the order of the sortCol-th column (0: newest first)
            DataSet set = ViewWebUserWhere(wherelist).Page("SELECT *", "FROM ViewWebUserInfo", sortCol > 0 ? sortCol.ToString() : "CreateTime DESC", PageSize, PageIndex - 1, out recordcount);
            Sql.Typed(set.Tables[0]);
            return set;
        }

        public DataSet SelectViewWebUserInfo(Hashtable wherelist, int count)
        {
            // count > 0: the newest count users only
            return ViewWebUserWhere(wherelist).Set("SELECT * FROM ViewWebUserInfo", "ORDER BY CreateTime DESC" + (count > 0 ? " LIMIT " + count : string.Empty));
        }

        public bool UpdateStockUserGameLevel(List<StockUserGameLevel> userGameLevel)
        {
            foreach (StockUserGameLevel level in userGameLevel)
                if (!(Table.Select<StockUserGameLevel>(level.Guid) == null ? Table.Insert(level) : Table.Update(level))) return false;
            return true;
        }

        public bool UpdateUserWebInfo(Hashtable wherelist, Guid Guid)
        {
            return Table.Update<UserWebInfo>(wherelist, Guid);
        }

        public bool UpdateUserWebLogin(Hashtable wherelist, Guid loginGuid)
        {
            // the BLL names the last login IP LastLoginIp; its column is lastLogiinIp
            Hashtable values = new Hashtable();
            // All other keys pass through unchanged.
            foreach (DictionaryEntry e in wherelist) values[e.Key.ToString() == "LastLoginIp" ? "lastLogiinIp" : e.Key] = e.Value;
            return Table.Update<UserWebLogin>(values, loginGuid);
        }

        public decimal UserWebGameServerStorageGet(string gameservercode)
        {
            // COALESCE makes a server with no storage rows count as 0 instead of null.
            return Convert.ToDecimal(Connection.Scalar("SELECT COALESCE(SUM(GameServerStroageValue), 0) FROM UserWebGameServer WHERE GameServerCode = @p0", gameservercode));
        }

        /// <summary>
        /// The filter of ViewWebUserInfo: lists give IN; WebSite is the site mark, QQ the MSN/QQ
        /// number, UserTypes the user types, CreateTimeStart/End bound CreateTime, and the game
        /// server codes (GameServerStorageGameCode, or GameCode) pick the users storing on them (a
        /// single code as a prefix).
        /// </summary>
        private static Sql ViewWebUserWhere(Hashtable wherelist)
        {
            Sql sql = new Sql();
            Hashtable where = new Hashtable();
            // Time bounds and storage conditions are added to sql at once; all other keys are
            // renamed where needed and collected in where, which matches them by equality at the
            // end.
            foreach (DictionaryEntry e in wherelist)
            {
                string key = e.Key.ToString();
                if (key == "CreateTimeStart") sql.AndIf("CreateTime >= {0}", e.Value);
                else if (key == "CreateTimeEnd") sql.AndIf("CreateTime <= {0}", e.Value);
                else if (key == "GameServerStorageGameCode" || key == "GameCode")
                {
                    // A single string is matched as a code prefix (a whole game); any other
                    // non-null value is taken as a list of exact server codes.
                    if (e.Value is string) sql.AndIf("UserLoginGuid IN (SELECT GuidUser FROM UserWebGameServer WHERE GameServerCode LIKE {0} || '%')", e.Value);
                    else if (e.Value != null) sql.List("UserLoginGuid IN (SELECT GuidUser FROM UserWebGameServer WHERE GameServerCode IN ({0}))", (IEnumerable)e.Value);
                }
                else where[key == "WebSite" ? "WebSiteMark" : key == "QQ" ? "MSNQQ" : key == "UserTypes" ? "UserType" : key] = e.Value;
            }
            return sql.Equal(where);
        }
    }
}
