/*
 * Prices level-based PL orders and manages the game and level configuration behind them, with
 * storage handled by PLProduct. GetPrice chooses between two paths. With a level config it uses
 * GetLevelPrice, which charges hours outside the ordered range at a reduced rate. Without one it
 * sums the overlapping level brackets and may reprice them with the game config's hourly rule.
 * Both paths turn hours into whole days rounded up and can raise the price to a caller's minimum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using static BLL.DAL;
using Model;
using Entity;

namespace BLL.PL
{
	/// <summary>
	/// Level
	/// </summary>
	public partial class Product
	{

		public class Level
		{
			#region 获取游戏等级信息

			/// <summary>
			/// 获取衡量代练等级的说明信息
			/// </summary>
			/// <param name="websitemark">网站标识</param>
			/// <param name="gamecode">代练游戏标识</param>
			/// <returns></returns>
			public static PLLevelDescribe GetDescribe(string websitemark, string gamecode)
			{
				// A null or empty website or game returns null, as does a result with no first
				// row.
				if (websitemark == null || gamecode == null || websitemark == "" || gamecode == "") return null;
				DataSet dsLevelDescribe = PLProduct.GetLevelDescribe(websitemark, gamecode);
				if (dsLevelDescribe == null || dsLevelDescribe.Tables.Count <= 0 || dsLevelDescribe.Tables[0].Rows.Count <= 0) return null;
				DataRow dr = dsLevelDescribe.Tables[0].Rows[0];
				try
				{
					// Only the first row is used. If any column is DBNull or can't be converted,
					// the exception is caught and null is returned.
					bool r_charclass = Convert.ToBoolean(dr["R_charclass"]);
					int startlevel = Convert.ToInt32(dr["startlevel"]);
					int plstartlevel = Convert.ToInt32(dr["plstartlevel"]);
					int endlevel = Convert.ToInt32(dr["endlevel"]);
					return new PLLevelDescribe(r_charclass, startlevel, plstartlevel, endlevel);
				}
				catch (Exception)
				{
					return null;
				}
			}

			/// <summary>
			/// 获取订单中游戏商品信息(价格,时间)
			/// </summary>
			/// <param name="websitemark"></param>
			/// <param name="gamecode"></param>
			/// <param name="charclassguid"></param>
			/// <param name="startlevel"></param>
			/// <param name="endlevel"></param>
			/// <returns></returns>
			public static PLOrderProductInfo GetPrice(string websitemark, string gamecode, Guid charclassguid, int startlevel, int endlevel)
			{
				// Only the first level config is used. When one exists the bracket rules below are
				// skipped entirely and the floor passed is 0.
				IList<PLLevelConfig> configlist = GetPLLevelConfigList(websitemark, gamecode);
				if (configlist != null && configlist.Count > 0)
				{
					return GetLevelPrice(configlist[0], websitemark, gamecode, charclassguid, startlevel, endlevel,0);
				}
				else
				{
					// An empty Guid adds no profession filter in GetList, and no brackets at all
					// gives null.
					IList<PLGameLevel> mylist = GetList(websitemark, gamecode, charclassguid);
					if (mylist == null || mylist.Count <= 0) return null;
					string itemtype = "Level";
					string itemname = startlevel + " to " + endlevel;
					decimal itemprice = 0;
					decimal itemtime = 0;
					for (int i = 0; i < mylist.Count; i++)
					{
						// A bracket is skipped when it lies wholly below the start or wholly above
						// the end; any overlap adds its full price and time. With brackets 1-10,
						// 10-20 and 20-30, start 12 and end 25: 1-10 is skipped (12 > 1 and 12 >=
						// 10), and 10-20 and 20-30 are both counted in full.
						if ((startlevel > mylist[i].LevelBegin && startlevel >= mylist[i].LevelEnd) || (endlevel <= mylist[i].LevelBegin && endlevel < mylist[i].LevelEnd))
						{
							continue;
						}
						itemprice += mylist[i].LevelLPrice;
						itemtime += mylist[i].LevelTime;
					}
					// Only the first game config is used. With none, or with a LoseHour of 0 or
					// less, the summed bracket prices stand.
					IList<PLGameConfig> GameConfigList = GetPLGameConfigList(websitemark, gamecode);
					if (GameConfigList != null && GameConfigList.Count > 0)
					{
						int losehour = GameConfigList[0].LoseHour;
						if (losehour > 0)
						{
							decimal levelPrice = GameConfigList[0].LevelPrice;
							// With a positive LevelPrice, the price becomes the hours rounded up
							// to whole LoseHour blocks, times LevelPrice. For example, 50 hours
							// with LoseHour 8 and LevelPrice 10 gives 7 blocks (6 full plus a
							// remainder of 2), so 70.
							if (losehour > 0 && levelPrice > 0)
								itemprice = ((int)(itemtime / losehour) + ((itemtime % losehour) > 0 ? 1 : 0)) * levelPrice;
							// The minimum is 24 hours at the block rate: LevelPrice 10 and
							// LoseHour 8 give 10 / 8 * 24 = 30, so any lower price is raised to
							// 30. With LevelPrice 0 this minimum is 0.
							decimal lessPrice = levelPrice / losehour * 24;
							if (itemprice < lessPrice)
								itemprice = lessPrice;
						}
					}
					// Hours become whole days rounded up, so 50 hours gives 2 + 1 = 3 and 48 gives
					// exactly 2.
					itemtime = (int)(itemtime / 24) + ((itemtime % 24) > 0 ? 1 : 0);
					return new PLOrderProductInfo(itemtype, itemname, itemprice, itemtime, 2);
				}
			}

			/// <summary>
			/// 获取订单中游戏商品信息(价格,时间), 加入最低价格
			/// </summary>
			/// <param name="websitemark"></param>
			/// <param name="gamecode"></param>
			/// <param name="charclassguid"></param>
			/// <param name="startlevel"></param>
			/// <param name="endlevel"></param>
			/// <returns></returns>
			public static PLOrderProductInfo GetPrice(string websitemark, string gamecode, Guid charclassguid, int startlevel, int endlevel,decimal lowestPrice)
			{
				// Same as the five-argument overload, except that lowestPrice goes to
				// GetLevelPrice and is applied as a floor on the bracket path.
				IList<PLLevelConfig> configlist = GetPLLevelConfigList(websitemark, gamecode);
				if (configlist != null && configlist.Count > 0)
				{
					return GetLevelPrice(configlist[0], websitemark, gamecode, charclassguid, startlevel, endlevel, lowestPrice);
				}
				else
				{
					IList<PLGameLevel> mylist = GetList(websitemark, gamecode, charclassguid);
					if (mylist == null || mylist.Count <= 0) return null;
					string itemtype = "Level";
					string itemname = startlevel + " to " + endlevel;
					decimal itemprice = 0;
					decimal itemtime = 0;
					for (int i = 0; i < mylist.Count; i++)
					{
						if ((startlevel > mylist[i].LevelBegin && startlevel >= mylist[i].LevelEnd) || (endlevel <= mylist[i].LevelBegin && endlevel < mylist[i].LevelEnd))
						{
							continue;
						}
						itemprice += mylist[i].LevelLPrice;
						itemtime += mylist[i].LevelTime;
					}
					IList<PLGameConfig> GameConfigList = GetPLGameConfigList(websitemark, gamecode);
					if (GameConfigList != null && GameConfigList.Count > 0)
					{
						int losehour = GameConfigList[0].LoseHour;
						if (losehour > 0)
						{
							decimal levelPrice = GameConfigList[0].LevelPrice;
							if (losehour > 0 && levelPrice > 0)
								itemprice = ((int)(itemtime / losehour) + ((itemtime % losehour) > 0 ? 1 : 0)) * levelPrice;
							decimal lessPrice = levelPrice / losehour * 24;
							if (itemprice < lessPrice)
								itemprice = lessPrice;
						}
					}
					itemtime = (int)(itemtime / 24) + ((itemtime % 24) > 0 ? 1 : 0);
					// The caller's floor is applied after the LoseHour rule, so it can only raise
					// the price, never lower it.
					itemprice = itemprice < lowestPrice ? lowestPrice : itemprice;
					return new PLOrderProductInfo(itemtype, itemname, itemprice, itemtime, 2);
				}
			}

			#region 按等级配置获取价格方法

			/// <summary>
			/// 获取订单中游戏商品信息(价格,时间)
			/// 差别在于添加了levelconfig的倍率算法
			/// </summary>
			/// <param name="config">levelconfig配置文件</param>
			/// <param name="websitemark"></param>
			/// <param name="gamecode"></param>
			/// <param name="charclassguid"></param>
			/// <param name="startlevel"></param>
			/// <param name="endlevel"></param>
			/// <returns></returns>
			public static PLOrderProductInfo GetLevelPrice(PLLevelConfig config, string websitemark, string gamecode, Guid charclassguid, int startlevel, int endlevel, decimal lowestPrice)
			{
				// A null config is looked up again from the website and game, and the first row is
				// taken.
				if (config == null)
				{
					IList<PLLevelConfig> configlist = GetPLLevelConfigList(websitemark, gamecode);
					if (configlist != null && configlist.Count > 0) config = configlist[0];
				}
				// Without a config, or with one whose Guid is empty, null is returned before any
				// bracket query.
				if (config == null || config.Guid == Guid.Empty) return null;
				IList<PLGameLevel> mylist = GetList(websitemark, gamecode, charclassguid);
				if (mylist == null || mylist.Count <= 0) return null;
				string itemtype = "Level";
				string itemname = startlevel + " to " + endlevel;
				decimal itemprice = 0;
				decimal itemtime = 0;
				// Holds the hours of every bracket for the profession, in range or not; its
				// difference from itemtime is the part priced with PriceRate.
				decimal itemtime_all = 0;
				for (int i = 0; i < mylist.Count; i++)
				{
					// The total is added before the skip test, so skipped brackets still count
					// toward it.
					itemtime_all += mylist[i].LevelTime;
					if ((startlevel > mylist[i].LevelBegin && startlevel >= mylist[i].LevelEnd) || (endlevel <= mylist[i].LevelBegin && endlevel < mylist[i].LevelEnd))
					{
						continue;
					}
					itemtime += mylist[i].LevelTime;
				}
				// Hours outside the order cost rate * PriceRate and hours inside cost the plain
				// rate, where rate = LevelPrice / LoseHour. Example: 100 total hours, 40 in range,
				// LevelPrice 10, LoseHour 2, PriceRate 0.5 gives 60*5*0.5 + 40*5 = 350. A LoseHour
				// of 0 or less leaves the price at 0 before the lowestPrice floor.
				if (config.LoseHour > 0)
					itemprice = (itemtime_all - itemtime) * (config.LevelPrice / config.LoseHour) * config.PriceRate + itemtime * (config.LevelPrice / config.LoseHour);
				// Days come from the in-range hours only, rounded up, so 40 hours gives 1 + 1 = 2
				// days.
				itemtime = (int)(itemtime / 24) + ((itemtime % 24) > 0 ? 1 : 0);
				// lowestPrice acts as a floor; the five-argument GetPrice passes 0.
				itemprice = itemprice < lowestPrice ? lowestPrice : itemprice;
				return new PLOrderProductInfo(itemtype, itemname, itemprice, itemtime, 2);
			}

			#endregion

			/// <summary>
			/// 更新游戏代练价格
			/// </summary>
			/// <param name="websitemark"></param>
			/// <param name="gamecode"></param>
			/// <param name="professionguid">职业Guid</param>
			/// <param name="setlist">游戏等级赏格</param>
			/// <param name="user"></param>
			/// <returns></returns>
			public static bool Set(string websitemark, string gamecode, Guid professionguid, IList<PLGameLevel> setlist, SysUser user)
			{
				return PLProduct.LevelSet(websitemark, gamecode, professionguid, setlist);
			}

			/// <summary>
			/// 获得游戏代练价格列表
			/// </summary>
			/// <param name="websitemark">网站标识</param>
			/// <param name="gamecode">游戏代练标识</param>
			/// <returns>游戏代练价格列表</returns>
			public static IList<PLGameLevel> GetList(string websitemark, string gamecode, Guid professionguid)
			{
				IList<PLGameLevel> gamelevels = new List<PLGameLevel>();
				Hashtable ht = new Hashtable();
				// A null or empty website or game, or an empty profession Guid, adds no filter for
				// that column.
				if (websitemark != string.Empty && websitemark != null) ht.Add(ARule.PLGameLevel.websitemark, websitemark);
				if (gamecode != string.Empty && gamecode != null) ht.Add(ARule.PLGameLevel.gamecode, gamecode);
				if (professionguid != Guid.Empty) ht.Add(ARule.PLGameLevel.professionguid, professionguid);
				DataSet ds = PLProduct.SelectPLGameLevelList(ht);
				if (ds == null || ds.Tables.Count <= 0) return gamelevels;
				DataTable dt = ds.Tables[0];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLGameLevel gamelevel = new PLGameLevel();
					gamelevel.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
					gamelevel.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					gamelevel.GuidProfession = dt.Rows[i]["GuidProfession"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidProfession"] : Guid.Empty;
					gamelevel.LevelBegin = dt.Rows[i]["LevelBegin"] != DBNull.Value ? (int)dt.Rows[i]["LevelBegin"] : 0;
					gamelevel.LevelEnd = dt.Rows[i]["LevelEnd"] != DBNull.Value ? (int)dt.Rows[i]["LevelEnd"] : 0;
					// LevelLPrice and LevelTime are converted to decimal through their string
					// form, while the level bounds are unboxed as int.
					gamelevel.LevelLPrice = dt.Rows[i]["LevelLPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["LevelLPrice"].ToString()) : 0;
					gamelevel.LevelTime = dt.Rows[i]["LevelTime"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["LevelTime"].ToString()) : 0;
					gamelevel.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
					gamelevels.Add(gamelevel);
				}
				dt.Dispose();
				ds.Dispose();
				return gamelevels;
			}

			/// <summary>
			/// 添加游戏配置
			/// </summary>
			/// <param name="info"></param>
			/// <returns></returns>
			public static bool PLGameConfigAdd(PLGameConfig info)
			{
				if (info == null) return false;
				return PLProduct.InsertPLGameConfig(info);
			}

			/// <summary>
			/// 修改游戏配置
			/// </summary>
			/// <param name="info"></param>
			/// <returns></returns>
			public static bool PLGameConfigUpdata(PLGameConfig info)
			{
				if (info == null) return false;
				Hashtable ht = new Hashtable();
				// The update sets game code, level price, lose hour and website mark by the
				// config's Guid; LevelType is not part of it.
				ht.Add(ARule.PLGameConfig.gamecode, info.GameCode);
				ht.Add(ARule.PLGameConfig.levelprice, info.LevelPrice);
				ht.Add(ARule.PLGameConfig.losehour, info.LoseHour);
				ht.Add(ARule.PLGameConfig.websitemark, info.WebSiteMark);
				return PLProduct.UpdatePLGameConfig(ht, info.Guid);
			}

			/// <summary>
			/// 删除游戏配置
			/// </summary>
			/// <param name="infoguid"></param>
			/// <returns></returns>
			public static bool PLGameConfigDelete(Guid infoguid)
			{
				if (infoguid == Guid.Empty) return false;
				return PLProduct.DeletePLGameConfig(infoguid);
			}

			/// <summary>
			/// 获取游戏配置列表
			/// </summary>
			/// <param name="sitemark"></param>
			/// <param name="gamecode"></param>
			/// <returns></returns>
			public static List<PLGameConfig> GetPLGameConfigList(string sitemark, string gamecode)
			{
				Hashtable ht = new Hashtable();
				// Only an empty string skips a filter here. A null sitemark is added as a null
				// value, and gamecode must not be null because Contains is called on it.
				if (sitemark != string.Empty)
				{
					ht.Add(ARule.PLGameConfig.websitemark, sitemark);
				}
				if (gamecode != string.Empty)
				{
					// A gamecode containing a comma, such as a,b, is sent under the gamecodelist
					// key instead of gamecode.
					if (!gamecode.Contains(","))
						ht.Add(ARule.PLGameConfig.gamecode, gamecode);
					else
						ht.Add(ARule.PLGameConfig.gamecodelist, gamecode);
				}

				DataSet ds = PLProduct.SelectPLGameConfigList(ht);
				// No DataSet or table gives null, not an empty list; GetPrice checks for both.
				if (ds == null || ds.Tables == null || ds.Tables.Count <= 0) return null;
				DataTable dt = ds.Tables[0];
				List<PLGameConfig> configlist = new List<PLGameConfig>();
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLGameConfig config = new PLGameConfig();
					config.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					config.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
					config.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
					// LevelPrice is unboxed straight to decimal and LoseHour and LevelType to int,
					// so the columns must hold exactly those types.
					config.LevelPrice = dt.Rows[i]["LevelPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["LevelPrice"] : 0;
					config.LoseHour = dt.Rows[i]["LoseHour"] != DBNull.Value ? (int)dt.Rows[i]["LoseHour"] : 0;
					config.LevelType = dt.Rows[i]["LevelType"] != DBNull.Value ? (int)dt.Rows[i]["LevelType"] : 0;
					configlist.Add(config);
				}
				return configlist;
			}

			/// <summary>
			/// 添加等级配置
			/// </summary>
			/// <param name="info"></param>
			/// <returns></returns>
			public static bool PLLevelConfigAdd(PLLevelConfig info)
			{
				if (info == null) return false;
				return PLProduct.InsertPLLevelConfig(info);
			}

			/// <summary>
			/// 修改等级配置
			/// </summary>
			/// <param name="info"></param>
			/// <returns></returns>
			public static bool PLLevelConfigUpdata(PLLevelConfig info)
			{
				if (info == null) return false;
				Hashtable ht = new Hashtable();
				ht.Add(ARule.PLLevelConfig.gamecode, info.GameCode);
				ht.Add(ARule.PLLevelConfig.levelprice, info.LevelPrice);
				ht.Add(ARule.PLLevelConfig.losehour, info.LoseHour);
				ht.Add(ARule.PLLevelConfig.websitemark, info.WebSiteMark);
				// Unlike the game config update, PriceRate is also written here.
				ht.Add(ARule.PLLevelConfig.pricerate, info.PriceRate);
				return PLProduct.UpdatePLLevelConfig(ht, info.Guid);
			}

			/// <summary>
			/// 删除等级配置
			/// </summary>
			/// <param name="infoguid"></param>
			/// <returns></returns>
			public static bool PLLevelConfigDelete(Guid infoguid)
			{
				if (infoguid == Guid.Empty) return false;
				return PLProduct.DeletePLLevelConfig(infoguid);
			}

			/// <summary>
			/// 获取等级配置列表
			/// </summary>
			/// <param name="sitemark"></param>
			/// <param name="gamecode"></param>
			/// <returns></returns>
			public static List<PLLevelConfig> GetPLLevelConfigList(string sitemark, string gamecode)
			{
				Hashtable ht = new Hashtable();
				// Empty strings skip a filter but null values do not. GetPrice and GetLevelPrice
				// use only the first row returned.
				if (sitemark != string.Empty)
				{
					ht.Add(ARule.PLLevelConfig.websitemark, sitemark);
				}
				if (gamecode != string.Empty)
				{
					ht.Add(ARule.PLLevelConfig.gamecode, gamecode);
				}
				DataSet ds = PLProduct.SelectPLLevelConfigList(ht);
				if (ds == null || ds.Tables == null || ds.Tables.Count <= 0) return null;
				DataTable dt = ds.Tables[0];
				List<PLLevelConfig> configlist = new List<PLLevelConfig>();
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					PLLevelConfig config = new PLLevelConfig();
					config.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
					config.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
					config.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
					config.LevelPrice = dt.Rows[i]["LevelPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["LevelPrice"] : 0;
					config.LoseHour = dt.Rows[i]["LoseHour"] != DBNull.Value ? (int)dt.Rows[i]["LoseHour"] : 0;
					config.LevelType = dt.Rows[i]["LevelType"] != DBNull.Value ? (int)dt.Rows[i]["LevelType"] : 0;
					// PriceRate is unboxed straight to decimal, so the column must hold a decimal
					// value.
					config.PriceRate = dt.Rows[i]["PriceRate"] != DBNull.Value ? (decimal)dt.Rows[i]["PriceRate"] : 0;
					configlist.Add(config);
				}
				return configlist;
			}

			#region 拷贝配置和价格

			/// <summary>
			/// 拷贝等级赏格与其配置
			/// </summary>
			/// <param name="dic">游戏配置、等级配置与等级赏金</param>
			/// <returns></returns>
			public static bool PLGameLevelConfPriceCopy(Dictionary<string, object> dic)
			{
				IList<PLGameConfig> plGameConfig = null;
				IList<PLLevelConfig> plLevelConfig = null;
				IList<PLGameLevel> list = null;
				// A null dictionary gives false. A missing key leaves its list null for PLProduct,
				// and a value of another type makes the cast throw.
				if (dic == null) return false;
				if (dic.ContainsKey("PLGameConfig")) plGameConfig = (IList<PLGameConfig>)dic["PLGameConfig"];
				if (dic.ContainsKey("PLLevelConfig")) plLevelConfig = (IList<PLLevelConfig>)dic["PLLevelConfig"];
				if (dic.ContainsKey("PLGameLevel")) list = (IList<PLGameLevel>)dic["PLGameLevel"];
				return PLProduct.AddPLProductAndPrice_JS(plGameConfig, plLevelConfig, list);
			}
			#endregion

			#endregion
		}
	}
}
