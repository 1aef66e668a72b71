/*
 * Business-layer report methods that stand between callers and the DAL.Report and DAL.Saleanalyse
 * data classes. Most methods narrow the requested game servers and web sites to those the operator
 * (SysUser) holds, using Common.UserGameServerFilter and Common.UserWebSiteFilter or the
 * operator's GameAndServerList and WebSiteMarkList. The narrowed lists are either written back
 * into the caller's Hashtable or passed next to the argument dictionary, and then the matching DAL
 * query runs. Many methods return null as soon as a filter leaves nothing, so callers must read
 * null as "no permitted data". Some methods also map the returned DataTable onto view entities or
 * regroup rows by a time prefix, site or server code before returning.
 */
namespace BLL.Sys
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Configuration;
	using IBusiness.Sys;
	using Entity;
	using Model;
	using Arguments;
	using static Arguments.Named;
	using Arguments.Web;

	/// <summary>
	/// Serializable remoting object behind IReport; every member except
	/// GetTheOldAndNewClientAnalyse is static, and Value hands out one shared instance for that
	/// instance member.
	/// </summary>
	[Serializable]
	public class Report : IBusiness.RemotingObject, IBusiness.Sys.IReport
	{
		/// <summary>
		/// Backing field for Value; it stays null until Value is first read.
		/// </summary>
		private static Report _Value;

		public static Report Value
		{
			get
			{
				// The instance is created on the first read, and every later read returns that
				// same object.
				if (_Value == null) _Value = new Report();
				return _Value;
			}
		}

        /// <summary>
        /// Forwards GameCode, StartTime and EndTime from args to DAL.Report.GetJXCState. All three
        /// keys must exist, because the dictionary indexer throws on a missing key. A GameCode
        /// value of null is passed on as null; any other value must be a string array. StartTime
        /// and EndTime must be boxed DateTime values for the casts to succeed.
        /// </summary>
        public static Dictionary<string, DataTable> GetJXCState(Dictionary<string, object> args, SysUser operater)
		{
			return DAL.Report.GetJXCState(
				args["GameCode"] == null ? null : (String[])args["GameCode"],
				(DateTime)args["StartTime"],
				(DateTime)args["EndTime"]
			);
		}

		public static DataTable GetStockCollect(Dictionary<string, object> args, SysUser operater)
		{
			return new DataTable();
		}

		public static DataTable GetStockTrend(Dictionary<string, object> args, SysUser operater)
		{
			return new DataTable();
		}

		public static DataTable GetStockDetail(Dictionary<string, object> args, SysUser operater)
		{
			return new DataTable();
		}

		public static DataTable GetSaleCollect(Dictionary<string, object> args, SysUser operater)
		{
			return new DataTable();
		}

		/// <summary>
		/// Narrows the single GameServerCode string and each requested WebSiteMark, writes the
		/// narrowed lists back into ht, and returns the first table from
		/// DAL.Report.GetSaleOrderInteriorControl. It returns null when either narrowing leaves
		/// nothing or when the DAL gives no rows.
		/// </summary>
		public static DataTable GetSaleOrderHandleAnalyse(Hashtable ht, SysUser operater)
		{
			string gameserver = (string)ht["GameServerCode"];
			// GameServerCode must be a string or null here; if the filter returns an empty list,
			// the method stops before reading the web site key.
			var gameservers = Common.UserGameServerFilter(gameserver, operater.GameAndServerList);
			if (gameservers.Count == 0) return null;
			// ht is changed in place: the key now holds the filtered list instead of the original
			// string, and the DAL call receives it in that form.
			ht["GameServerCode"] = gameservers;

			ArrayList list = new ArrayList();
			// Each entry of a WebSiteMark array is filtered separately and the results are
			// concatenated into list, so a site returned for two entries appears twice. Without
			// the key, the filter is called once with null against the operator's site list.
			if (ht["WebSiteMark"] != null)
			{
				string[] websites = (string[])ht["WebSiteMark"];

				for (int i = 0; i <= websites.Length - 1; i++)
				{
					IList<string> webThis = Common.UserWebSiteFilter(websites[i], operater.WebSiteMarkList);
					for (int t = 0; t <= webThis.Count - 1; t++)
					{
						if (webThis != null)
							list.Add(webThis[t]);

					}
				}
			}
			else
			{
				IList<string> webThis = Common.UserWebSiteFilter(null, operater.WebSiteMarkList);
				for (int t = 0; t <= webThis.Count - 1; t++)
				{
					if (webThis != null)
						list.Add(webThis[t]);

				}
			}

			// An empty site list after filtering means no permitted site, so the DAL is not
			// called.
			if (list.Count == 0) return null;

			// WebSiteMark is replaced with the ArrayList of filtered sites before ht goes to the
			// DAL.
			ht["WebSiteMark"] = list;

			DataSet ds = DAL.Report.GetSaleOrderInteriorControl(ht);
			// Only the first table of the DataSet is used, and an empty first table gives null
			// rather than an empty table.
			if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				return ds.Tables[0];
			return null;
		}

        /// <summary>
        /// Builds the server list from the cached GameServerList when GameCode is given, or takes
        /// all of the operator's servers otherwise. It then calls one of two
        /// DAL.Report.GetStorageState overloads: one for a single CurrentSite, one for the
        /// operator's whole site list. It returns null when no server qualifies or when CurrentSite
        /// is not among the operator's sites.
        /// </summary>
        public static DataTable GetStorageState(Dictionary<string, object> args, SysUser operater)
		{
			//游戏的转换
			IList<string> GameCodes = new List<string>();
			IList<string> WebCodes = new List<string>();
			if (args.ContainsKey("GameCode"))
			{
				String game = string.Empty;
				// The game code is taken as the first three characters of each cached server code,
				// or the whole code if it is shorter. Only cached servers whose prefix equals
				// GameCode and that the operator may see are selected.
				foreach(GameServerInfo g in CacheManager.GameServerList)
				{
					// Example: a cached code ABC012 gives the prefix ABC, while a two-character
					// code AB is compared whole and so matches only a GameCode of AB.
					if(g.Code.Length > 3){
						game = g.Code.Substring(0, 3);
					}else{
						game = g.Code;
					}
					if (!string.IsNullOrEmpty(game) && game == args["GameCode"].ToString() && operater.GameAndServerList.Contains(g.Code))
					{
						GameCodes.Add(g.Code);
					}
				}
			}
			else
				GameCodes = operater.GameAndServerList;
			// No matching permitted server ends the query with null.
			if (GameCodes.Count == 0) return null;

			// The site scope is always the operator's full site list; the request can narrow it
			// only through CurrentSite.
			WebCodes = operater.WebSiteMarkList;
			string currentsite = string.Empty;
			if (args.ContainsKey("CurrentSite"))
			{
				currentsite = args["CurrentSite"].ToString();
				// A CurrentSite the operator does not hold, or an operator with no site list,
				// returns null instead of querying.
				if (WebCodes == null || !WebCodes.Contains(currentsite)) return null;
				// This overload takes the server list first and then the single site string.
				return DAL.Report.GetStorageState(args, GameCodes, currentsite);
			}
			// This overload takes two lists, sites first and servers second, in the opposite order
			// from the CurrentSite call above.
			return DAL.Report.GetStorageState(args, WebCodes, GameCodes);

		}
		/// <summary>
		/// 根据游戏获取该大区下所有服务器的订单数量
		/// </summary>
		/// <param name="gamecode"></param>
		/// <returns></returns>
		public static DataTable GetOrderCountByGameServer(string gamecode)
		{
			// A null or empty game code returns null without reading the cache.
			if (string.IsNullOrEmpty(gamecode)) return null;
			IList<String> servercodes = new List<String>();
			foreach (Model.GameServerInfo gs in CacheManager.GameServerList)
			{
				// Selects the cached servers whose first three characters equal gamecode.
				// Substring(0, 3) needs every cached code to have at least three characters.
				if (gs.Code.Substring(0, 3) == gamecode)
				{
					servercodes.Add(gs.Code);
				}
			}
			// A prefix that matches nothing still reaches the DAL, with an empty list.
			return DAL.Report.GetOrderCountByGameServer(servercodes);
		}

        public static Boolean StorageMutilyUpdate(Dictionary<string, object> args, SysUser operater)
		{
			// args goes straight to the DAL; no server or site narrowing happens here, and the
			// DAL's result flag is returned.
			return DAL.Report.StorageMutilyUpdate(args);
		}

        public static DataTable GetStorageCheckState1(Dictionary<string, object> args, SysUser operater)
		{
			return new DataTable();
		}

        public static DataTable GetStorageCheckState2(Dictionary<string, object> args, SysUser operater)
		{
			return new DataTable();
		}

        public static DataTable GetStorageInOutNotOrder(Dictionary<string, object> args, SysUser operater)
		{
			return new DataTable();
		}

        public static DataTable GetStorageOutDayState(Dictionary<string, object> args, SysUser operater)
		{
			return new DataTable();
		}

        /// <summary>
        /// Narrows servers and sites for the operator and builds a criteria dictionary for
        /// DAL.Report.GetStorageInDetail. Each returned row becomes a ViewInStorageListTable, and
        /// unit and combined average prices are derived from the mapped quantities and totals.
        /// </summary>
        public static IList<ViewInStorageListTable> GetStorageInDetail(StorageInQuery query, SysUser operater)
        {
            IList<string> Gameservers =new List<string>() ;
            IList<string> Websites = new List<string>();

            Dictionary<string, object> dic = new Dictionary<string,object>();

            // A given GameServerCode is filtered against the operator's servers; without one, the
            // operator's full list is used.
            if (query.GameServerCode != null)
            {
                Gameservers = Common.UserGameServerFilter(query.GameServerCode, operater.GameAndServerList);
            }
            else
            {
                Gameservers = operater.GameAndServerList;
            }
            // The dictionary keeps the raw requested code, which may be null. The filtered lists
            // travel to the DAL as separate arguments.
            dic.Add("GameServerCode", query.GameServerCode);
            if (query.WebSiteMark != null)
            {
                Websites = Common.UserWebSiteFilter(query.WebSiteMark, operater.WebSiteMarkList);
            }
            else
            {
                Websites = operater.WebSiteMarkList;
            }
            dic.Add("WebSiteMark", query.WebSiteMark);

            // Both checks run only after both lists are built; either list being empty returns
            // null before any query.
            if (Gameservers.Count == 0) return null;
            if (Websites.Count == 0) return null;

            if (query.StockOrderCode != null)
            {
                
                // Here the order code is stored under the key SaleCode, while StorageNOrderInQuery
                // and StorageOrderInQuery store it as StockOrderCode.
                dic.Add("SaleCode", query.StockOrderCode);
            }
            
            
            dic.Add("TimeStart", query.TimeStart);
            dic.Add("TimeEnd", query.TimeEnd);
            if (query.Type != null)
            {
                
                dic.Add("Type", query.Type);
                
            }
            if (query.UserName != null)
            {
                dic.Add("UserName", query.UserName);
            }
            // FormType is added only when it is non-zero, so 0 means no form filter for this call.
            if (query.FormType != 0)
            {
                dic.Add("FormType", query.FormType);
            }
            DataTable dt = DAL.Report.GetStorageInDetail(dic,Websites,Gameservers);
            List<ViewInStorageListTable> l = new List<ViewInStorageListTable>();
            // The mapping reads dt.Rows directly, so the DAL must return a table here and not
            // null.
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                ViewInStorageListTable vstl = new ViewInStorageListTable();
                vstl.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                // Rows whose Guid is DBNull or Guid.Empty are left out of the result.
                if (vstl.Guid == Guid.Empty) continue;
                vstl.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                vstl.SaleCode = dt.Rows[i]["Code"] != DBNull.Value ? (string)dt.Rows[i]["Code"] : string.Empty;
                vstl.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? (string)dt.Rows[i]["GameServerCode"] : string.Empty;
                vstl.CreateUsername = dt.Rows[i]["CreateUsername"] != DBNull.Value ? (string)dt.Rows[i]["CreateUsername"] : string.Empty;
                vstl.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? (string)dt.Rows[i]["WebSiteMark"] : string.Empty;
                // The unboxing casts (int), (decimal), (Guid) and (DateTime) need the column types
                // to match exactly. DBNull falls back to 0, an empty string, Guid.Empty or
                // DateTime.MinValue.
                vstl.StorageType = dt.Rows[i]["StorageType"] != DBNull.Value ? (int)dt.Rows[i]["StorageType"] : 0;
                vstl.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? (string)dt.Rows[i]["CharacterName"] : string.Empty;
                vstl.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;

                vstl.StorageInValue = dt.Rows[i]["StorageInValue"] != DBNull.Value ? (decimal)dt.Rows[i]["StorageInValue"] : new decimal(0);
                vstl.StorageInAvg= dt.Rows[i]["StorageInAvg"] != DBNull.Value ? (decimal)dt.Rows[i]["StorageInAvg"] : new decimal(0);
                vstl.ReadValue = dt.Rows[i]["ReadValue"] != DBNull.Value ? (decimal)dt.Rows[i]["ReadValue"] : new decimal(0);
                vstl.ReadPrice = dt.Rows[i]["ReadPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["ReadPrice"] : new decimal(0);

                vstl.TradeValue = dt.Rows[i]["TradeValue"] != DBNull.Value ? (decimal)dt.Rows[i]["TradeValue"] : new decimal(0);
                // The TradePrice column holds a total amount, so it is stored as TradeCountPrice;
                // the unit TradePrice is computed below.
                vstl.TradeCountPrice = dt.Rows[i]["TradePrice"] != DBNull.Value ? (decimal)dt.Rows[i]["TradePrice"] : new decimal(0);

                // Unit trade price is total divided by quantity, and a zero quantity gives 0.
                // Example: TradeValue 200 and a TradePrice column of 50 give TradePrice 0.25.
                if (vstl.TradeValue != new decimal(0))
                    vstl.TradePrice = vstl.TradeCountPrice / vstl.TradeValue;
                else
                    vstl.TradePrice = new decimal(0);
                // Combined cost is the stored quantity times its average price plus the traded
                // total. Example: StorageInValue 100 at StorageInAvg 0.3 plus the trade above
                // gives 30 + 50 = 80.
                vstl.BackInCountPrice = vstl.StorageInValue * vstl.StorageInAvg + vstl.TradeCountPrice;
                vstl.BackInStorageSum = vstl.StorageInValue + vstl.TradeValue;
                // Weighted average over both quantities: 80 / (100 + 200) ≈ 0.2667. A zero
                // combined quantity gives 0 instead of dividing.
                if (vstl.BackInStorageSum != new decimal(0))
                    vstl.BackInStoragePriceAvg = vstl.BackInCountPrice / vstl.BackInStorageSum;
                else
                    vstl.BackInStoragePriceAvg = new decimal(0);

                l.Add(vstl);
            }
            return l;
        }

        /// <summary>
        /// Uses the same server and site narrowing as GetStorageInDetail. It does not return null
        /// when a list is empty, never adds FormType, and returns the DAL table unchanged.
        /// </summary>
        public static DataTable StorageNOrderInQuery(StorageInQuery query, SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();

            Dictionary<string, object> dic = new Dictionary<string, object>();

            if (query.GameServerCode != null)
            {
                Gameservers = Common.UserGameServerFilter(query.GameServerCode, operater.GameAndServerList);
            }
            else
            {
                Gameservers = operater.GameAndServerList;
            }
            // The raw requested value is stored, not the filtered list, which goes to the DAL as
            // its own argument.
            dic.Add("GameServerCode", query.GameServerCode);
            if (query.WebSiteMark != null)
            {
                Websites = Common.UserWebSiteFilter(query.WebSiteMark, operater.WebSiteMarkList);
            }
            else
            {
                Websites = operater.WebSiteMarkList;
            }
            dic.Add("WebSiteMark", query.WebSiteMark);

            // The order code goes in under StockOrderCode only when it is non-null.
            if (query.StockOrderCode != null)
            {

                dic.Add("StockOrderCode", query.StockOrderCode);
            }
            // Both time bounds are always added, whatever their values.
            dic.Add("TimeStart", query.TimeStart);
            dic.Add("TimeEnd", query.TimeEnd);
            if (query.Type != null)
            {

                dic.Add("Type", query.Type);

            }
            if (query.UserName != null)
                dic.Add("UserName", query.UserName);

            return DAL.Report.GetStorageNOrderInQuery(dic, Websites, Gameservers);
        }

        /// <summary>
        /// Works like StorageNOrderInQuery, then adds FormType unconditionally and AccountEmail and
        /// CharName when they are non-empty, and queries DAL.Report.GetStorageInQuery.
        /// </summary>
        public static DataTable StorageOrderInQuery(StorageInQuery query, SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();

            Dictionary<string, object> dic = new Dictionary<string,object>();

            if (query.GameServerCode != null)
            {
                Gameservers = Common.UserGameServerFilter(query.GameServerCode, operater.GameAndServerList);
            }
            else
            {
                Gameservers = operater.GameAndServerList;
            }
            dic.Add("GameServerCode", query.GameServerCode);
            if (query.WebSiteMark != null)
            {
                Websites = Common.UserWebSiteFilter(query.WebSiteMark, operater.WebSiteMarkList);
            }
            else
            {
                Websites = operater.WebSiteMarkList;
            }
            dic.Add("WebSiteMark", query.WebSiteMark);

            if (query.StockOrderCode != null)
            {

                dic.Add("StockOrderCode", query.StockOrderCode);
            }
            dic.Add("TimeStart", query.TimeStart);
            dic.Add("TimeEnd", query.TimeEnd);
            // Unlike GetStorageInDetail, FormType is added even when it is 0.
            dic.Add("FormType", query.FormType);
            if (query.Type != null)
            {

                dic.Add("Type", query.Type);

            }
            if (query.UserName != null)
                dic.Add("UserName", query.UserName);

            // Empty strings are treated like null and left out of the criteria.
            if(!string.IsNullOrEmpty(query.AccountEmail))
                dic.Add("AccountEmail", query.AccountEmail);
            if (!string.IsNullOrEmpty(query.CharName))
                dic.Add("CharName", query.CharName);

            return DAL.Report.GetStorageInQuery(dic, Websites, Gameservers);
        }

        /// <summary>
        /// Anything that is not a StorageOutQuery, null included, returns null. The flag passed to
        /// the DAL is true only when an operator is given and its ModuleList contains the code
        /// 999054; a null operator gets false.
        /// </summary>
        public static DataTable GetStorageOutDetail(object args, SysUser operater)
		{
           
            if (args == null || !(args is StorageOutQuery))
                return null;

            if (operater != null && operater.ModuleList.Contains("999054"))
                return DAL.Report.GetStorageOutDetail((StorageOutQuery)args,true);
            else
                return DAL.Report.GetStorageOutDetail((StorageOutQuery)args,false);
           
            
		}


        /// <summary>
        /// Uses the same type test and module-code switch as GetStorageOutDetail, but routes to the
        /// B2B query.
        /// </summary>
        public static DataTable GetB2BStorageOutDetail(object args, SysUser operater)
        {

            if (args == null || !(args is StorageOutQuery))
                return null;

            if (operater != null && operater.ModuleList.Contains("999054"))
                return DAL.Report.GetB2BStorageOutDetail((StorageOutQuery)args, true);
            else
                return DAL.Report.GetB2BStorageOutDetail((StorageOutQuery)args, false);


        }

        /// <summary>
        /// Any StorageOutQuery is passed on without looking at the operator.
        /// </summary>
        public static DataTable GetStorageOutInfoForMFWOW(object args, SysUser operater)
        {
            if (args == null || !(args is StorageOutQuery))
                return null;
            StorageOutQuery query = (StorageOutQuery)args;

            return DAL.Report.GetStorageOutInfoForMFWOW(query);

            
            
        }

        /// <summary>
        /// Narrows servers and sites from the args keys, returning null when either is empty. It
        /// then queries DAL.Report.StorageOrderOutQuery and maps each row to a
        /// ViewOutStorageListTable.
        /// </summary>
        public static IList<ViewOutStorageListTable> GetStorageOutQuery(Dictionary<string, object> args, SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();

            if (args.ContainsKey("GameServerCode"))
            {
                // The stored value goes to the filter without a cast, so its shape is whatever the
                // caller put under the key.
                Gameservers = Common.UserGameServerFilter(args["GameServerCode"], operater.GameAndServerList);
            }
            else
                Gameservers = operater.GameAndServerList;

            if (Gameservers.Count == 0) return null;

            if (args.ContainsKey("WebSiteMark"))
            {
                Websites = Common.UserWebSiteFilter(args["WebSiteMark"], operater.WebSiteMarkList);
            }
            else
                Websites = operater.WebSiteMarkList;

            if (Websites.Count == 0) return null;

            // args is passed through unchanged; the narrowed lists travel as separate arguments.
            DataTable dt = DAL.Report.StorageOrderOutQuery(args, Websites, Gameservers);
            List<ViewOutStorageListTable> l = new List<ViewOutStorageListTable>();
            for (int i = 0; i <= dt.Rows.Count - 1 ; i++)
            {
                // An exception while mapping any row discards all rows already mapped and returns
                // null. Such an exception can come from a missing column or a column type that
                // does not fit one of the unboxing casts.
                try
                {
                    ViewOutStorageListTable vlst = new ViewOutStorageListTable();
                    vlst.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value ? (decimal)dt.Rows[i]["BonusValue"] : new decimal(0);
                    vlst.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? (string)dt.Rows[i]["CharacterName"] : string.Empty;
                    vlst.FactPayMoney = dt.Rows[i]["FactPayMoney"] != DBNull.Value ? (decimal)dt.Rows[i]["FactPayMoney"] : new decimal(0);
                    vlst.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? (string)dt.Rows[i]["GameCode"] : string.Empty;
                    vlst.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? (string)dt.Rows[i]["GameServerCode"] : string.Empty;
                    vlst.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["GivenValue"] : new decimal(0);
                    vlst.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    vlst.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                    vlst.MustPayMoney = dt.Rows[i]["MustPayMoney"] != DBNull.Value ? (decimal)dt.Rows[i]["MustPayMoney"] : new decimal(0);
                    vlst.OrderGuid = dt.Rows[i]["OrderGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["OrderGuid"] : Guid.Empty;
                    vlst.OrderStatus = dt.Rows[i]["OrderStatus"] != DBNull.Value ? (int)dt.Rows[i]["OrderStatus"] : 0;
                    vlst.OutStorageCost = dt.Rows[i]["OutStorageCost"] != DBNull.Value ? (decimal)dt.Rows[i]["OutStorageCost"] : new decimal(0);
                    vlst.OutStorageFactRateMoney = dt.Rows[i]["OutStorageFactRateMoney"] != DBNull.Value ? (decimal)dt.Rows[i]["OutStorageFactRateMoney"] : new decimal(0);
                    vlst.OutStorageMustRateMoney = dt.Rows[i]["OutStorageMustRateMoney"] != DBNull.Value ? (decimal)dt.Rows[i]["OutStorageMustRateMoney"] : new decimal(0);
                    vlst.OutStorageProfit = dt.Rows[i]["OutStorageProfit"] != DBNull.Value ? (decimal)dt.Rows[i]["OutStorageProfit"] : new decimal(0);
                    vlst.OutStorageProfitRate = dt.Rows[i]["OutStorageProfitRate"] != DBNull.Value ? (decimal)dt.Rows[i]["OutStorageProfitRate"] : new decimal(0);
                    vlst.OutStorageSum = dt.Rows[i]["OutStorageSum"] != DBNull.Value ? (decimal)dt.Rows[i]["OutStorageSum"] : new decimal(0);
                    vlst.SaleOrderCode = dt.Rows[i]["SaleOrderCode"] != DBNull.Value ? (string)dt.Rows[i]["SaleOrderCode"] : string.Empty;
                    vlst.SaleOrderTime = dt.Rows[i]["SaleOrderTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["SaleOrderTime"] : DateTime.MinValue;
                    vlst.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : new decimal(0);
                    vlst.StorageOutTime = dt.Rows[i]["StorageOutTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["StorageOutTime"] : DateTime.MinValue;
                    vlst.StorageType = dt.Rows[i]["StorageType"] != DBNull.Value ? (int)dt.Rows[i]["StorageType"] : 0;
                    vlst.UserName = dt.Rows[i]["UserName"] != DBNull.Value ? (string)dt.Rows[i]["UserName"] : string.Empty;
                    vlst.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? (string)dt.Rows[i]["WebSiteMark"] : string.Empty;
                    l.Add(vlst);
                }
                catch
                {
                    return null;
                }
            }

            return l;
        }

        /// <summary>
        /// Narrows servers and sites as GetStorageOutQuery does, but without the empty-list checks.
        /// It returns the raw table from DAL.Report.StorageOrderOutQuery.
        /// </summary>
        public static DataTable StorageNOrderOutQuery(Dictionary<string, object> args, SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();

            if (args.ContainsKey("GameServerCode"))
            {
                Gameservers = Common.UserGameServerFilter(args["GameServerCode"], operater.GameAndServerList);
            }
            else
                Gameservers = operater.GameAndServerList;

            if (args.ContainsKey("WebSiteMark"))
            {
                Websites = Common.UserWebSiteFilter(args["WebSiteMark"], operater.WebSiteMarkList);
            }
            else
                Websites = operater.WebSiteMarkList;
            return DAL.Report.StorageOrderOutQuery(args, Websites, Gameservers);

        }

        /// <summary>
        /// Follows exactly the same steps as StorageNOrderOutQuery and returns the same DAL
        /// method's table.
        /// </summary>
        public static DataTable StorageOrderOutQuery(Dictionary<string, object> args, SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();

            if (args.ContainsKey("GameServerCode"))
            {
                Gameservers = Common.UserGameServerFilter(args["GameServerCode"], operater.GameAndServerList);
            }
            else
                Gameservers = operater.GameAndServerList;

            if (args.ContainsKey("WebSiteMark"))
            {
                Websites = Common.UserWebSiteFilter(args["WebSiteMark"], operater.WebSiteMarkList);
            }
            else
                Websites = operater.WebSiteMarkList;

            return DAL.Report.StorageOrderOutQuery(args, Websites, Gameservers);

        }

        public static DataTable GetSaleProductAnalyse(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }

        public static DataTable GetSaleUserAreaAnalyse(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }

        public static DataTable GetSalePriceAnalyse(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }

        /// <summary>
        /// The GameCode key carries the requested servers and SiteManage the requested sites. Each
        /// is filtered against the operator's lists, or replaced by the operator's full list when
        /// absent. Empty results still reach the DAL.
        /// </summary>
        public static DataTable GetSaleGameWebSiteState(Dictionary<string, object> args, SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();

            if (args.ContainsKey("GameCode"))
                Gameservers = Common.UserGameServerFilter(args["GameCode"], operater.GameAndServerList);
            else
                Gameservers = operater.GameAndServerList;

            if (args.ContainsKey("SiteManage"))
                Websites = Common.UserWebSiteFilter(args["SiteManage"], operater.WebSiteMarkList);
            else
                Websites = operater.WebSiteMarkList;

            return DAL.Report.GetSaleGameWebSiteState(args, Websites, Gameservers);
        }

        /// <summary>
        /// Builds server and site lists straight from args with no operator filtering and reads a
        /// temporary table from the DAL. It scales SaleTotalValue and GivenValue by the configured
        /// coefficient for every site except Coffee. It then collapses the rows into one row per
        /// distinct server code, or per game code when no GameServerCode column is returned, with
        /// the scaled values summed.
        /// </summary>
        public static DataTable GetSaleGameWebSiteState(Dictionary<string, object> args)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();

            if (args.ContainsKey("GameCode"))
            {

                // GameCode may be a ready IList<string>, which is used as given, or a single
                // string, which becomes the only entry.
                if (args["GameCode"] is IList<string>)
                {
                    Gameservers = args["GameCode"] as IList<string>;
                }
                else
                {
                    string game = (string)args["GameCode"];
                    Gameservers.Add(game);
                }
                
            }

            if (args.ContainsKey("SiteManage"))
            {
                // SiteManage must hold a string array; its entries are copied in order.
                string[] p = (string[])args["SiteManage"];
                for (int i = 0; i < p.Length; i++)
                {
                    Websites.Add(p[i]);
                }
            }

            // The app setting named coffee must exist and parse as a decimal, or this throws
            // before the DAL is called.
            decimal coeffee = decimal.Parse(System.Configuration.ConfigurationManager.AppSettings["coffee"].ToString());
            DataTable dt = DAL.Report.GetSaleGameWebSiteStateTemp(args, Websites, Gameservers);
            string b = string.Empty;
            List<string> l = new List<string>();
            // b names the grouping column: GameServerCode when the DAL returned it, otherwise
            // GameCode.
            if(!dt.Columns.Contains("GameServerCode")){
                b = "GameCode";
            }else
                b = "GameServerCode";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string s = dt.Rows[i]["WebSiteMark"].ToString();
                // Rows for the Coffee site keep their values, and all other rows are multiplied.
                // Example: with coffee set to 0.9, a SaleTotalValue of 1000 becomes 900. DBNull
                // values become 0 in both cases, so the sums below see no nulls.
                if (s != "Coffee")
                {
                    dt.Rows[i]["SaleTotalValue"] = dt.Rows[i]["SaleTotalValue"] == DBNull.Value ? 0 : decimal.Parse(dt.Rows[i]["SaleTotalValue"].ToString()) * coeffee;
                    dt.Rows[i]["GivenValue"] = dt.Rows[i]["GivenValue"] == DBNull.Value ? 0 : decimal.Parse(dt.Rows[i]["GivenValue"].ToString()) * coeffee;
                }
                // l collects distinct group keys in first-seen order, and that order becomes the
                // row order of the result.
                if (!l.Contains(dt.Rows[i][b].ToString()))
                {
                    l.Add(dt.Rows[i][b].ToString());
                }

            }
            // WebSiteMark is removed after scaling, so the result has no site column and totals
            // merge across sites.
            dt.Columns.Remove("WebSiteMark");
            List<string> Temp = new List<string>();
            // Clone copies only the schema, now without WebSiteMark, which gives an empty table
            // for the summary rows.
            DataTable Dt = dt.Clone();
            int x = 0;
            decimal Persum = new decimal(0);
            decimal PrePrice = new decimal(0);
            decimal PreCount = new decimal(0);
            decimal GetQuantity = new decimal(0);
            decimal GetPrice = new decimal(0);
            decimal AvgPrice = new decimal(0);
            DataRow dr = null;
            for (int i = 0; i < l.Count; i++)
            {
                // Single quotes are doubled so the key can sit inside the quoted DataTable.Compute
                // filter expression.
                string filterValue = l[i].Replace("'", "''");
                // Compute sums the already scaled column over rows whose group column equals the
                // key. Example: two rows for one server holding 900 and 450 give 1350.
                Persum = decimal.Parse(dt.Compute("sum(SaleTotalValue)", b + " = '" + filterValue + "'").ToString());
                // AvgPrice receives the sum of GivenValue for the same group, and that sum is
                // written to the GivenValue column below.
                AvgPrice = decimal.Parse(dt.Compute("sum(givenvalue)", b + " = '" + filterValue + "'").ToString());
                dr = Dt.NewRow();
                // All other numeric columns are set to 0, so only SaleTotalValue, GivenValue and
                // the group column carry data. The schema must contain every column named here.
                dr["SaleCount"] = 0;
                dr["SaleTotalValue"] = Persum;
                dr["SaleTotalPrice"] = 0;
                dr["SaleAgvPrice"] = 0;
                dr["Price"] = 0;
                dr["FactPayFee"] = 0;
                dr["GivenValue"] = AvgPrice;
                dr[b] = l[i];
                Dt.Rows.Add(dr);
            }

            return Dt;
        }

        /// <summary>
        /// Only sites are narrowed. Without SiteManage, null goes to the DAL instead of the
        /// operator's list, and no game filtering happens here.
        /// </summary>
        public static Dictionary<string, DataTable> GetPLSaleGameWebSiteState(Dictionary<string, object> args, SysUser operater)
        {
            IList<string> Websites = new List<string>();

            if (args.ContainsKey("SiteManage"))
                Websites = Common.UserWebSiteFilter(args["SiteManage"], operater.WebSiteMarkList);
            else
                Websites = null;

            return DAL.Report.GetPLSaleGameWebSiteState(args, Websites);


        }

        /// <summary>
        /// Narrows sites the same way as GetPLSaleGameWebSiteState, passing null when SiteManage is
        /// absent, and returns the DAL's table dictionary.
        /// </summary>
        public static Dictionary<string, DataTable> GetPLSaleClientReport(Dictionary<string, object> args, SysUser operater)
        {
            IList<string> Websites = new List<string>();

            if (args.ContainsKey("SiteManage"))
                Websites = Common.UserWebSiteFilter(args["SiteManage"], operater.WebSiteMarkList);
            else
                Websites = null;

            return DAL.Report.GetPLSaleClientReport(args, Websites);


        }

        /// <summary>
        /// Needs both TimeBegin and TimeEnd keys and otherwise returns null. The first result table
        /// becomes an Hour to Num dictionary of strings, with DBNull mapped to an empty string.
        /// Dictionary.Add throws if two rows give the same Hour text.
        /// </summary>
        public static Dictionary<string, string> PLOrderNumStat(Dictionary<string, DateTime> time)
        {
            if (time == null) return null;
            DataSet Ds = null;
            if (time.ContainsKey("TimeBegin") && time.ContainsKey("TimeEnd"))
                Ds = DAL.Report.PLOrderNumStat(time);
            else return null;
            Dictionary<string, string> Dictionary = new Dictionary<string, string>();

            System.Data.DataTable Dt = null;
            // A null DataSet or one without tables returns null, not an empty dictionary.
            if (Ds != null && Ds.Tables.Count > 0)
                Dt = Ds.Tables[0];
            if (Dt != null)
            {
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    Dictionary.Add(Dt.Rows[i]["Hour"] == DBNull.Value ? string.Empty : Dt.Rows[i]["Hour"].ToString(), Dt.Rows[i]["Num"] == DBNull.Value ? string.Empty : Dt.Rows[i]["Num"].ToString());
                } return Dictionary;
            }
            else return null;
        }

        /// <summary>
        /// Runs the same steps as the two-argument operator overload of GetSaleGameWebSiteState and
        /// returns the DAL's table.
        /// </summary>
        public static DataTable GetSaleGameWebSiteState(Dictionary<string, object> args, SysUser operater,string s)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();

            if (args.ContainsKey("GameCode"))
                Gameservers = Common.UserGameServerFilter(args["GameCode"], operater.GameAndServerList);
            else
                Gameservers = operater.GameAndServerList;

            if (args.ContainsKey("SiteManage"))
                Websites = Common.UserWebSiteFilter(args["SiteManage"], operater.WebSiteMarkList);
            else
                Websites = operater.WebSiteMarkList;

            return DAL.Report.GetSaleGameWebSiteState(args, Websites, Gameservers);
        }

        public static DataTable GetSaleNumAndSumSet(Dictionary<string, object> args)
        {
            return new DataTable();
        }

        public static DataTable SearchHistoryOrderFromUrl(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }

        public static DataTable GetStockValuePriceState(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }

        /// <summary>
        /// Sets Group in args to choose the grouping. With GameCode, that single code becomes the
        /// only server entry and Group is Server. Otherwise Group is Game and the codes come from
        /// GameList. args.Add throws if Group is already present, so the same dictionary cannot be
        /// passed twice. The query goes to DAL.Report.GetStockCollect with a null site list.
        /// </summary>
        public static DataTable GetStockValuePriceAnalyse(Dictionary<string, object> args, SysUser operater)
        {
            //游戏大区服务器代码
            IList<string> GameServerList = null;

            if (args.ContainsKey("GameCode"))
            {
                GameServerList = new List<string>(new string[] { args["GameCode"].ToString() });
                args.Add("Group", "Server");
            }
            else
            {
                args.Add("Group", "Game");
                // Without GameCode, args must contain GameList. Each entry is cast to GameInfo to
                // read its Code, and a null or empty list leaves GameServerList null.
                IList<Entity.Game> GameList = (IList<Entity.Game>)args["GameList"];
                if (GameList != null && GameList.Count > 0)
                {
                    GameServerList = new List<string>();
                    foreach (Entity.Game g in GameList)
                    {
                        GameServerList.Add(((GameInfo)g).Code);
                    }
                }
            }

            //站点
            IList<string> WebSiteMarkList = null;

            return DAL.Report.GetStockCollect(args, WebSiteMarkList, GameServerList);
        }

        public static DataTable GetStockUserAnalyse(Dictionary<string, object> args, SysUser operater)
        {
            //游戏大区服务器代码
            IList<string> GameServerCodeList = null;

            // args must contain GameServerCode because the indexer throws on a missing key. A null
            // value leaves the server list null. No operator filtering is applied, and the site
            // list is always null.
            if (args["GameServerCode"] != null)
            {
                GameServerCodeList = new List<string>(new string[] { args["GameServerCode"].ToString() });
            }

            //站点
            IList<string> WebSiteMarkList = null;

            return DAL.Report.GetStockUserAnalyse(args, WebSiteMarkList, GameServerCodeList);
        }

        public static DataTable GetStockUserTradeTop(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }

        public static DataTable GetStockOrderAnalyse(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }

        public static DataTable GetPLOrderHandleAnalyse(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }

        public static DataTable GetStorageBookinState(Dictionary<string, object> args, SysUser operater)
        {
            return new DataTable();
        }
        /// <summary>
        /// Narrows sites first and then servers, writing each filtered list back into ht before
        /// calling the DAL; either list being empty returns null. Present values must be string
        /// arrays, and absent ones are filtered from null.
        /// </summary>
        public static DataTable GetGoldSalePaymentStatReport(Hashtable ht, SysUser operater)
        {
            IList<string> Websites = new List<string>();
            if (ht["WebSiteMark"] != null)
            {
                string[] websites = (string[])ht["WebSiteMark"];
                Websites = Common.UserWebSiteFilter(websites, operater.WebSiteMarkList);
            }
            else
            {

                Websites = Common.UserWebSiteFilter(null, operater.WebSiteMarkList);
            }
            if (Websites.Count == 0) return null;
            // The array in ht is replaced by the filtered list, so ht no longer holds what the
            // caller passed in.
            ht["WebSiteMark"] = Websites;
            IList<string> Gameservers = new List<string>();
            if (ht["GameServerCode"] != null)
            {
                string[] gameservers = (string[])ht["GameServerCode"];
                Gameservers = Common.UserGameServerFilter(gameservers, operater.GameAndServerList);
            }
            else
            {
                Gameservers = Common.UserGameServerFilter(null, operater.GameAndServerList);
            }

            
            if (Gameservers.Count == 0) return null;
            ht["GameServerCode"] = Gameservers;
            
            return DAL.Report.GetGoldSalePaymentStatReport(ht);

        }

        /// <summary>
        /// Narrows the same way as GetGoldSalePaymentStatReport but checks servers before sites.
        /// Both keys in ht are replaced by their filtered lists.
        /// </summary>
        public static DataTable GetGoldProductSaleReport(Hashtable ht,SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();
            if (ht["GameServerCode"] != null)
            {
                string[] gameservers = (string[])ht["GameServerCode"];
                Gameservers = Common.UserGameServerFilter(gameservers, operater.GameAndServerList);
            }
            else
            {
                Gameservers = Common.UserGameServerFilter(null, operater.GameAndServerList);
            }
            if (Gameservers.Count == 0) return null;
            ht["GameServerCode"] = Gameservers;

            if (ht["WebSiteMark"] != null)
            {
                string[] websites = (string[])ht["WebSiteMark"];
                Websites = Common.UserWebSiteFilter(websites, operater.WebSiteMarkList);
            }
            else
            {

                Websites = Common.UserWebSiteFilter(null, operater.WebSiteMarkList);
            }
            if (Websites.Count == 0) return null;
            
            ht["WebSiteMark"] = Websites;

            return DAL.Report.GetGoldProductSaleReport(ht);
        }
        /// <summary>
        /// Same two-step narrowing and in-place rewrite of ht as GetGoldProductSaleReport, followed
        /// by the URL statistics query.
        /// </summary>
        public static DataTable GetSiteBuyGoldFromURLStat(Hashtable ht,SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();
            if (ht["GameServerCode"] != null)
            {
                string[] gameservers = (string[])ht["GameServerCode"];
                Gameservers = Common.UserGameServerFilter(gameservers, operater.GameAndServerList);
            }
            else
            {
                Gameservers = Common.UserGameServerFilter(null, operater.GameAndServerList);
            }
            if (Gameservers.Count == 0) return null;
            ht["GameServerCode"] = Gameservers;

            if (ht["WebSiteMark"] != null)
            {
                string[] websites = (string[])ht["WebSiteMark"];
                Websites = Common.UserWebSiteFilter(websites, operater.WebSiteMarkList);
            }
            else
            {

                Websites = Common.UserWebSiteFilter(null, operater.WebSiteMarkList);
            }
            if (Websites.Count == 0) return null;
            
            ht["WebSiteMark"] = Websites;

            return DAL.Report.SelectBuyGoldFromURLStat(ht);
        }
        /// <summary>
        /// WebSite is a single string. Only the first filtered entry is written back, so ht still
        /// holds one site string afterwards.
        /// </summary>
        public static DataTable GetSiteUserStat(Hashtable ht, SysUser operater)
        {
            string website = (string)ht["WebSite"];
            IList<string> Websites = Common.UserWebSiteFilter(website, operater.WebSiteMarkList);
            if (Websites.Count == 0) return null;
            ht["WebSite"] = Websites[0];
            return DAL.Report.GetSiteUserStat(ht);
        }
        /// <summary>
        /// Each key takes one string in and gives one string out: the first entry of each filtered
        /// list replaces the original value, and either empty list returns null.
        /// </summary>
        public static DataTable GetReportSaleSumAndPrice(Hashtable ht, SysUser operater)
        {
            string gameservers = (string)ht["GameServerCode"];
            IList<string> Gameservers = Common.UserGameServerFilter(gameservers, operater.GameAndServerList);
            if (Gameservers.Count == 0) return null;
            ht["GameServerCode"] = Gameservers[0];

            string website = (string)ht["WebSiteMark"];
            IList<string> Websites = Common.UserWebSiteFilter(website, operater.WebSiteMarkList);
            if (Websites.Count == 0) return null;
            ht["WebSiteMark"] = Websites[0];

            return DAL.Report.GetReportSaleSumAndPrice(ht);
        }

        /// <summary>
        /// 金币存量统计报表
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static DataTable GetStockGoldSumAndPriceAnalyse(Hashtable ht, SysUser operater)
        {
            // Each requested game code is filtered on its own and the results are appended, so
            // list holds server codes and may contain duplicates. Without GameCode the filter is
            // called with null. GameCode in ht is then replaced by this ArrayList.
            ArrayList list = new ArrayList();
            if (ht["GameCode"] != null)
            {
                #region
                string[] games = (string[])ht["GameCode"];

                for (int i = 0; i <= games.Length - 1; i++)
                {
                    IList<string> gameServerThis = Common.UserGameServerFilter(games[i], operater.GameAndServerList);
                    for (int t = 0; t <= gameServerThis.Count - 1; t++)
                    {
                        if (gameServerThis != null)
                            list.Add(gameServerThis[t]);
                    }
                }
                #endregion
            }
            else
            {
                IList<string> gameServerThis = Common.UserGameServerFilter(null, operater.GameAndServerList);
                for (int t = 0; t <= gameServerThis.Count - 1; t++)
                {
                    if (gameServerThis != null)
                        list.Add(gameServerThis[t]);
                }
            }
            
            // No permitted server means no query.
            if (list.Count == 0) return null;

            ht["GameCode"] = list;

            // Sites follow the same per-entry pattern under the WebSite key, and the resulting
            // ArrayList replaces that key before the DAL call.
            ArrayList websites = new ArrayList();

            if (ht["WebSite"] != null)
            {
                string[] websites2 = (string[])ht["WebSite"];

                for (int i = 0; i <= websites2.Length - 1; i++)
                {
                    IList<string> webThis = Common.UserWebSiteFilter(websites2[i], operater.WebSiteMarkList);
                    for (int t = 0; t <= webThis.Count - 1; t++)
                    {
                        if (webThis != null)
                            websites.Add(webThis[t]);

                    }
                }
            }
            else
            {
                IList<string> webThis = Common.UserWebSiteFilter(null, operater.WebSiteMarkList);
                for (int t = 0; t <= webThis.Count - 1; t++)
                {
                    if (webThis != null)
                        websites.Add(webThis[t]);

                }
            }
            if (websites.Count == 0) return null;

            ht["WebSite"] = websites;

            return DAL.Report.GetStockValuePriceAnalyse(ht);
        }
        /// <summary>
        /// 查询指定站点的一段时间内的游戏币用户每天的交易次数和交易总额
        /// </summary>
        /// <param name="websitemark">站点</param>
        /// <returns></returns>
        public static DataTable GetSiteUserDayList(string websitemark, UserGiftsType type)
        {
            // Passes the site and gift type straight to DAL.Report.SiteUserDayList without
            // operator filtering.
            return DAL.Report.SiteUserDayList(websitemark, type);
        }
        /// <summary>
        /// 网站用户购买游戏币统计
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static DataTable GetSiteUserBuyGoldStat(Hashtable ht, SysUser operater)
        {
            IList<string> Gameservers = new List<string>();
            IList<string> Websites = new List<string>();
            if (ht["GameServerCode"] != null)
            {
                string[] gameservers = (string[])ht["GameServerCode"];
                Gameservers = Common.UserGameServerFilter(gameservers, operater.GameAndServerList);
            }
            else
            {
                Gameservers = Common.UserGameServerFilter(null, operater.GameAndServerList);
            }
            if (Gameservers.Count == 0) return null;
            ht["GameServerCode"] = Gameservers;

            if (ht["WebSiteMark"] != null)
            {
                string[] websites = (string[])ht["WebSiteMark"];
                Websites = Common.UserWebSiteFilter(websites, operater.WebSiteMarkList);
            }
            else
            {

                Websites = Common.UserWebSiteFilter(null, operater.WebSiteMarkList);
            }

            if (Websites.Count == 0) return null;

            ht["WebSiteMark"] = Websites;

            return DAL.Report.SelectSiteUserBuyGoldStat(ht);
        }

        /// <summary>
        /// 查询登记表中的数据
        /// </summary>
        /// <param name="d">要查询的查询参数集合</param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static DataTable GetUserStorageRegistration(Dictionary<string, object> d, SysUser operater)
        {
            // Passes the criteria straight to the DAL; the operator is not consulted.
            return DAL.Report.UserStorageRegistrationGet(d);
        }
        /// <summary>
        /// 查询人员用户在割的日报或月报
        /// </summary>
        /// <param name="d">不能为空，必须包含开始查询时间和结束时间,只有大区可以为空</param>
        /// <returns></returns>
        public static DataTable GetUserStorageReportAnalyze(Dictionary<string, object> d, SysUser operater)
        {
            //当前可查询的大区集合
            IList<string> list = new List<string>();
            // An operator without servers returns null before the criteria are read.
            if (operater.GameAndServerList == null || operater.GameAndServerList.Count <= 0) return null;
            // GameCode is required. Its string form is compared with the first three characters of
            // each operator server code, and codes shorter than three characters are skipped.
            // Example: ABC selects ABC001 and ABC002 but never AB.
            if (d.ContainsKey("GameCode")) 
            {
                string code = d["GameCode"].ToString();

                for (int i = 0; i < operater.GameAndServerList.Count; i++)
                {
                    if (operater.GameAndServerList[i].Length >= 3 && operater.GameAndServerList[i].Substring(0, 3) == code)
                    {
                        list.Add(operater.GameAndServerList[i]);
                    }
                }
            }
            else return null;
            // An empty selection returns null instead of querying.
            if (list == null || list.Count <= 0) return null;
            return DAL.Report.UserStorageReportAnalyze(d, list);
        }
        /// <summary>
        /// 查询人员割入详细
        /// </summary>
        /// <param name="d"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static DataTable GetUserStorageDetails(Dictionary<string, object> d, SysUser operater)
        {
            return DAL.Report.UserStorageDetails(d);
        }
        /// <summary>
        /// Uses the same GameCode prefix selection as GetUserStorageReportAnalyze. Substring(0, 3)
        /// runs on every operator code without a length check, so each code must have at least
        /// three characters. An empty selection still reaches the DAL.
        /// </summary>
        public static DataTable GetUserStorageServerUpdata(Dictionary<string, object> d, SysUser operater)
        {
            IList<string> list = new List<string>();
            if (operater.GameAndServerList == null || operater.GameAndServerList.Count <= 0) return null;
            if (d.ContainsKey("GameCode"))
            {
                string code = d["GameCode"].ToString();
                for (int i = 0; i < operater.GameAndServerList.Count; i++)
                {
                    if (operater.GameAndServerList[i].Substring(0, 3) == code)
                    {
                        list.Add(operater.GameAndServerList[i]);
                    }
                }
            }
            else return null;
            return DAL.Report.UserStorageServerUpdataSelect(d, list);
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="d"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static DataTable StorageGetByUser(Dictionary<string, object> d, SysUser operater)
        {
            // Uses the same prefix selection with the length guard, but an empty selection is
            // passed to the DAL rather than returning null.
            if (operater.GameAndServerList == null || operater.GameAndServerList.Count <= 0) return null;
            
            //当前可查询的大区集合
            IList<string> list = new List<string>();
            if (d.ContainsKey("GameCode"))
            {
                string code = d["GameCode"].ToString();

                for (int i = 0; i < operater.GameAndServerList.Count; i++)
                {
                    if (operater.GameAndServerList[i].Length >= 3 && operater.GameAndServerList[i].Substring(0, 3) == code)
                    {
                        list.Add(operater.GameAndServerList[i]);
                    }
                }
            }
            else return null;

            return DAL.Report.StorageGetByUser(d, list);
        }
        /// <summary>
        /// 游戏供应商报表——商品出库
        /// </summary>
        /// <param name="d"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static DataTable GetSupplierDayProductOut(Dictionary<string, object> d, SysUser operater)
        {
            // The criteria dictionary goes straight to the DAL.
            return DAL.Report.SupplierDayProductOut(d);
        }
        /// <summary>
        /// 渠道交易数据详细报表
        /// </summary>
        /// <param name="d"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static Dictionary<string, object> GetStorageChannelTradeInfo(Dictionary<string, object> d, SysUser operater)
        {
            // Returns the DAL's result dictionary as it comes.
            return DAL.Report.StorageChannelTradeInfo(d);
        }
        /// <summary>
        /// 游戏币赚取的成本的报表数据
        /// </summary>
        /// <param name="ht">传入的查询条件参数包括
        /// 查询开始时间
        /// 查询结束时间
        /// </param>
        /// <returns></returns>
        public static DataTable GetGoldEarnDayPeport(Hashtable ht)
        {
            // ht must carry the start and end times named in the summary; they are passed on
            // unchecked.
            return DAL.Report.SelectGoldEarnDayPeport(ht);
        }
        /// <summary>
        /// 领导核算报表查询
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static DataTable GetCostCheck(Hashtable ht, SysUser operater)
        {
            // GameServerCode arrives as one string and WebSiteMark as a string array. Each is
            // filtered and replaced in ht by its list, and either empty list returns null.
            string gameservers = (string)ht["GameServerCode"];
            IList<string> website = Common.UserGameServerFilter(gameservers, operater.GameAndServerList);
            if (website.Count == 0) return null;
            ht["GameServerCode"] = website;


            string[] website1 = (string[])ht["WebSiteMark"];
            IList<string> website2 = Common.UserWebSiteFilter(website1, operater.WebSiteMarkList);
            if (website2.Count == 0) return null;
            ht["WebSiteMark"] = website2;

            return DAL.Report.SelectCostCheck(ht);
        }
        /// <summary>
        /// 删除领导核算报表行
        /// </summary>
        /// <param name="m_Guid"></param>
        /// <returns></returns>
        public static bool DelCostCheck(Guid m_Guid)
        {
            // Deletes by Guid and returns the DAL's success flag.
            return DAL.Report.DeleteCostCheck(m_Guid);
        }
        /// <summary>
        /// 更新领导核算报表行
        /// </summary>
        /// <param name="ht"></param>
        public static bool UptCostCheck(Hashtable ht)
        {
            // ht must contain a Guid under ARule.DeptReportCost.F_Guid. It identifies the row to
            // update, and ht also carries the new values.
            Guid m_Guid = (Guid)ht[ARule.DeptReportCost.F_Guid];

            return DAL.Report.UpdateDeptReportCost(ht, m_Guid);
        }
        /// <summary>
        /// 新增领导核算报表行
        /// </summary>
        /// <param name="m"></param>
        public static bool AddCostCheck(DeptReportCost m)
        {
            // Inserts the entity as given and returns the DAL's success flag.
            return DAL.Report.InsertDeptReportCost(m);
        }

        /// <summary>
        /// 手工订单查询
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static IList<StockOrderInfo> StockManualOrderQuery(Dictionary<string, object> d)
        {
            // Returns null, not an empty list, when the DAL gives no table or no rows. Text
            // columns use ToString with an empty string for DBNull, and decimals go through
            // Convert.ToDecimal of the text. Guid, DateTime and int columns are unboxed directly,
            // so their types must match.
            IList<StockOrderInfo> sos = new List<StockOrderInfo>();
            DataTable dt = DAL.Report.StockManualOrderReport(d);
            if (dt == null || dt.Rows.Count <= 0) return null;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                StockOrderInfo so = new StockOrderInfo();
                so.AccountBank = dt.Rows[i]["AccountBank"] != DBNull.Value ? dt.Rows[i]["AccountBank"].ToString() : "";
                so.AccountCode = dt.Rows[i]["AccountCode"] != DBNull.Value ? dt.Rows[i]["AccountCode"].ToString() : "";
                so.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : "";
                so.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                so.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                so.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                so.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                so.GameAccountNickname = dt.Rows[i]["GameAccountNickname"] != DBNull.Value ? dt.Rows[i]["GameAccountNickname"].ToString() : "";
                so.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                so.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                so.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                so.GuidUser = dt.Rows[i]["GuidUser"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidUser"] : Guid.Empty;
                so.Linkman = dt.Rows[i]["Linkman"] != DBNull.Value ? dt.Rows[i]["Linkman"].ToString() : "";
                so.MSNQQ = dt.Rows[i]["MSNQQ"] != DBNull.Value ? dt.Rows[i]["MSNQQ"].ToString() : "";
                so.OrderRate = dt.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                so.OrderRateName = dt.Rows[i]["OrderRateName"] != DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                so.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                so.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                so.ReadPrice = dt.Rows[i]["ReadPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadPrice"].ToString()) : 0;
                so.ReadValue = dt.Rows[i]["ReadValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadValue"].ToString()) : 0;
                so.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : "";
                so.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                so.StockTotalPrice = dt.Rows[i]["StockTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalPrice"].ToString()) : 0;
                so.StockTotalValue = dt.Rows[i]["StockTotalValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalValue"].ToString()) : 0;
                so.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                so.TradePwd = dt.Rows[i]["TradePwd"] != DBNull.Value ? dt.Rows[i]["TradePwd"].ToString() : "";
                so.WebUserName = dt.Rows[i]["WebUserName"] != DBNull.Value ? dt.Rows[i]["WebUserName"].ToString() : "";
                so.WebUserArea = dt.Rows[i]["WebUserArea"] != DBNull.Value ? dt.Rows[i]["WebUserArea"].ToString() : "";
                sos.Add(so);
            }
            // The table is disposed once its rows are copied, and callers receive only the entity
            // list.
            dt.Dispose();
            return sos;
        }

        /// <summary>
        /// PL查看每日出库金币价格与币量
        /// </summary>
        /// <param name="data"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static DataTable GetStorageOutEveryDay(object data, SysUser operater)
        {
            // A null data also fails the type test and returns null.
            if (!(data is StorageOutQuery)) return null;

            StorageOutQuery query = (StorageOutQuery)data;

            return DAL.Report.GetStorageOutEveryDay(query);

        }

        /// <summary>
        /// 获取指定站点的站点用户数量
        /// </summary>
        /// <param name="websitemark"></param>
        /// <returns></returns>
        public static int GetWebUserCount(string websitemark)
        {
            // Only an exact empty string returns 0 early; null is passed on to the DAL.
            if (websitemark == string.Empty) return 0;
            return DAL.Report.GetWebUserCount(websitemark);
        }
        /// <summary>
        /// 获取Web的销售实体
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static SaleWebOrderReport GetWebOrderReport(SaleWebOrderReportArgs args) {
            // A null argument returns null without querying.
            if (args == null) return null;
            return DAL.Report.GetWebOrderReport(args);
        }

        /// <summary>
        /// 供需报表
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static DataTable GetGoldDemandReport(Dictionary<string, object> d)
        {
            
            // A null dictionary returns null without querying.
            if (d != null)
            return DAL.Report.GetGoldDemandReport(d);
            
            return null;
        }

        /// <summary>
        /// 获取站点活动信息对象
        /// </summary>
        /// <param name="websitmark"></param>
        /// <returns></returns>
        public static SitePromotion GetSitePromotionList(string websitmark)
        {
            // An empty site string returns null without querying.
            if (websitmark == string.Empty) return null;
            DataTable dt = DAL.Report.GetSitePromotionList(websitmark);
            if (dt != null)
            {
                List<string> bonusServers = new List<string>();
                List<string> specialServers = new List<string>();
                List<string> couponServers = new List<string>();
                // Collects the distinct non-empty values of the three server columns in first-seen
                // order, and each row can add to any of the three lists independently.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string Bonus = dt.Rows[i]["BonusServer"] != DBNull.Value ? dt.Rows[i]["BonusServer"].ToString() : string.Empty;
                    string Special = dt.Rows[i]["SpecialServer"] != DBNull.Value ? dt.Rows[i]["SpecialServer"].ToString() : string.Empty;
                    string Coupon = dt.Rows[i]["CouponServer"] != DBNull.Value ? dt.Rows[i]["CouponServer"].ToString() : string.Empty;
                    if (Bonus != string.Empty && !bonusServers.Contains(Bonus)) bonusServers.Add(Bonus);
                    if (Special != string.Empty && !specialServers.Contains(Special)) specialServers.Add(Special);
                    if (Coupon != string.Empty && !couponServers.Contains(Coupon)) couponServers.Add(Coupon);
                }

                return new SitePromotion(bonusServers, specialServers, couponServers);
            }
            // A null table returns null, while an empty table gives a SitePromotion with three
            // empty lists.
            return null;
        }

        /// <summary>
        /// 黄金销售的成本和销售额和利润的统计
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static DataTable GetGoldSaleAnalyes(GoldSaleOrderAnalyes args) {
            // The query object goes straight to DAL.Report.GoldSaleInfoCompareInfoQuery.
            return DAL.Report.GoldSaleInfoCompareInfoQuery(args);
        }

        /// <summary>
        /// 金币销售统计报表
        /// </summary>
        /// <param name="ht"></param>
        /// <returns>
        /// 0  GameName
        /// 1  ServerName
        /// 2  CostPrice
        /// 3  SaleAvgPrice
        /// 4  SumPrice
        /// 5  RProfit
        /// 6  RProfitRate
        /// 7  CostRate
        /// 8  CostRateAvg
        /// 9  SaleSalary
        /// 10 SaleCost
        /// 11 RProfit2
        /// 12 RProfitAvg
        /// 13 AdsCost
        /// 14 CProfit
        /// 15 MProfit
        /// 16 OProfit
        /// </returns>
        public static DataTable WebSiteOrderStat(Hashtable ht)
        {
            // Returns the DAL table, whose column order the summary lists.
            return DAL.Report.WebSiteOrderStat(ht);
        }

        /// <summary>
        /// Returns the first column of the first row of the first table. The query must return at
        /// least one row, because dr[0] throws on an empty result, and that value must be a Guid.
        /// </summary>
        public static Guid GetGameGuid(string gameCode) 
        {
            DataSet ds = DAL.Report.SelectGameGuidByGameCode(gameCode);
            Guid t;
            DataRow[] dr = ds.Tables[0].Select();
            t = (Guid)dr[0][0];
            return t;         
        }
        /// <summary>
        /// Reads columns by position: 0 is the record Guid, 1 the user Guid, 2 the user name. Both
        /// Guid columns must hold non-null Guid values for the unboxing casts.
        /// </summary>
        public static List<StockUserGameLevel> GetUserList(Guid gameGuid)
        {
            DataSet ds = DAL.Report.GetListByGameGuid(gameGuid);
            DataTable dt=ds.Tables[0];
            DataRow[] dr = dt.Select();
            List<StockUserGameLevel> listSugl = new List<StockUserGameLevel>();
            for(int i=0;i<dr.Length;i++){
                Guid Guid=(Guid)dr[i][0];
                Guid GiudUser=(Guid)dr[i][1];
                string UserName=dr[i][2].ToString();
                listSugl.Add(new StockUserGameLevel(Guid, GiudUser, UserName));
            }
            return listSugl;
        }
        /// <summary>
        /// CRM出库订单单量与金额统计
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public static DataTable CRMSalesDataAnalysis(Hashtable ht) {
            // All three keys are required. Missing keys, a start not before the end, or a null or
            // empty Guid list return null.
            if (ht == null || !ht.ContainsKey("StartTime") || !ht.ContainsKey("EndTime") || !ht.ContainsKey("CRMGuidList")) return null;
            DateTime dt_begin = (DateTime)ht["StartTime"];
            DateTime dt_end = (DateTime)ht["EndTime"];
            IList<Guid> Guids = (IList<Guid>)ht["CRMGuidList"];

            if(dt_begin >= dt_end || Guids == null || Guids.Count == 0) return null;

            return DAL.Saleanalyse.CRMSalesDataAnalysis(dt_begin,dt_end,Guids);

        }
        /// <summary>
        /// 销售新老客户统计方法
        /// </summary>
        /// <param name="from">开始时间</param>
        /// <param name="to">结束时间</param>
        /// <param name="game">大区代码</param>
        /// <param name="sites">需要统计的站点</param>
        /// <returns></returns>
        public object[] GetTheOldAndNewClientAnalyse(DateTime from, DateTime to, string game, IEnumerable sites) {
            // The one instance method in the class, reached through an object such as
            // Report.Value; its arguments go straight to DAL.Saleanalyse.
            return DAL.Saleanalyse.GetTheOldAndNewClientAnalyse(from, to, game, sites);
        }
        /// <summary>
        /// 销售统计查询方法
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DataTable OldPLSaleOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // With TimeType 1 or 2, rows are grouped by the first 10 characters of the CreateTime
            // text, and with 3 by the first 7. TimeType 0 returns the DAL table as is. Any other
            // value returns an empty table with the same columns.
            if (query.TimeBegin >= query.TimeEnd) return null;

            DataTable dt = DAL.Saleanalyse.PLOrderReportAnalyse(query);


            if (query.TimeType != 0 && dt != null && dt.Rows.Count > 0)
            {
                DataTable dt2 = dt.Clone();

                if (query.TimeType == 1 || query.TimeType == 2)
                {
                    // Grouping works only on consecutive rows: a new group starts whenever the
                    // prefix changes. Example: rows with prefixes A, A, B give two rows, A with
                    // the first two summed and B with the third. Rows must therefore arrive
                    // ordered by CreateTime, or one period appears more than once.
                    string oldoneday = dt.Rows[0]["CreateTime"].ToString().Trim().Substring(0, 10);
                    int countoneday = 0;
                    decimal costoneday = 0;
                    decimal payoneday = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string newoneday = dt.Rows[i]["CreateTime"].ToString().Trim().Substring(0, 10);

                        if (oldoneday != newoneday)
                        {
                            // Summary rows are added by position as empty Guid, period text, cost
                            // total and pay total, so the clone's first four columns must accept
                            // these values in that order.
                            dt2.Rows.Add(Guid.Empty, oldoneday, costoneday, payoneday);
                            countoneday = 0;
                            costoneday = 0;
                            payoneday = 0;
                            oldoneday = newoneday;
                        }

                        countoneday++;
                        // An empty text value counts as 0; any other text is parsed with
                        // decimal.Parse.
                        costoneday += dt.Rows[i]["TotalPrice"] != DBNull.Value ? decimal.Parse(dt.Rows[i]["TotalPrice"].ToString().Length == 0 ? "0" : dt.Rows[i]["TotalPrice"].ToString()) : 0;
                        payoneday += dt.Rows[i]["RealPrice"] != DBNull.Value ? decimal.Parse(dt.Rows[i]["RealPrice"].ToString().Length == 0 ? "0" : dt.Rows[i]["RealPrice"].ToString()) : 0;

                    }
                    // The last open group is written after the loop.
                    dt2.Rows.Add(Guid.Empty, oldoneday, costoneday, payoneday);
                }
                else if (query.TimeType == 3)
                {
                    string oldoneday = dt.Rows[0]["CreateTime"].ToString().Trim().Substring(0, 7);
                    int countoneday = 0;
                    decimal costoneday = 0;
                    decimal payoneday = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string newoneday = dt.Rows[i]["CreateTime"].ToString().Trim().Substring(0, 7);

                        if (oldoneday != newoneday)
                        {
                            dt2.Rows.Add(Guid.Empty, oldoneday, costoneday, payoneday);
                            countoneday = 0;
                            costoneday = 0;
                            payoneday = 0;
                            oldoneday = newoneday;
                        }

                        countoneday++;
                        // In this branch the columns are unboxed as decimal instead of parsed from
                        // text, so they must be decimal-typed.
                        costoneday += dt.Rows[i]["TotalPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["TotalPrice"] : 0;
                        payoneday += dt.Rows[i]["RealPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["RealPrice"] : 0;

                    }
                    dt2.Rows.Add(Guid.Empty, oldoneday, costoneday, payoneday);
                }

                dt = dt2;
            }

            return dt;
        }

        /// <summary>
        /// Groups the DAL rows by a CreateTime text prefix whose length follows TimeType: 13 for 0,
        /// 10 for 1 or 2, 7 for 3. Unless IsSummary is set, rows are also grouped by trimmed,
        /// lower-cased site. A dictionary collects the groups, so rows need not be sorted. Any
        /// other TimeType leaves the length 0, and rows group by site alone.
        /// </summary>
        public static DataTable PLSaleOrderReportAnalyse(GoldSaleOrderAnalyes query) 
        {
            if (query.TimeBegin >= query.TimeEnd) return null;

            DataTable dt = DAL.Saleanalyse.PLOrderReportAnalyse(query);
            int Qlength = 0;
            // Null or empty DAL output returns null before any grouping.
            if (dt == null || dt.Rows.Count == 0) return null;

            //小时报表统计  统计小时段内数据 将分钟级统计方式改成小时级统计方式
            if (query.TimeType == 0) Qlength = 13;
            else if (query.TimeType == 1 || query.TimeType == 2) Qlength = 10;
            else if (query.TimeType == 3) Qlength = 7;

            Dictionary<string, SaleOrderReportEntity> NewTable = new Dictionary<string, SaleOrderReportEntity>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string webestiename = string.Empty;
                string time = string.Empty;
                int count = 0;
                decimal cost = 0;
                decimal pay = 0;
                // The CreateTime text must have at least Qlength characters for Substring to
                // succeed.
                time = dt.Rows[i]["CreateTime"].ToString().Substring(0, Qlength);
                webestiename = dt.Rows[i]["WebSiteMark"].ToString();
                count = 1;
                cost = dt.Rows[i]["TotalPrice"] != DBNull.Value ? decimal.Parse(dt.Rows[i]["TotalPrice"].ToString().Length > 0 ? dt.Rows[i]["TotalPrice"].ToString() : "0") : 0;
                pay = dt.Rows[i]["RealPrice"] != DBNull.Value ? decimal.Parse(dt.Rows[i]["RealPrice"].ToString().Length > 0 ? dt.Rows[i]["RealPrice"].ToString() : "0") : 0;
                //IsSummary为true的时候不按区分站点
                string key = (query.IsSummary ? "" : webestiename.Trim().ToLower()) + ";" + time.Trim();
                // Example: site " SiteA " with time prefix T gives the key "sitea;T". With
                // IsSummary the key becomes ";T", so all sites merge into one group per period.
                if (NewTable.ContainsKey(key))
                {
                    SaleOrderReportEntity st = NewTable[key];
                    st.PlOrderCount += count;
                    st.PlOrderPrice += cost;
                    st.PlPayPrice += pay;
                }
                else
                {
                    SaleOrderReportEntity new_temp = new SaleOrderReportEntity();
                    // The stored WebSiteMark keeps the first row's original spelling, while the
                    // key uses the trimmed lower-case form.
                    new_temp.DateTime = time;
                    new_temp.PlOrderCount = count;
                    new_temp.PlOrderPrice = cost;
                    new_temp.PlPayPrice = pay;
                    new_temp.WebSiteMark = webestiename;
                    new_temp.Title = key;
                    NewTable.Add(key, new_temp);
                }
            }

            DataTable newdt = new DataTable();

            if (NewTable.Count == 0) return null;

            // The columns are added without a type, so they default to string, and counts and
            // amounts are stored as text.
            newdt.Columns.Add("CreateTime");
            newdt.Columns.Add("WebSiteMark");
            newdt.Columns.Add("OrderCount");
            newdt.Columns.Add("TotalPrice");
            newdt.Columns.Add("RealPrice");

            // One output row per group, in the order the dictionary enumerates its keys; with
            // IsSummary the site column is left empty.
            foreach (string tittle in NewTable.Keys)
            {
                 SaleOrderReportEntity st = NewTable[tittle] as SaleOrderReportEntity;
                if (st != null)
                    newdt.Rows.Add(st.DateTime, query.IsSummary ? "" : st.WebSiteMark, st.PlOrderCount, st.PlOrderPrice, st.PlPayPrice);
            }

            return newdt;
        }

        /// <summary>
        /// 点卡充值统计报表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DataTable AccountSaleOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // A begin time not before the end time returns null without querying.
            if (query.TimeBegin >= query.TimeEnd) return null;

            DataTable dt = DAL.Saleanalyse.AccountOrderReportAnalyse(query);
            return dt;
        }
        public static DataTable ItemSaleOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // Uses the same time-range check as AccountSaleOrderReportAnalyse before the item
            // query.
            if (query.TimeBegin >= query.TimeEnd) return null;

            DataTable dt = DAL.Saleanalyse.EpicItemOrderReportAnalyse(query);
            return dt;
        }

		/// <summary>
		/// 销售前台动态查询
		/// </summary>
		/// <param name="dic"></param>
		/// <returns></returns>
		public static DataTable GetDBData(Dictionary<string, object> dic) {
			// Passes the dictionary straight to DAL.Report.GetDBList and returns its table.
			return DAL.Report.GetDBList(dic);
		}

		/// <summary>
		/// 销售人员调整价格
		/// </summary>
		/// <param name="dic"></param>
		/// <returns></returns>
		public static bool UpdateSalePrice(Dictionary<string, decimal> _dic)
		{
			// Passes the dictionary of decimal values to the DAL unchanged and returns its success
			// flag.
			return DAL.Report.UpdateSalePrice(_dic);
		}
    }    
}
