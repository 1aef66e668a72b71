/*
 * Business-layer code over DAL.Storage and DAL.StockProduct for stock game accounts, the
 * characters (parts) under each account, and the website links of each character. Writes pass
 * either a whole entity or a Hashtable of ARule column names to values, with a plain "FormType"
 * key where needed. Reads copy DataSet rows into GameAccountInfo, GameAccountPartInfo or
 * ViewGameAccountPartInfo objects, mapping DBNull to an empty string, DateTime.MinValue,
 * Guid.Empty or zero. Adding or editing a character saves the character row first, then deletes
 * its links by name and server code, and then inserts one link per website unless the character is
 * disabled or no list was given. Several list queries append the rows of a second FormType 2 query
 * when the operating user's module list holds "999073".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Entity;
using Model;
using PickGold.Database;

namespace BLL.Gold.Storage
{
    /// <summary>
    /// All members are static and the class declares no fields, so calls share no in-memory state.
    /// Keeping a character's row and its website links consistent depends only on the order of DAL
    /// calls inside AccountPartAdd and AccountPartEdit: the character is saved, its links are
    /// deleted, then new links are inserted.
    /// </summary>
    public class Account
    {
        /// <summary>
        /// 增加游戏库存账户
        /// </summary>
        /// <param name="accountinfo">账户信息</param>
        /// <returns>是否成功</returns>
        public static bool AccountAdd(ref GameAccountInfo accountinfo, SysUser operateuser)
        {
            // When an operating user is given, its code and name are recorded as the creator
            // before the insert. With a null user the creator fields keep whatever the caller
            // already set. Because accountinfo is passed by ref, these values are written into the
            // caller's own variable.
            if (operateuser != null)
            {
                accountinfo.CreateUsercode = operateuser.UserCode;
                accountinfo.CreateUsername = operateuser.Username;
            }
            // The insert result is returned as is; this method makes no other check on the account
            // before the insert.
            return DAL.Storage.InsertGameAccountInfo(accountinfo);
        }

        /// <summary>
        /// 修改游戏库存账户
        /// </summary>
        /// <param name="accountinfo">账户实体</param>
        /// <returns>是否成功</returns>
        public static bool AccountEdit(ref GameAccountInfo accountinfo, SysUser operateuser)
        {
            // The table holds only the values handed to DAL.Storage.UpdateGameAccountInfo with the
            // row's Guid. The creator code and name are never added to it, so an edit sends no
            // creator data, whatever accountinfo holds.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.GameAccountInfo.AccountName, accountinfo.AccountName);
            ht.Add(ARule.GameAccountInfo.DisableReason, accountinfo.DisableReason);
            ht.Add(ARule.GameAccountInfo.GameCode, accountinfo.GameCode);
            ht.Add(ARule.GameAccountInfo.AccountStatus, accountinfo.AccountStatus);
            ht.Add(ARule.GameAccountInfo.MaxStore, accountinfo.MaxStore);
            ht.Add(ARule.GameAccountInfo.Type, accountinfo.Type);
            // Only AccountStatus 0 adds the three disable columns. For any other status they are
            // left out of the table, so this call sends no disable time, code or name.
            if (accountinfo.AccountStatus == 0)
            {
                // With an operating user, the disable time is set to now and the user's code and
                // name are recorded, also in the caller's variable through ref. Without one,
                // whatever disable values accountinfo already carries are sent unchanged,
                // including DateTime.MinValue if it was never set.
                if (operateuser != null)
                {
                    accountinfo.DisableTime = DateTime.Now;
                    accountinfo.DisableUsercode = operateuser.UserCode;
                    accountinfo.DisableUsername = operateuser.Username;
                }
                ht.Add(ARule.GameAccountInfo.DisableTime, accountinfo.DisableTime);
                ht.Add(ARule.GameAccountInfo.DisableUsercode, accountinfo.DisableUsercode);
                ht.Add(ARule.GameAccountInfo.DisableUsername, accountinfo.DisableUsername);
            }
            // FormType goes in under a plain string key rather than an ARule name. Hashtable.Add
            // throws on a repeated key, so every key added above must stay distinct.
            ht.Add("FormType", accountinfo.FormType);

            return DAL.Storage.UpdateGameAccountInfo(ht, accountinfo.Guid);
        }

        /// <summary>
        /// 获得游戏账户列表
        /// </summary>
        /// <param name="operateuser">操作人</param>
        /// <returns></returns>
        public static IList<GameAccountInfo> GetAccountList(Hashtable a, SysUser operateuser)
        {
            // An empty list, never null, is returned when the DAL gives no DataSet or a set with
            // no tables. Callers can therefore iterate the result without a null check.
            IList<GameAccountInfo> list = new List<GameAccountInfo>();
            // The Hashtable a is passed to the DAL unchanged as the query filter. The operateuser
            // argument is not read anywhere in this method.
            DataSet set = DAL.Storage.SelectGameAccountInfoList(a);
            if (set == null || set.Tables.Count <= 0) return list;
            DataTable result = set.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                GameAccountInfo account = new GameAccountInfo();
                // Each column maps DBNull to a default value. Non-null values are cast directly,
                // so the stored types must match. For example, AccountStatus must come back as an
                // int, because unboxing a long or a decimal with (int) throws
                // InvalidCastException.
                account.AccountName = result.Rows[i]["AccountName"] != DBNull.Value ? result.Rows[i]["AccountName"].ToString() : "";
                account.CreateTime = result.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)result.Rows[i]["CreateTime"] : DateTime.MinValue;
                account.CreateUsername = result.Rows[i]["CreateUsername"] != DBNull.Value ? result.Rows[i]["CreateUsername"].ToString() : "";
                account.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                account.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                account.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                account.GameCode = result.Rows[i]["GameCode"] != DBNull.Value ? result.Rows[i]["GameCode"].ToString() : "";
                // A row whose Guid column is null is still added, with Guid.Empty. Such an entity
                // cannot later be matched by Guid in AccountEdit or GetTotalStoreByAccount.
                account.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                account.AccountStatus = result.Rows[i]["AccountStatus"] != DBNull.Value ? (int)result.Rows[i]["AccountStatus"] : 0;
                account.MaxStore = result.Rows[i]["MaxStore"] != DBNull.Value ? (int)result.Rows[i]["MaxStore"] : 0;
                account.Type = result.Rows[i]["Type"] != DBNull.Value ? (int)result.Rows[i]["Type"] : 0;
                list.Add(account);
            }
            // The table and its set are disposed only after every row has been copied into new
            // entities. The returned list keeps no reference to either of them.
            result.Dispose();
            set.Dispose();
            return list;
        }

        /// <summary>
        /// 根据服库Code集群得到库存信息
        /// </summary>
        /// <param name="listGuid"></param>
        /// <returns></returns>
        public static DataTable GetStocks(List<Guid> listGuid)
        {
            // An empty Guid list gives null instead of an empty table. Callers must therefore test
            // the result for null before reading rows.
            if (listGuid.Count < 1)
                return null;
            else
            {
                // Only the first table of the DataSet returned by the DAL is used; any further
                // tables are ignored.
                DataTable dt = DAL.Storage.GetStocks(listGuid).Tables[0];
                return dt;
            }
        }

        /// <summary>
        /// 根据账户获取站点自有货的数量
        /// </summary>
        /// <param name="act"></param>
        /// <returns></returns>
        public static DataTable GetTotalStoreByAccount(GameAccountInfo act)
        {
            // An account whose Guid is Guid.Empty returns null at once, without a query. Any other
            // account is passed whole to the DAL, and its result is returned unchanged.
            if (act.Guid == Guid.Empty)
                return null;
            else
                return DAL.Storage.GetTotalStoreByAccount(act);
        }

        /// <summary>
        /// 增加游戏库存账户角色
        /// </summary>
        /// <param name="a">partinfo——GameAccountPartInfo   usingwebsite——IList&lt;string&gt;</param>
        /// <returns></returns>
        public static bool AccountPartAdd(Dictionary<string, object> a, SysUser operater)
        {
            // The dictionary must hold exactly two entries, which are then read by the keys
            // "partinfo" and "usingwebsite". A null dictionary or any other count returns false
            // before anything is written.
            if (a == null || a.Count != 2) return false;

            // The cast throws InvalidCastException if the entry holds another type. A null entry
            // casts to null and returns false on the next line.
            GameAccountPartInfo partinfo = (GameAccountPartInfo)a["partinfo"];
            if (partinfo == null) return false;

            // A stored character with the same Guid, if any, supplies the name and server used
            // below to remove the old website links. Otherwise the new character's own are used.
            GameAccountPartInfo oldinfo = DAL.Storage.SelectGameAccountPartInfo(partinfo.Guid);
            if (oldinfo == null) oldinfo = partinfo;

            // usingwebsite may be null. In that case the old links are still deleted after the
            // insert, and no new ones are added.
            IList<string> usingwebsite = (IList<string>)a["usingwebsite"];

            // For any IsB2B other than 1, the average price is refreshed from the server's storage
            // statistics before the insert. Element 1 of the array becomes StoragePriceAvg, and
            // GetStorageValue returns element 0 of the same array. A null array or any length
            // other than 2 keeps the price the caller supplied.
            if (partinfo.IsB2B != 1)
            {
                decimal[] tomtask = DAL.Storage.GetStorageStat(partinfo.GameServerCode);
                if (tomtask != null && tomtask.Length == 2) partinfo.StoragePriceAvg = tomtask[1];
            }
            // If the insert fails, the method returns false before touching any website links, so
            // the links for this name and server stay as they were.
            if (!DAL.Storage.InsertGameAccountPartInfo(partinfo)) return false;

            // Links are removed by character name and server code, not by Guid, and the delete's
            // result is not checked. Because oldinfo can come from the stored row, links under a
            // previous name are removed too.
            DAL.StockProduct.DeleteStockAccountPart(oldinfo.CharacterName, oldinfo.GameServerCode);
            // A disabled character (PartStatus 0) or a missing site list ends here with true. The
            // character is then left with no website links at all.
            if (usingwebsite == null || partinfo.PartStatus == 0) return true;

            // Each entry in usingwebsite is sent as its own insert, duplicates included. The
            // return of AddStockAccountPartInfo is not checked, so the method returns true
            // whatever the link inserts report.
            for (int i = 0; i < usingwebsite.Count; i++)
            {
                StockAccountPartInfo info = new StockAccountPartInfo();
                info.GameAccountPartName = partinfo.CharacterName;
                info.GameServerCode = partinfo.GameServerCode;
                // Every link row gets its own new Guid. Rows are removed later by name and server
                // code, so this Guid matters mainly to UpdataStockAccountPartInfo.
                info.Guid = PickGold.Database.Common.NewDateCombine().Value;
                info.WebSiteMark = usingwebsite[i];
                AddStockAccountPartInfo(info);
            }
            return true;
        }

        /// <summary>
        /// 编辑游戏库存账户角色
        /// </summary>
        /// <param name="args">partinfo——GameAccountPartInfo   usingwebsite——IList&lt;string&gt;</param>
        /// <returns></returns>
        public static bool AccountPartEdit(Dictionary<string, object> args, SysUser operater)
        {
            // This check follows the same rule as AccountPartAdd. There must be exactly two
            // entries, read by the keys "partinfo" and "usingwebsite", or the method returns
            // false.
            if (args == null || args.Count != 2) return false;

            GameAccountPartInfo partinfo = (GameAccountPartInfo)args["partinfo"];
            if (partinfo == null) return false;

            // Unlike add, an edit needs the stored row. A character that is not found returns
            // false with nothing written. The stored name and server code drive the link delete
            // below, so renaming a character clears the links under its old name.
            GameAccountPartInfo oldpartinfo = DAL.Storage.SelectGameAccountPartInfo(partinfo.Guid);
            if (oldpartinfo == null) return false;

            IList<string> usingwebsite = (IList<string>)args["usingwebsite"];

            // GameServerCode, GuidGameAccount and DisableUsercode are not in the update table. The
            // link delete below uses the stored server code, while the new links are built with
            // partinfo.GameServerCode.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.GameAccountPartInfo.CharacterName, partinfo.CharacterName);
            ht.Add(ARule.GameAccountPartInfo.Comments, partinfo.Comments);
            ht.Add(ARule.GameAccountPartInfo.DisableReason, partinfo.DisableReason);
            ht.Add(ARule.GameAccountPartInfo.DisableTime, partinfo.DisableTime);
            ht.Add(ARule.GameAccountPartInfo.DisableUsername, partinfo.DisableUsername);
            ht.Add(ARule.GameAccountPartInfo.PartStatus, partinfo.PartStatus);
            ht.Add(ARule.GameAccountPartInfo.StoragePriceAvg, partinfo.StoragePriceAvg);
            ht.Add(ARule.GameAccountPartInfo.IsB2B, partinfo.IsB2B);
            // Index and AccountEmail are written even when unchanged. Every listed column is sent
            // on each edit, not only the ones the caller changed.
            ht.Add(ARule.GameAccountPartInfo.Index, partinfo.Index);
            ht.Add(ARule.GameAccountPartInfo.AccountEmail, partinfo.AccountEmail);
            // FormType is added only when it is 2. For any other value the key is left out of the
            // table sent to UpdateGameAccountPartInfo.
            if (partinfo.FormType == 2)
                ht.Add("FormType", partinfo.FormType);
            // A failed update returns false before the links are changed, so the old links for the
            // stored name stay in place.
            if (!DAL.Storage.UpdateGameAccountPartInfo(ht, partinfo.Guid)) return false;

            // This is the same delete-then-reinsert sequence as in AccountPartAdd. It clears all
            // links under the stored name and server code, then stops here if the character is
            // disabled or no list was given.
            DAL.StockProduct.DeleteStockAccountPart(oldpartinfo.CharacterName, oldpartinfo.GameServerCode);
            if (usingwebsite == null || partinfo.PartStatus == 0) return true;

            // One insert is made per website entry with a fresh Guid. The results are not checked,
            // and the method returns true after the loop.
            for (int i = 0; i < usingwebsite.Count; i++)
            {
                StockAccountPartInfo info = new StockAccountPartInfo();
                info.GameAccountPartName = partinfo.CharacterName;
                info.GameServerCode = partinfo.GameServerCode;
                info.Guid = PickGold.Database.Common.NewDateCombine().Value;
                info.WebSiteMark = usingwebsite[i];
                AddStockAccountPartInfo(info);
            }
            return true;
        }


        /// <summary>
        /// 删除库存账户
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool DelAccountPart(GameAccountInfo info)
        {
            // The DAL result is passed straight through. The whole GameAccountInfo is handed over,
            // so which fields identify the row is decided in the DAL.
            if (DAL.Storage.DeleteGameAccountInfo(info))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除服/区
        /// </summary>
        /// <param name="part"></param>
        /// <returns></returns>
        public static bool DelGameAccountPart(GameAccountPartInfo part)
        {
            // This is a pass-through to the DAL delete for a single character. No website links
            // are removed here, unlike the add and edit paths, which clear links themselves.
            if (DAL.Storage.DeleteGameAccountPartInfo(part))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 通过角色Guid得到角色信息
        /// </summary>
        /// <param name="partguid"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static GameAccountPartInfo GetAccountPartInfo(Guid partguid, SysUser operateuser)
        {
            // The DAL result is returned unchanged, and operateuser is not read. The add and edit
            // methods in this class treat a null result from the same call as "not found".
            return DAL.Storage.SelectGameAccountPartInfo(partguid);
        }

        /// <summary>
        /// 根据库存账户信息获得对应角色信息
        /// </summary>
        /// <param name="account"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static IList<GameAccountPartInfo> GetAccountPartList(GameAccountInfo account, SysUser operateuser)
        {
            // The result is an empty list, never null, when the DAL gives no set or a set without
            // tables.
            IList<GameAccountPartInfo> list = new List<GameAccountPartInfo>();
            Hashtable ht = new Hashtable();
            // Characters are selected by the parent account's Guid. A GameAccountInfo with
            // Guid.Empty is still queried with that value.
            ht.Add(ARule.GameAccountPartInfo.GuidGameAccount, account.Guid);
            // The account's form type is sent as the FormType filter.
            ht.Add("FormType", account.FormType);
            DataSet set = DAL.Storage.SelectGameAccountPartInfoList(ht);
            if (set == null || set.Tables.Count <= 0) return list;
            DataTable result = set.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                GameAccountPartInfo part = new GameAccountPartInfo();
                // This mapper reads isb2b and index through ToString and Convert.ToInt32, so any
                // numeric column type is accepted. The GetGameAccountPartAll overloads unbox them
                // with (int) and need int columns.
                part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                // The decimal columns go through ToString and then Convert.ToDecimal. Both steps
                // use the current culture, so a stored 12.50 becomes "12.50" and then 12.50m
                // again.
                part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                part.IsB2B = result.Rows[i]["isb2b"] != DBNull.Value ? System.Convert.ToInt32(result.Rows[i]["isb2b"].ToString()) : 0;
                part.Index = result.Rows[i]["index"] != DBNull.Value ? System.Convert.ToInt32(result.Rows[i]["index"].ToString()) : 0;
                part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                list.Add(part);
            }
            result.Dispose();
            set.Dispose();
            return list;
        }

        /// <summary>
        /// 根据游戏得到对应的库存服/区
        /// </summary>
        /// <param name="gamecode"></param>
        /// <returns></returns>
        public static IList<GameAccountPartInfo> GetGameAccountPartByGameCode(string gamecode)
        {
            // Only the exact empty string returns null here; a null gamecode is passed on to the
            // DAL. A missing DataSet also gives null, not the empty list that GetAccountPartList
            // returns.
            if (gamecode == string.Empty) return null;
            DataSet set = DAL.Storage.SelectGameAccountPartInfoByGameCode(gamecode);
            if (set == null || set.Tables.Count <= 0) return null;
            IList<GameAccountPartInfo> list = new List<GameAccountPartInfo>();
            DataTable result = set.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                // Neither IsB2B nor FormType is set in this mapper. Callers of this method cannot
                // tell the account type from the returned entities.
                GameAccountPartInfo part = new GameAccountPartInfo();
                part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                part.Index = result.Rows[i]["index"] != DBNull.Value ? System.Convert.ToInt32(result.Rows[i]["index"].ToString()) : 0;
                part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                list.Add(part);
            }
            result.Dispose();
            set.Dispose();
            return list;
        }

        /// <summary>
        /// 得到游戏的所有库存量不为空的服
        /// </summary>
        /// <param name="gamecode"></param>
        /// <returns></returns>
        public static IList<GameAccountPartInfo> SearchGameAccountPartByGame(string gamecode)
        {
            // Both null and empty codes return null. A table with no rows also gives null rather
            // than an empty list, so callers must test for null.
            if (string.IsNullOrEmpty(gamecode))
                return null;
            DataTable dt = DAL.Storage.SearchGameAccountPratByGame(gamecode);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;
            IList<GameAccountPartInfo> list = new List<GameAccountPartInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Only the server code and the stock value are filled for each row. All other
                // fields of the entity are left unset.
                GameAccountPartInfo part = new GameAccountPartInfo();
                part.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                // StorageValue is parsed from its string form, so a column type such as float or
                // int converts as well as decimal does.
                part.StorageValue = dt.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[i]["StorageValue"].ToString()) : 0;
                list.Add(part);
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 根据区服Code得到对应的区服，非游戏(服务器)状态
        /// </summary>
        /// <param name="gameservercode"></param>
        /// <returns></returns>
        public static GameAccountPartInfo SearchGameAccountPartByServer(string gameservercode)
        {
            // An empty or null server code returns null without a query. A result with no rows
            // also returns null.
            if (string.IsNullOrEmpty(gameservercode))
                return null;
            // Only the first row of the result is mapped. Any further rows for the same server
            // code are ignored.
            DataTable dt = DAL.Storage.SearchGameAccountPartByServer(gameservercode);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;
            GameAccountPartInfo part = new GameAccountPartInfo();
            // IsB2B and FormType are not read in this single-row mapper, so the returned entity
            // does not carry them.
            part.CharacterName = dt.Rows[0]["CharacterName"] != DBNull.Value ? dt.Rows[0]["CharacterName"].ToString() : "";
            part.Comments = dt.Rows[0]["Comments"] != DBNull.Value ? dt.Rows[0]["Comments"].ToString() : "";
            part.DisableReason = dt.Rows[0]["DisableReason"] != DBNull.Value ? dt.Rows[0]["DisableReason"].ToString() : "";
            part.DisableTime = dt.Rows[0]["DisableTime"] != DBNull.Value ? (DateTime)dt.Rows[0]["DisableTime"] : DateTime.MinValue;
            part.DisableUsercode = dt.Rows[0]["DisableUsercode"] != DBNull.Value ? dt.Rows[0]["DisableUsercode"].ToString() : "";
            part.DisableUsername = dt.Rows[0]["DisableUsername"] != DBNull.Value ? dt.Rows[0]["DisableUsername"].ToString() : "";
            part.GameServerCode = dt.Rows[0]["GameServerCode"] != DBNull.Value ? dt.Rows[0]["GameServerCode"].ToString() : "";
            part.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
            part.GuidGameAccount = dt.Rows[0]["GuidGameAccount"] != DBNull.Value ? (Guid)dt.Rows[0]["GuidGameAccount"] : Guid.Empty;
            part.StoragePriceAvg = dt.Rows[0]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[0]["StoragePriceAvg"].ToString()) : 0;
            part.PartStatus = dt.Rows[0]["PartStatus"] != DBNull.Value ? (int)dt.Rows[0]["PartStatus"] : 0;
            part.StorageValue = dt.Rows[0]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(dt.Rows[0]["StorageValue"].ToString()) : 0;
            part.Index = dt.Rows[0]["index"] != DBNull.Value ? System.Convert.ToInt32(dt.Rows[0]["index"].ToString()) : 0;
            part.AccountEmail = dt.Rows[0]["AccountEmail"] != DBNull.Value ? dt.Rows[0]["AccountEmail"].ToString() : "";
            dt.Dispose();
            return part;
        }

        /// <summary>
        /// 根据服务器code 得到库存角色列表（正常使用的库存角色）
        /// </summary>
        /// <param name="gameservercode"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static IList<GameAccountPartInfo> GetGameAccountPart(string gameservercode, SysUser operateuser)
        {
            // The filter fixes FormType to 1 and PartStatus to 1 for the given server code.
            // Neither value depends on the caller, and operateuser is not read.
            int FormType = 1;
            IList<GameAccountPartInfo> list = new List<GameAccountPartInfo>();
            Hashtable ht = new Hashtable();
            ht.Add(ARule.GameAccountPartInfo.GameServerCode, gameservercode);
            ht.Add(ARule.GameAccountPartInfo.PartStatus, 1);
            ht.Add("FormType", FormType);
            DataSet set = DAL.Storage.SelectGameAccountPartInfoList(ht);
            // An empty list, never null, is returned when the DAL gives no set or a set without
            // tables.
            if (set == null || set.Tables.Count <= 0) return list;
            DataTable result = set.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                GameAccountPartInfo part = new GameAccountPartInfo();
                part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                // IsB2B is not mapped here, and FormType is not set even though the filter used 1.
                part.Index = result.Rows[i]["index"] != DBNull.Value ? System.Convert.ToInt32(result.Rows[i]["index"].ToString()) : 0;
                part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                list.Add(part);
            }
            result.Dispose();
            set.Dispose();
            return list;
        }

        /// <summary>
        /// 根据服务器code, 网站标识 得到所有可以被该网站使用的库存角色
        /// </summary>
        /// <param name="gameservercode"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static IList<GameAccountPartInfo> GetGameAccountPart(string gameservercode, string websitemark, SysUser operateuser)
        {
            int FormType = 1;
            IList<GameAccountPartInfo> list = new List<GameAccountPartInfo>();
            Hashtable ht = new Hashtable();
            ht.Add(ARule.GameAccountPartInfo.GameServerCode, gameservercode);
            ht.Add(ARule.GameAccountPartInfo.PartStatus, 1);
            ht.Add("FormType", FormType);
            // t always ends as 1, so the IsB2B filter value is 1 on every call. Apart from that
            // added key, the filter matches the two-argument overload.
            int t = 0;
            t = 1;
            ht.Add(ARule.GameAccountPartInfo.IsB2B, t);
            DataSet set = DAL.Storage.SelectGameAccountPartInfoList(ht);
            if (set == null || set.Tables.Count <= 0) return list;
            DataTable result = set.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                GameAccountPartInfo part = new GameAccountPartInfo();
                part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                // The mapping is the same as in the two-argument overload, and IsB2B is not copied
                // back although it was part of the filter.
                part.Index = result.Rows[i]["index"] != DBNull.Value ? System.Convert.ToInt32(result.Rows[i]["index"].ToString()) : 0;
                part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                list.Add(part);
            }
            result.Dispose();
            set.Dispose();
            return list;
        }

        /// <summary>
        /// 根据服务器code, 网站标识 得到所有可以被该网站使用的库存角色
        /// </summary>
        /// <param name="gameservercode"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static IList<GameAccountPartInfo> GetGameAccountPartAll(string gameservercode, SysUser operateuser)
        {
            // The first query sends no FormType key at all, only the server code and PartStatus 1.
            // This differs from GetGameAccountPart, which sends FormType 1.
            IList<GameAccountPartInfo> list = new List<GameAccountPartInfo>();
            Hashtable ht = new Hashtable();
            ht.Add(ARule.GameAccountPartInfo.GameServerCode, gameservercode);
            ht.Add(ARule.GameAccountPartInfo.PartStatus, 1);
            // isHe is worked out before the first query and decides whether the FormType 2 pass
            // runs after it. operateuser is dereferenced here, so this overload needs an operating
            // user.
            bool isHe = operateuser.ModuleList.Contains("999073");

            DataSet set = DAL.Storage.SelectGameAccountPartInfoList(ht);
            // When the first query gives no set, the method returns an empty list before the isHe
            // pass. Such a user then gets no FormType 2 rows either.
            if (set == null || set.Tables.Count <= 0) return list;
            DataTable result = set.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                GameAccountPartInfo part = new GameAccountPartInfo();
                part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                // Rows of the first pass are tagged FormType 1 in code, whatever the stored row
                // holds.
                part.FormType = 1;
                // isb2b and index are unboxed with (int), so both columns must come back as int.
                part.IsB2B = result.Rows[i]["isb2b"] != DBNull.Value ? (int)result.Rows[i]["isb2b"] : 0;
                part.Index = result.Rows[i]["index"] != DBNull.Value ? (int)result.Rows[i]["index"] : 0;
                part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                list.Add(part);
            }
            // For users whose module list holds "999073", FormType 2 is added to the same filter
            // table and its rows are appended after the first pass. For example, 3 rows from the
            // first query and 2 from the second give 5 entries, the first three with FormType 1
            // and the last two with FormType 2.
            if (isHe)
            {
                ht.Add("FormType", 2);
                set = DAL.Storage.SelectGameAccountPartInfoList(ht);
                result = set.Tables[0];
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    GameAccountPartInfo part = new GameAccountPartInfo();
                    part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                    part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                    part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                    part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                    part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                    part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                    part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                    part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                    part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                    part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                    part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                    part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                    // IsB2B is not read in this second pass, and index goes through Convert here
                    // rather than (int).
                    part.FormType = 2;
                    part.Index = result.Rows[i]["index"] != DBNull.Value ? System.Convert.ToInt32(result.Rows[i]["index"].ToString()) : 0;
                    part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                    list.Add(part);
                }
            }
            result.Dispose();
            set.Dispose();
            return list;
        }

        /// <summary>
        /// 根据服务器code, 网站标识 得到所有可以被该网站使用的库存角色, 可以调整查询vip服、普通服
        /// </summary>
        /// <param name="gameservercode"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static IList<GameAccountPartInfo> GetGameAccountPartAll(string gameservercode, IList<int> typelist, SysUser operateuser)
        {
            // The typelist argument limits only the first query; the FormType 2 pass below drops
            // that filter.
            IList<GameAccountPartInfo> list = new List<GameAccountPartInfo>();
            Hashtable ht = new Hashtable();
            ht.Add(ARule.GameAccountPartInfo.GameServerCode, gameservercode);
            ht.Add(ARule.GameAccountPartInfo.PartStatus, 1);
            bool isHe = operateuser.ModuleList.Contains("999073");
            // A non-empty typelist is stored under the IsB2B key as the list object itself, not as
            // one int. How several values are matched is left to the DAL.
            if (typelist != null && typelist.Count > 0) ht.Add(ARule.GameAccountPartInfo.IsB2B, typelist);

            DataSet set = DAL.Storage.SelectGameAccountPartInfoList(ht);
            if (set == null || set.Tables.Count <= 0) return list;
            DataTable result = set.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                GameAccountPartInfo part = new GameAccountPartInfo();
                part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                part.FormType = 1;
                // As in the other GetGameAccountPartAll overload, isb2b and index are unboxed with
                // (int) and must be int columns.
                part.IsB2B = result.Rows[i]["isb2b"] != DBNull.Value ? (int)result.Rows[i]["isb2b"] : 0;
                part.Index = result.Rows[i]["index"] != DBNull.Value ? (int)result.Rows[i]["index"] : 0;
                part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                list.Add(part);
            }
            if (isHe)
            {
                // The IsB2B filter is removed before the FormType 2 pass. That pass therefore
                // returns all such characters on the server regardless of typelist.
                if (ht.ContainsKey(ARule.GameAccountPartInfo.IsB2B)) ht.Remove(ARule.GameAccountPartInfo.IsB2B);
                // After the removal, the table holds the server code, PartStatus 1 and FormType 2.
                ht.Add("FormType", 2);
                set = DAL.Storage.SelectGameAccountPartInfoList(ht);
                result = set.Tables[0];
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    GameAccountPartInfo part = new GameAccountPartInfo();
                    part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                    part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                    part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                    part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                    part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                    part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                    part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                    part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                    part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                    part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                    part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                    part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                    // The appended rows are tagged FormType 2 in code. IsB2B is not read for them,
                    // and index is unboxed with (int) here.
                    part.FormType = 2;
                    part.Index = result.Rows[i]["index"] != DBNull.Value ? (int)result.Rows[i]["index"] : 0;
                    part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                    list.Add(part);
                }
            }
            result.Dispose();
            set.Dispose();
            return list;
        }

        /// <summary>
        /// 根据服务器code, B2B 档期 得到所有可以被该网站使用的库存角色
        /// </summary>
        /// <param name="_dic">gameservercode—string type—int</param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static IList<GameAccountPartInfo> GetGameAccountPartByType(Dictionary<string, object> _dic, SysUser operateuser)
        {
            // A null or empty dictionary, or one missing either key, returns null. An empty query
            // result instead returns an empty list, so callers must handle both.
            if (_dic == null || _dic.Count == 0 || !_dic.ContainsKey("gameservercode") || !_dic.ContainsKey("type")) return null;

            string gameservercode = _dic["gameservercode"].ToString();
            // type must be a boxed int or the cast throws. A value of -1 means no IsB2B filter;
            // for example, type 0 sends IsB2B 0, while type -1 sends no IsB2B key.
            int type = (int)_dic["type"];

            IList<GameAccountPartInfo> list = new List<GameAccountPartInfo>();
            Hashtable ht = new Hashtable();
            ht.Add(ARule.GameAccountPartInfo.GameServerCode, gameservercode);
            ht.Add(ARule.GameAccountPartInfo.PartStatus, 1);
            if (type != -1) ht.Add(ARule.GameAccountPartInfo.IsB2B, type);
            // operateuser is dereferenced here, so this method also needs a non-null operating
            // user.
            bool isHe = operateuser.ModuleList.Contains("999073");

            DataSet set = DAL.Storage.SelectGameAccountPartInfoList(ht);
            if (set == null || set.Tables.Count <= 0) return list;
            DataTable result = set.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                GameAccountPartInfo part = new GameAccountPartInfo();
                part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                part.FormType = 1;
                part.IsB2B = result.Rows[i]["isb2b"] != DBNull.Value ? (int)result.Rows[i]["isb2b"] : 0;
                part.Index = result.Rows[i]["index"] != DBNull.Value ? (int)result.Rows[i]["index"] : 0;
                part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                list.Add(part);
            }
            if (isHe)
            {
                // Unlike the typelist overload, the IsB2B filter stays in the table for the
                // FormType 2 pass. Both passes are therefore limited by the same type.
                ht.Add("FormType", 2);
                set = DAL.Storage.SelectGameAccountPartInfoList(ht);
                result = set.Tables[0];
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    GameAccountPartInfo part = new GameAccountPartInfo();
                    part.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : "";
                    part.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : "";
                    part.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : "";
                    part.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                    part.DisableUsercode = result.Rows[i]["DisableUsercode"] != DBNull.Value ? result.Rows[i]["DisableUsercode"].ToString() : "";
                    part.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : "";
                    part.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : "";
                    part.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                    part.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                    part.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                    part.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                    part.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[i]["StorageValue"].ToString()) : 0;
                    // The second pass's rows are tagged FormType 2 and do not have IsB2B read.
                    part.FormType = 2;
                    part.Index = result.Rows[i]["index"] != DBNull.Value ? (int)result.Rows[i]["index"] : 0;
                    part.AccountEmail = result.Rows[i]["AccountEmail"] != DBNull.Value ? result.Rows[i]["AccountEmail"].ToString() : "";
                    list.Add(part);
                }
            }
            result.Dispose();
            set.Dispose();
            return list;
        }

        /// <summary>
        /// 得到游戏库存角色
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static GameAccountPartInfo GetGameAccountPart(Hashtable ht, SysUser operateuser)
        {
            // With no matching row, a new empty GameAccountPartInfo is returned rather than null.
            // Callers need to look at its fields to tell that nothing was found.
            GameAccountPartInfo part = new GameAccountPartInfo();
            // The caller's Hashtable is passed unchanged as the filter, and only the first row of
            // the first table is mapped.
            DataSet set = DAL.Storage.SelectGameAccountPartInfo(ht);
            if (set == null || set.Tables.Count <= 0 || set.Tables[0].Rows.Count <= 0) return part;
            DataTable result = set.Tables[0];
            part.CharacterName = result.Rows[0]["CharacterName"] != DBNull.Value ? result.Rows[0]["CharacterName"].ToString() : "";
            part.Comments = result.Rows[0]["Comments"] != DBNull.Value ? result.Rows[0]["Comments"].ToString() : "";
            part.DisableReason = result.Rows[0]["DisableReason"] != DBNull.Value ? result.Rows[0]["DisableReason"].ToString() : "";
            part.DisableTime = result.Rows[0]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[0]["DisableTime"] : DateTime.MinValue;
            part.DisableUsercode = result.Rows[0]["DisableUsercode"] != DBNull.Value ? result.Rows[0]["DisableUsercode"].ToString() : "";
            part.DisableUsername = result.Rows[0]["DisableUsername"] != DBNull.Value ? result.Rows[0]["DisableUsername"].ToString() : "";
            part.GameServerCode = result.Rows[0]["GameServerCode"] != DBNull.Value ? result.Rows[0]["GameServerCode"].ToString() : "";
            part.Guid = result.Rows[0]["Guid"] != DBNull.Value ? (Guid)result.Rows[0]["Guid"] : Guid.Empty;
            part.GuidGameAccount = result.Rows[0]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[0]["GuidGameAccount"] : Guid.Empty;
            part.StoragePriceAvg = result.Rows[0]["StoragePriceAvg"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[0]["StoragePriceAvg"].ToString()) : 0;
            part.PartStatus = result.Rows[0]["PartStatus"] != DBNull.Value ? (int)result.Rows[0]["PartStatus"] : 0;
            part.StorageValue = result.Rows[0]["StorageValue"] != DBNull.Value ? System.Convert.ToDecimal(result.Rows[0]["StorageValue"].ToString()) : 0;
            // IsB2B and FormType are not mapped in this single-row read.
            part.Index = result.Rows[0]["index"] != DBNull.Value ? System.Convert.ToInt32(result.Rows[0]["index"].ToString()) : 0;
            part.AccountEmail = result.Rows[0]["AccountEmail"] != DBNull.Value ? result.Rows[0]["AccountEmail"].ToString() : "";
            result.Dispose();
            set.Dispose();
            return part;
        }

        /// <summary>
        /// 搜索库存账户
        /// </summary>
        /// <param name="_dic"></param>
        /// <returns></returns>
        public static DataTable StoragePartSearch(Dictionary<string, object> _dic)
        {
            // A null or empty dictionary returns null without querying. Otherwise the DAL's table
            // is returned as is.
            if (_dic == null || _dic.Count == 0) return null;

            return DAL.Storage.StoragePartInfoSerach(_dic);
        }

        /// <summary>
        /// 库存账户后台重新复制当前均价
        /// 
        /// 此方法暂不启用
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static bool StoargeAvgPriceUpdate(Dictionary<string, object> dic)
        {
            return false;
        }

        /// <summary>
        /// 通过网站id+角色名 找到在网站里面使用的状态
        /// </summary>
        /// <param name="partname"></param>
        /// <returns></returns>
        public static StockAccountPartInfo GetStockAccountPartInfo(string partname)
        {
            // The lookup passes only the character name to the DAL and returns its result
            // unchanged.
            return DAL.StockProduct.SelectStockAccountPartInfo(partname);
        }

        /// <summary>
        /// 储存角色网站使用情况状态表
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool AddStockAccountPartInfo(StockAccountPartInfo info)
        {
            // This is the single insert used by AccountPartAdd and AccountPartEdit for each
            // website link. Its bool result is returned to direct callers.
            return DAL.StockProduct.InsertStockAccountPartInfo(info);
        }

        /// <summary>
        /// 编辑角色网站使用情况状态表
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool UpdataStockAccountPartInfo(StockAccountPartInfo info)
        {
            // Name, server code and website mark are sent for the link row identified by
            // info.Guid. The Guid itself is not changed.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockAccountPartInfo.GameAccountPartName, info.GameAccountPartName);
            ht.Add(ARule.StockAccountPartInfo.GameServerCode, info.GameServerCode);
            ht.Add(ARule.StockAccountPartInfo.WebSiteMark, info.WebSiteMark);
            return DAL.StockProduct.UpdateStockAccountPartInfo(ht, info.Guid);
        }

        /// <summary>
        /// 得到库存角色配置的网站
        /// </summary>
        /// <param name="a"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static IList<string> GetStockAccountUsingWebsite(Dictionary<string, string> a, SysUser operater)
        {
            // The dictionary needs exactly two entries, read by the keys "partname" and
            // "gameservercode". Any bad input returns an empty list, never null.
            if (a == null || a.Count != 2) return new List<string>();

            string partname = a["partname"];
            string gameservercode = a["gameservercode"];
            // A null or empty name or server code also gives an empty list without a query.
            if (partname == null || partname == "" || gameservercode == null || gameservercode == "") return new List<string>();

            return DAL.StockProduct.SelectStockAccountUsingWebsite(partname, gameservercode);
        }

        /// <summary>
        /// 得到库存角色列表
        /// </summary>
        /// <param name="a"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static IList<string> GetStockAccountPartNameList(Dictionary<string, string> a, SysUser operater)
        {
            // The same two-entry rule applies, here with the keys "websitemark" and
            // "gameservercode". A failed check returns an empty list.
            if (a == null || a.Count != 2) return new List<string>();

            string websitemark = a["websitemark"];
            string gameservercode = a["gameservercode"];
            // A null or empty website mark or server code returns an empty list without a query.
            if (websitemark == null || websitemark == "" || gameservercode == null || gameservercode == "") return new List<string>();

            return DAL.StockProduct.SelectStockAccountPartNameList(websitemark, gameservercode);
        }

        /// <summary>
        /// 得到库存
        /// </summary>
        /// <param name="gameservercode"></param>
        /// <returns></returns>
        public static decimal GetStorageValue(string gameservercode)
        {
            // The method returns element 0 of the two-element statistics array, or 0 when the DAL
            // gives null or another length. AccountPartAdd reads element 1 of the same array as
            // the average price.
            decimal[] tomtask = DAL.Storage.GetStorageStat(gameservercode);
            if (tomtask == null || tomtask.Length != 2) return 0;
            return tomtask[0];
        }

        /// <summary>
        /// 得到满足配置，依账号类型查询视图GameAccountPartInfo,和GameAccountInfo的视图实体集
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public static IList<ViewGameAccountPartInfo> GetViewGameAccountPartInfo(Dictionary<string, object> para)
        {
            // An empty dictionary returns null. A non-empty one must hold "GameServerCode", and a
            // missing or null value there makes the indexer or ToString throw.
            if (para.Count <= 0)
                return null;
            else
            {
                Hashtable ht = new Hashtable();
                ht.Add(ARule.ViewGameAccountPartInfo.GameServerCode, para["GameServerCode"].ToString());
                // PartStatus is fixed to 1 in the filter, whatever the dictionary holds.
                ht.Add(ARule.ViewGameAccountPartInfo.PartStatus, 1);
                if (para.ContainsKey("AccountType"))
                {
                    // AccountType must be a boxed int, and it becomes the IsB2B filter. Without
                    // that key, no IsB2B filter is sent.
                    ht.Add(ARule.ViewGameAccountPartInfo.IsB2B, (int)para["AccountType"]);
                }
                DataSet set = DAL.Storage.SelectViewGameAccountPartInfo(ht);
                // No set returns null here rather than an empty list. A set whose first table has
                // no rows gives an empty list.
                if (set == null || set.Tables.Count <= 0) return null;
                DataTable result = set.Tables[0];
                IList<ViewGameAccountPartInfo> lists = new List<ViewGameAccountPartInfo>();
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    ViewGameAccountPartInfo info = new ViewGameAccountPartInfo();
                    info.AccountName = result.Rows[i]["AccountName"] != DBNull.Value ? result.Rows[i]["AccountName"].ToString() : string.Empty;
                    info.CharacterName = result.Rows[i]["CharacterName"] != DBNull.Value ? result.Rows[i]["CharacterName"].ToString() : string.Empty;
                    info.Comments = result.Rows[i]["Comments"] != DBNull.Value ? result.Rows[i]["Comments"].ToString() : string.Empty;
                    info.CreateTime = result.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)result.Rows[i]["CreateTime"] : DateTime.MinValue;
                    info.CreateUserName = result.Rows[i]["CreateUserName"] != DBNull.Value ? result.Rows[i]["CreateUserName"].ToString() : string.Empty;
                    info.DisableReason = result.Rows[i]["DisableReason"] != DBNull.Value ? result.Rows[i]["DisableReason"].ToString() : string.Empty;
                    info.DisableTime = result.Rows[i]["DisableTime"] != DBNull.Value ? (DateTime)result.Rows[i]["DisableTime"] : DateTime.MinValue;
                    info.DisableUsername = result.Rows[i]["DisableUsername"] != DBNull.Value ? result.Rows[i]["DisableUsername"].ToString() : string.Empty;
                    info.GameServerCode = result.Rows[i]["GameServerCode"] != DBNull.Value ? result.Rows[i]["GameServerCode"].ToString() : string.Empty;
                    info.Guid = result.Rows[i]["Guid"] != DBNull.Value ? (Guid)result.Rows[i]["Guid"] : Guid.Empty;
                    info.GuidGameAccount = result.Rows[i]["GuidGameAccount"] != DBNull.Value ? (Guid)result.Rows[i]["GuidGameAccount"] : Guid.Empty;
                    info.AccountStatus = result.Rows[i]["AccountStatus"] != DBNull.Value ? (int)result.Rows[i]["AccountStatus"] : 0;
                    // StoragePriceAvg and StorageValue are unboxed with (decimal) here, so the
                    // view's columns must be decimal. The part mappers above parse these values
                    // through Convert instead.
                    info.StoragePriceAvg = result.Rows[i]["StoragePriceAvg"] != DBNull.Value ? (decimal)result.Rows[i]["StoragePriceAvg"] : 0;
                    info.PartStatus = result.Rows[i]["PartStatus"] != DBNull.Value ? (int)result.Rows[i]["PartStatus"] : 0;
                    info.StorageValue = result.Rows[i]["StorageValue"] != DBNull.Value ? (decimal)result.Rows[i]["StorageValue"] : 0;
                    info.IsB2B = result.Rows[i]["IsB2B"] != DBNull.Value ? (int)result.Rows[i]["IsB2B"] : 0;

                    lists.Add(info);
                }
                return lists;
            }
        }

        /// <summary>
        /// 根据gameservercode查询服库存数据
        /// </summary>
        /// <param name="gameservercode"></param>
        /// <returns></returns>
        public static GameAccountPartInfo GetSotrageValueByServerCode(string gameservercode)
        {
            // A null or empty code returns null. Otherwise the DAL builds and returns the entity
            // itself.
            if (string.IsNullOrEmpty(gameservercode))
                return null;
            return DAL.Storage.GetStorageValueByServerCode(gameservercode);

        }

        
        public static Dictionary<string, decimal> GetHeFeiStorageValue()
        {
            // The result is null when the DAL gives no table or a table with no rows.
            DataTable dt = DAL.Storage.GetHeFeiStorageValue();
            if (dt == null || dt.Rows.Count == 0)
                return null;
            Dictionary<string, decimal> ht = new Dictionary<string, decimal>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A DBNull server code becomes the empty string key.
                string gameservercode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                // sumstorage is unboxed with (decimal), so the column must come back as decimal.
                decimal sumstorage = dt.Rows[i]["sumstorage"] != DBNull.Value ? (decimal)dt.Rows[i]["sumstorage"] : 0;
                // The trimmed code is checked as the key, and a row whose trimmed code is already
                // present is skipped. For example, rows ("A1", 5) then ("A1", 7) give {A1: 5}.
                if (!ht.ContainsKey(gameservercode.Trim()))
                {
                    ht.Add(gameservercode, sumstorage);
                }
            }
            return ht;
        }
    } 
}
