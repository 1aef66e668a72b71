/*
 * Manages games, game servers and game professions, with one cached instance exposed through Value
 * and every other member except GetGameServerExtendList being static. Add and edit methods write
 * to the database through DAL.SysGameAndServer first, and mirror the change into CacheManager only
 * when the write returns true and Common.RunAtForm is set. List methods for games and servers read
 * CacheManager rather than the database, and the server lists filter on the first three characters
 * of each server Code. The value-summary methods turn a DAL DataSet or DataTable into a dictionary
 * keyed by game server code.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DALFactory;
using System.Data;
using Model.Sys;
using System.Runtime.Remoting;
using Entity;
using PLCommon;
using IDAL;
using Model;


namespace BLL.Sys
{
    /// <summary>
    /// 游戏
    /// 继承业务接口类
    /// 序列化
    /// </summary>
    [Serializable]
    public class Game : IBusiness.RemotingObject, IBusiness.Sys.IGame
    {
        /// <summary>
        /// Backing field for Value; it stays null until Value is first read.
        /// </summary>
        private static Game _Value;
        public static Game Value
        {
            get
            {
                // The instance is created on first access and reused afterwards, so every caller
                // of Value shares one object.
                if (_Value == null)
                    _Value = new Game();

                return _Value;
            }
        }

        /// <summary>
        /// 增加游戏
        /// </summary>
        /// <param name="gameinfo"></param>
        /// <returns></returns>
        public static bool GameAdd(GameInfo gameinfo, SysUser user)
        {
            // The database insert decides the result, and the cache is touched only after it
            // succeeds, so a failed insert leaves CacheManager unchanged.
            if (DAL.SysGameAndServer.InsertGameInfo(gameinfo))
            {

                // With Common.RunAtForm false, the new game is written to the database but is not
                // added to CacheManager.GameInfoList, so GetGameList will not show it until the
                // cache is refilled elsewhere.
                if (Common.RunAtForm) CacheManager.GameInsert(gameinfo);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 编辑游戏
        /// </summary>
        /// <param name="gameinfo"></param>
        /// <returns></returns>
        public static bool GameEdit(GameInfo gameinfo)
        {
            //要修改的数值
            Hashtable updateFields = new Hashtable();
            // Keys are column identifiers from Model.ARule.GameInfo, and each maps to the new
            // value. Hashtable.Add throws on a repeated key, so each column can appear only once.
            // The row to change is chosen by gameinfo.Guid, and columns not listed here are left
            // untouched.
            updateFields.Add(Model.ARule.GameInfo.GameCoinMark, gameinfo.GameCoinMark);
            updateFields.Add(Model.ARule.GameInfo.GameCoinUnit, gameinfo.GameCoinUnit);
            updateFields.Add(Model.ARule.GameInfo.GameIndex, gameinfo.GameIndex);
            updateFields.Add(Model.ARule.GameInfo.GameNameMain, gameinfo.GameNameMain);
            updateFields.Add(Model.ARule.GameInfo.GameNameMicro, gameinfo.GameNameMicro);
            updateFields.Add(Model.ARule.GameInfo.GameNameOther, gameinfo.GameNameOther);
            updateFields.Add(Model.ARule.GameInfo.GameStatus, gameinfo.GameStatus);
            //where字段
            if (DAL.SysGameAndServer.UpdateGameInfo(updateFields, gameinfo.Guid))
            {

                // The cache copy is updated only after the database update reports success and
                // only when Common.RunAtForm is set.
                if (Common.RunAtForm) CacheManager.GameUpdate(gameinfo);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 查询游戏列表
        /// </summary>
        /// <returns></returns>
        public static IList<GameInfo> GetGameList()
        {
            // Reads the game list from CacheManager, not the database, so it reflects only what
            // the cache holds.
            return CacheManager.GameInfoList;
        }

        public static IList<GameInfo> GetGameList(GameInfo gameInfo)
        {
            return CacheManager.GameInfoList;
        }


        public static IList<Entity.Game> GetGameNodeList()
        {
            return CacheManager.GameNodeList;
        }

        /// <summary>
        /// 增加游戏服
        /// </summary>
        /// <param name="gameserver"></param>
        /// <returns></returns>
        public static bool GameServerAdd(GameServerInfo gameserver)
        {
            
            //获取代码
            gameserver.ItemID = DAL.SysGameAndServer.GetGameServerID();
            //添加
            if (DAL.SysGameAndServer.InsertGameServerInfo(gameserver))
            {

                // ItemID was filled from DAL.SysGameAndServer.GetGameServerID before the insert,
                // so both the stored row and the cached object carry that generated ID.
                if (Common.RunAtForm) CacheManager.GameServerInsert(gameserver);

                return true;
            }

            return false;
        }

        /// <summary>
        /// 编辑游戏服
        /// </summary>
        /// <param name="gameserver"></param>
        /// <returns></returns>
        public static bool GameServerEdit(GameServerInfo gameserver)
        {
            //要修改的数值
            Hashtable updateFields = new Hashtable();
            // Code is among the updated columns, so editing a server can change its
            // three-character prefix and move it to a different game in GetGameServerList and
            // GetGameServerListForSite.
            updateFields.Add(Model.ARule.GameServerInfo.ServerNameMain, gameserver.ServerNameMain);
            updateFields.Add(Model.ARule.GameServerInfo.ServerNameOther, gameserver.ServerNameOther);
            updateFields.Add(Model.ARule.GameServerInfo.ServerStatus, gameserver.ServerStatus);
            updateFields.Add(Model.ARule.GameServerInfo.Code, gameserver.Code); //修改区服代码
            //where字段
            if (DAL.SysGameAndServer.UpdateGameServerInfo(updateFields, gameserver.Guid))
            {

                if (Common.RunAtForm) CacheManager.GameServerUpdate(gameserver);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 查询游戏服列表
        /// </summary>
        /// <returns></returns>
        public static IList<GameServerInfo> GetGameServerList(string gamecode)
        {
            // A new list is built, so callers receive only the matching servers, in the cache's
            // order.
            IList<GameServerInfo> serverinfolist = new List<GameServerInfo>();

            IList<GameServerInfo> gameserverinfolist = CacheManager.GameServerList;
            for (int i = 0; i < gameserverinfolist.Count; i++)
            {
                // A server matches when the first three characters of its Code equal gamecode
                // exactly, with case-sensitive ordinal string equality; for example, Code "ABC001"
                // matches gamecode "ABC". A Code shorter than three characters makes Substring
                // throw here, and nothing in this method catches it.
                if (gameserverinfolist[i].Code.Substring(0, 3) == gamecode)
                    serverinfolist.Add(gameserverinfolist[i]);
            }

            return serverinfolist;
        }

        /// <summary>
        /// 查询网站可用的游戏服列表
        /// </summary>
        /// <returns></returns>
        public static IList<GameServerInfo> GetGameServerListForSite(string gamecode)
        {
            IList<GameServerInfo> serverinfolist = new List<GameServerInfo>();

            IList<GameServerInfo> gameserverinfolist = CacheManager.GameServerList;
            for (int i = 0; i < gameserverinfolist.Count; i++)
            {
                // The try block covers each entry separately, so a server whose Code is null or
                // shorter than three characters is skipped and the loop continues.
                try
                {
                    // Besides the three-character prefix match, only servers with ServerStatus
                    // equal to 1 are returned.
                    if (gameserverinfolist[i].Code.Substring(0, 3) == gamecode && gameserverinfolist[i].ServerStatus == 1)
                        serverinfolist.Add(gameserverinfolist[i]);
                }
                catch
                {
                }
            }

            return serverinfolist;
        }

        public static bool GetGameServerLists(string gameCode)
        {
            IList<GameServerInfo> serverinfolist = new List<GameServerInfo>();
            Hashtable table = new Hashtable();
            // The Code filter is added only for a non-empty gameCode. A null gameCode is not equal
            // to "" and is therefore added as the filter value.
            if (gameCode != "")
            {
                table.Add(Model.ARule.GameServerInfo.Code, gameCode);
            }

            DataSet ds = DAL.SysGameAndServer.SelectGameServerInfoLists(table);
            // Returns true only when the first table of the result has at least one row; a null
            // DataSet or a DataSet with no tables gives false.
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    return true;
                }
                else 
                {
                    return false;
                }
            }
            return false;



        }

        public static IList<GameServerInfo> GetGameServerList()
        {
            IList<GameServerInfo> serverinfolist = new List<GameServerInfo>();

            // Returns the cached server list unfiltered.
            IList<GameServerInfo> gameserverinfolist = CacheManager.GameServerList;

            return gameserverinfolist;
        }

        /// <summary>
        /// Unlike the other members this is an instance method, so callers reach it through Value
        /// or another instance.
        /// </summary>
        public IList<ServerExtendInfo> GetGameServerExtendList()
        {
            return CacheManager.GameServerExtendList;
        }

        /// <summary>
        /// 从游戏服代码获总价值
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, decimal> GetStockOrderValueFromServerCode(int[] state)
        {
            // Builds a map from GameServerCode to StockValue for the given states. A DBNull code
            // becomes an empty string and a DBNull value becomes 0. Dictionary.Add throws if two
            // rows share a code, and the (decimal) cast requires the column to hold decimal
            // values. An empty or missing result returns null, not an empty dictionary.
            DataSet ds = DAL.StockAnalyse.SelectStockOrderValueFromServerCode(state);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                Dictionary<string, decimal> dic = new Dictionary<string, decimal>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string servercode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                    decimal value = dt.Rows[i]["StockValue"] != DBNull.Value ? (decimal)dt.Rows[i]["StockValue"] : 0;
                    dic.Add(servercode, value);
                }
                return dic;
            }
            return null;
        }

        ///<summary>
        /// 从游戏服代码获总价值
        ///</summary>
        ///<returns></returns>
        public static Dictionary<string, decimal> GetSaleOrderValueFromServerCode(int state)
        {
            // Same mapping as the stock method, but it reads TotalValue from the DataTable
            // returned by SaleOrderOperation.Value for a single state. It also returns null when
            // there are no rows.
            DataTable dt = SQLServerImp.SaleOrderOperation.Value.GetSaleOrderTotalValueFormGameCode(state);
            if (dt != null && dt.Rows.Count > 0)
            {
                Dictionary<string, decimal> dic = new Dictionary<string, decimal>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string servercode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                    decimal value = dt.Rows[i]["TotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["TotalValue"] : 0;
                    dic.Add(servercode, value);
                }
                return dic;
            }
            return null;
        }
        ///<summary>
        /// 从游戏服代码查出库存中剩余的游戏币
        ///</summary>
        ///<returns></returns>
        public static Dictionary<string, decimal> GetStorageValueFromGameServerCode()
        {
            // Maps GameServerCode to StorageValue with the same DBNull defaults. Duplicate codes
            // throw, and an empty result returns null.
            DataSet ds = DAL.Storage.SelectStorageValueFromGameServerCode();
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                Dictionary<string, decimal> dic = new Dictionary<string, decimal>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string servercode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                    decimal value = dt.Rows[i]["StorageValue"] != DBNull.Value ? (decimal)dt.Rows[i]["StorageValue"] : 0;
                    dic.Add(servercode, value);
                }
                return dic;
            }
            return null;
        }

        ///<summary>
        ///查询游戏职业的信息
        ///</summary>
        ///<returns></returns>
        public static List<PLGameProfession> GetGameProfessionList(string gamecode)
        {
            DataSet ds = DAL.SysGameAndServer.SelectGameProfessionList(gamecode);
            // Unlike the value methods, an existing but empty first table yields an empty list
            // here; only a null DataSet or one with no tables returns null.
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                List<PLGameProfession> infolist = new List<PLGameProfession>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    PLGameProfession infos = new PLGameProfession();
                    // Each column falls back to Guid.Empty or an empty string when DBNull, so no
                    // field of the result is left null by a missing value.
                    infos.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    infos.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
                    infos.ProfessionName = dt.Rows[i]["ProfessionName"] != DBNull.Value ? dt.Rows[i]["ProfessionName"].ToString() : string.Empty;
                    infolist.Add(infos);
                }

                // Sorts by ProfessionName with culture-sensitive string.Compare, so "Archer" comes
                // before "Mage"; empty names from DBNull rows sort first.
                infolist.Sort((x, y) => string.Compare(x.ProfessionName, y.ProfessionName));
               
                return infolist;
            }
            return null;
        }

        public static bool AddGameProfessionInfo(PLGameProfession info)
        {
            return DAL.SysGameAndServer.AddGameProfessionInfo(info);
        }

        public static bool UpdataGameProfessionInfo(PLGameProfession info)
        {
            // Only Guid and ProfessionName reach the DAL, so GameCode cannot be changed through
            // this method.
            return DAL.SysGameAndServer.UpdataGameProfessionInfo(info.Guid,info.ProfessionName);
        }

        public static bool DeleteGameProfessionInfo(Guid infoguid)
        {
            return DAL.SysGameAndServer.DeleteGameProfessionInfo(infoguid);
                
        }

        public static bool UpdateRoleByGameServerCode(string gameservercode, Dictionary<Guid, string> roleinfo)
        {
            // Collects the distinct Guid keys of roleinfo in key order. Only these Guids are
            // passed to the DAL, and the string values of the dictionary are not used. A null
            // roleinfo throws when Keys is read.
            List<Guid> gameservercodeguids = new List<Guid>();
            Dictionary<Guid, string>.KeyCollection keycollation = roleinfo.Keys;
            foreach (Guid guid in keycollation)
            {
                if (!gameservercodeguids.Contains(guid))
                {
                    gameservercodeguids.Add(guid);
                }
            }
            return DAL.SysUserManage.UpdateRoleByGameServerCode(gameservercode,gameservercodeguids);
        }
    }
}
