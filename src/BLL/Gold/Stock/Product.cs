/*
 * Stock-side logic for game servers per website: per-server stock settings, price and stock value
 * records, price history and weighted average prices, all read and written through
 * DAL.StockProduct. Most methods copy DataSet rows into model objects, using defaults for DBNull,
 * and dispose the tables once copied. GetGameServerInfoList merges the cached game server list
 * with stored settings, so each server of a game appears once, either stored or defaulted.
 * PriceValueSet reads the current prices through GetDList before saving, so that only servers
 * whose price changed get a history row. The ValueChange overloads adjust stock values, and the
 * two-argument one passes the old value to the Trigger after a successful update.
 */
using System;
using System.Data;
using BLL.Sys;
using PickGold.Database;
using static BLL.DAL;
using Model;
using System.Collections;
using System.Collections.Generic;
using IBusiness.Gold.Stock;
using IBusiness;
namespace BLL.Gold.Stock
{
    [Serializable]
    public class Product : IBusiness.RemotingObject,IBusiness.Gold.Stock.IProduct
    {
        #region class
        /// <summary>
        /// Single shared instance, created on the first read of Value and returned on each later
        /// read; GetList is the only instance method, and the static methods do not need it.
        /// </summary>
        private static Product _Value;
        public static Product Value
        {
            get
            {
                if (_Value == null)
                {
                    _Value = new Product();
                }
                return _Value;
            }
        }
        /// <summary>
        /// 游戏服务器设置
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="gamecode"></param>
        /// <param name="infolist"></param>
        /// <returns></returns>
        public static bool GameServerSet(string websitemark, string gamecode, IList<StockGameServerInfo> infolist, Entity.SysUser operater)
        {
            // The settings list is passed to the store unchanged.
            return DAL.StockProduct.GameServerSet(websitemark, gamecode, infolist);
        }
        /// <summary>
        /// 获取库存中游戏区服务器线列表
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="gamecode"></param>
        /// <returns></returns>        
        public static IList<StockGameServerInfo> GetGameServerInfoList(string websitemark, string gamecode)
        {
            //判断websitemark和gamecode比较麻烦，这里还是不进行判断
            IList<StockGameServerInfo> infolist = new List<StockGameServerInfo>();

            // The filter selects stored settings by site mark and game code; the list of game
            // servers itself comes from the cache.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockGameServerInfo.WebSiteMark, websitemark);
            ht.Add(ARule.StockGameServerInfo.GameCode, gamecode);
            DataSet ds = DAL.StockProduct.SelectStockGameServerInfoList(ht);
            IList<GameServerInfo> gslist = CacheManager.GameServerList;
            DataTable tb = ds.Tables[0];
            for (int tt = 0; tt < gslist.Count; tt++)
            {
                StockGameServerInfo info = new StockGameServerInfo();
                if (gslist[tt].Code == null || gslist[tt].Code == string.Empty)
                    continue;
                // Only cached servers whose code, up to its first comma, equals gamecode belong to
                // this game; for example, code "A1,B2" is compared as "A1". Servers with a null or
                // empty code were skipped above.
                if (gslist[tt].Code.Substring(0, gslist[tt].Code.Split(',')[0].Length) == gamecode)
                {
                    // With no stored rows at all, every matching server gets a default entry: a
                    // new date-combined Guid, zero values and status, and the requested site mark.
                    if (tb.Rows == null || tb.Rows.Count == 0)
                    {
                        //表示还没有设置过
                        info.GameServerCode = gslist[tt].Code;
                        info.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        info.StorageSafeValue = 0;
                        info.StorageSaveStatus = 0;
                        info.StorageSaveValue = 0;
                        info.WebSiteMark = websitemark;
                        infolist.Add(info);
                        continue;
                    }
                    else
                    {
                        bool IsExits = false;
                        // Looks for a stored row with exactly this server code; the first match
                        // supplies all fields, including its own site mark.
                        for (int i = 0; i < tb.Rows.Count; i++)
                        {

                            if (gslist[tt].Code == tb.Rows[i]["GameServerCode"].ToString())
                            {
                                IsExits = true;
                                info.GameServerCode = tb.Rows[i]["GameServerCode"].ToString();
                                info.Guid = (System.Guid)tb.Rows[i]["Guid"];
                                info.StorageSafeValue = (decimal)tb.Rows[i]["StorageSafeValue"];
                                info.StorageSaveStatus = (int)tb.Rows[i]["StorageSaveStatus"];
                                info.StorageSaveValue = (decimal)tb.Rows[i]["StorageSaveValue"];
                                info.WebSiteMark = tb.Rows[i]["WebSiteMark"].ToString();
                                infolist.Add(info);
                                break;
                            }
                        }
                        // A server with no stored row gets the same defaults as above, so the
                        // result lists every matching cached server once, whether or not it was
                        // ever set.
                        if (!IsExits)
                        {
                            info.GameServerCode = gslist[tt].Code;
                            info.Guid = PickGold.Database.Common.NewDateCombine().Value;
                            info.StorageSafeValue = 0;
                            info.StorageSaveStatus = 0;
                            info.StorageSaveValue = 0;
                            info.WebSiteMark = websitemark;
                            infolist.Add(info);
                            continue;
                        }
                        else
                            continue;
                    }
                }
            }
            // Rows are fully copied into infolist before the table and the set are disposed.
            tb.Dispose();
            ds.Dispose();
            return infolist;
        }
        /// <summary>
        /// 金币价格设定
        /// </summary>
        /// <param name="datalist"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool PriceValueSet(string websitemark, string gamecode, IList<StockValuePrice> datalist, Entity.SysUser operater)
        {
            // Empty input, or a site and game with no stored prices, is refused before anything is
            // saved; the stored prices are read before the save because they are needed afterwards
            // to find which prices changed.
            if (datalist == null || datalist.Count <= 0) return false;
            //获取源始数据
            Dictionary<string, StockValuePrice> dList = GetDList(websitemark, gamecode);
            if (dList.Count <= 0) return false ;
            bool result = DAL.StockProduct.StockValuePricerSet(websitemark, gamecode, datalist);
            if (result)
            {
                //价格发生修改
                IList<StockPriceHistory> lshlist = new List<StockPriceHistory>();
                for (int i = 0; i < datalist.Count; i++)
                {
                    // A history row is made only where the new price differs from the one read
                    // before the save: stored 1.20 with new 1.25 gives a row holding 1.25, and
                    // equal prices give none. The history list is passed on even when it is empty.
                    if (dList[datalist[i].GameServerCode].StockPrice != datalist[i].StockPrice)
                    {
                        StockPriceHistory lsh = new StockPriceHistory();
                        lsh.CreateTime = DateTime.Now;
                        lsh.GameServerCode = datalist[i].GameServerCode;
                        lsh.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        lsh.StockPrice = datalist[i].StockPrice;
                        lsh.WebSiteMark = datalist[i].WebSiteMark;
                        lshlist.Add(lsh);
                    }
                }
                OperateLog.InsertStockPriceHistory(lshlist);
            }
            return result;
        }


        /// <summary>
        /// Builds a lookup of current price rows keyed by server code; DBNull columns get defaults,
        /// and for a duplicate code the first row is kept. Missing or empty data gives an empty
        /// dictionary, never null.
        /// </summary>
        private static Dictionary<string, StockValuePrice> GetDList(string websitemark, string gamecode)
        {
            DataSet ds = StockProduct.StockValuePriceListSelect(websitemark, gamecode);
            Dictionary<string, StockValuePrice> dList = new Dictionary<string, StockValuePrice>();
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    StockValuePrice info = new StockValuePrice();
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : PickGold.Database.Common.NewDateCombine().Value;
                    info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                    info.StockPrice = dt.Rows[i]["StockPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockPrice"].ToString()) : 0;
                    info.StockStatus = dt.Rows[i]["StockStatus"] != DBNull.Value ? (int)dt.Rows[i]["StockStatus"] : 0;
                    info.StockType = dt.Rows[i]["StockType"] != DBNull.Value ? (int)dt.Rows[i]["StockType"] : 0;
                    info.StockValue = dt.Rows[i]["StockValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockValue"].ToString()) : 0;
                    info.SetStockValue = dt.Rows[i]["SetStockValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SetStockValue"].ToString()) : 0;
                    if (dList.ContainsKey(info.GameServerCode))
                    { }
                    else
                        dList.Add(info.GameServerCode, info);
                }
                dt.Dispose();
                ds.Dispose();
            }
            return dList;
        }
        public IList<ViewStockValuePrice> GetList(string websitemark, string gamecode)
        {
            // Both site mark and game code are required; otherwise null is returned rather than an
            // empty list.
            if (string.IsNullOrEmpty(websitemark) || string.IsNullOrEmpty(gamecode)) return null;
            DataSet ds = StockProduct.StockValuePriceListSelect(websitemark, gamecode);
            IList<ViewStockValuePrice> vSVpList = new List<ViewStockValuePrice>();
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                //获取源始数据
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["GameServerCode"] == null) continue;
                    ViewStockValuePrice viewInfo = new ViewStockValuePrice();
                    viewInfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : PickGold.Database.Common.NewDateCombine().Value;
                    viewInfo.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                    // SaleOrderValueNoSended, StorageValueNow and StockOrderValueNow are set to
                    // zero here rather than read from the row.
                    viewInfo.SaleOrderValueNoSended = 0;
                    viewInfo.SaveValue = dt.Rows[i]["StorageSaveValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StorageSaveValue"].ToString()) : 0;
                    viewInfo.StockPrice = dt.Rows[i]["StockPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockPrice"].ToString()) : 0;
                    viewInfo.StockStatus = dt.Rows[i]["StockStatus"] != DBNull.Value ? (int)dt.Rows[i]["StockStatus"] : 0;
                    viewInfo.StockType = dt.Rows[i]["StockType"] != DBNull.Value ? (int)dt.Rows[i]["StockType"] : 0;
                    viewInfo.StockValue = dt.Rows[i]["StockValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockValue"].ToString()) : 0;
                    viewInfo.StorageValueNow = 0;
                    viewInfo.StockOrderValueNow = 0;
                    viewInfo.StorageValueSafe = dt.Rows[i]["StorageSafeValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StorageSafeValue"].ToString()) : 0;
                    viewInfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    viewInfo.SetStockValue = dt.Rows[i]["SetStockValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SetStockValue"].ToString()) : 0;
                    viewInfo.HandPrice = dt.Rows[i]["HandPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["HandPrice"]) : 0;
                    vSVpList.Add(viewInfo);
                }
                dt.Dispose();
                ds.Dispose();
            }
            return vSVpList;
        }

        /// <summary>
        /// Sums the unsent quantity of this server's orders and removes each counted order from the
        /// caller's list, so the list shrinks with each call and no order is counted again for
        /// another server. A resent order counts ResendNumber minus ResendGivenValue, e.g. 5 - 2 =
        /// 3; any other order counts SaleTotalValue minus GivenValue, e.g. 100 - 40 = 60.
        /// </summary>
        public static decimal GetServerOrderValue(string gameservercode, IList<SaleOrderInfo> senddinglist)
        {
            decimal value = 0;
            // Walking backwards keeps the indexes of unvisited items valid while RemoveAt takes
            // items out.
            for (int i = senddinglist.Count - 1; i >= 0; i--)
            {
                if (senddinglist[i].GameServerCode != gameservercode) continue;

                if (senddinglist[i].ResendNumber > 0)
                    value += senddinglist[i].ResendNumber - senddinglist[i].ResendGivenValue;
                else
                    value += senddinglist[i].SaleTotalValue - senddinglist[i].GivenValue;
                senddinglist.RemoveAt(i);
            }
            return value;
        }


        /// <summary>
        /// 获取平均价格信息
        /// </summary>
        /// <param name="gameCode"></param>
        /// <returns></returns>
        public static Decimal GetAvgPriceInfo(string gameCode)
        {
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockValuePrice.GameCode, gameCode);
            DataTable tb = DAL.StockProduct.SelectStockAvgPrice(ht).Tables[0];
            if (tb == null || tb.Rows.Count <= 0) return 0;
            decimal valTotal = 0;
            decimal valNumberTotal = 0;
            decimal val = 0, valNumber = 0;
            // Computes a stock-weighted average: rows (price 2, stock 100) and (price 4, stock
            // 300) give (200 + 1200) / 400 = 3.5. A DBNull price or stock counts as 0.
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                val = tb.Rows[i]["StoragePriceAvg"] != DBNull.Value ? Convert.ToDecimal(tb.Rows[i]["StoragePriceAvg"].ToString()) : 0;
                valNumber = tb.Rows[i]["StorageValue"] != DBNull.Value ? Convert.ToDecimal(tb.Rows[i]["StorageValue"].ToString()) : 0;
                valNumberTotal += valNumber;
                valTotal += val * valNumber;
            }
            decimal valResult = 0;
            // When total stock is zero the result stays 0 instead of dividing by zero.
            if (valNumberTotal != 0)
                valResult = valTotal / valNumberTotal;
            tb.Dispose();
            return valResult;
        }
        #endregion
        #region value


        /// <summary>
        /// 取得配置实体信息
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="gameservercode"></param>
        /// <returns></returns>
        public static StockValuePrice GetValuePriceInfo(string websitemark, string gameservercode)
        {
            // The server code is stored under the GameCode key, and only the first returned row is
            // used.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockValuePrice.WebSiteMark, websitemark);
            ht.Add(ARule.StockValuePrice.GameCode, gameservercode);
            DataSet ds = DAL.StockProduct.SelectStockValuePriceList(ht);
            // A missing data set, table or row gives null, which ValueChange treats as failure.
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) return null;
            DataTable dt = ds.Tables[0];

            StockValuePrice info = new StockValuePrice();
            info.GameServerCode = dt.Rows[0]["GameServerCode"] != DBNull.Value ? dt.Rows[0]["GameServerCode"].ToString() : "";
            // A missing Guid becomes Guid.Empty here, while GetDList and GetList generate a new
            // one instead.
            info.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : System.Guid.Empty;
            info.StockPrice = dt.Rows[0]["StockPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["StockPrice"].ToString()) : 0;
            info.StockStatus = dt.Rows[0]["StockStatus"] != DBNull.Value ? (int)dt.Rows[0]["StockStatus"] : 0;
            info.StockType = dt.Rows[0]["StockType"] != DBNull.Value ? (int)dt.Rows[0]["StockType"] : 0;
            info.StockValue = dt.Rows[0]["StockValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["StockValue"].ToString()) : 0;


            info.WebSiteMark = dt.Rows[0]["WebSiteMark"] != DBNull.Value ? dt.Rows[0]["WebSiteMark"].ToString() : "";
            info.SetStockValue = dt.Rows[0]["SetStockValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["SetStockValue"].ToString()) : 0;


            dt.Dispose();
            ds.Dispose();

            return info;
        }
        /// <summary>
        /// 获取价格库存
        /// </summary>
        /// <param name="dicquery"></param>
        /// <returns></returns>
        public static DataTable GetValuePriceList(Dictionary<string, object> dicquery)
        {
            // Both the "site" and "gamecode" keys must be present; the first table is returned as
            // is, or null when it has no rows.
            if (dicquery == null || !dicquery.ContainsKey("site") || !dicquery.ContainsKey("gamecode")) return null;
            string websitemark = dicquery["site"].ToString();
            string gamecode = dicquery["gamecode"].ToString();


            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockValuePrice.WebSiteMark, websitemark);
            ht.Add(ARule.StockValuePrice.GameCode, gamecode);
            DataSet ds = DAL.StockProduct.SelectStockValuePriceList(ht);
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) return null;
            return ds.Tables[0];
        }
        /// <summary>
        /// 获取库存价格信息
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static DataTable GetPriceInfo(Dictionary<string, List<string>> d)
        {
            // Unlike GetValuePriceList, an empty table is returned as is; null comes back only
            // when there is no table.
            DataSet ds = DAL.StockProduct.SelectStockPriceList(d);
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// 发生变化
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="gameservercode"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ValueChange(string websitemark, string gameservercode, decimal value)
        {
            StockValuePrice info = GetValuePriceInfo(websitemark, gameservercode);
            if (info == null) return false;
            Hashtable ht = new Hashtable();
            // The delta is added to SetStockValue; a sum at or below zero is stored as 0 with
            // StockType -1, otherwise StockType is 0. Example: SetStockValue 50 with value -80
            // gives -30, saved as 0 with type -1; value +20 gives 70 with type 0.
            decimal valueSet = info.SetStockValue + value;
            if (valueSet <= 0)
            {
                valueSet = 0;
                ht.Add(ARule.StockValuePrice.StockType, -1);
            }
            else
            {
                ht.Add(ARule.StockValuePrice.StockType, 0);
            }
            ht.Add(ARule.StockValuePrice.WebSiteMark, websitemark);
            ht.Add(ARule.StockValuePrice.GameCode, gameservercode);
            ht.Add(ARule.StockValuePrice.SetStockValue, valueSet);
            // The update targets the row found above, by its Guid.
            return DAL.StockProduct.UpdateStockValuePrice(ht, info.Guid);
        }

        /// <summary>
        /// 库存变化时调用
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="gameservercode"></param>
        /// <returns></returns>
        public static bool ValueChange(string websitemark, string gameservercode)
        {
            // Only the empty string is checked: an empty server code stops here, and an empty site
            // mark is replaced by a fixed default mark, while null passes on to the store call.
            if (gameservercode == string.Empty) return false;
            if (websitemark == string.Empty)
                websitemark = "15995";

            // A negative result, like the -1 start value, means no update; only a result of zero
            // or more calls StockValueChangeCall with the old stock value. Any exception from the
            // update returns true without calling the trigger.
            decimal oldstockvalue = -1;
            try
            {
                oldstockvalue = StockProduct.StockValueUpdate(websitemark, gameservercode);
            }
            catch { return true; }
            if (oldstockvalue >= 0)
                //如果更新成功
                Trigger.StockValueChangeCall(websitemark, gameservercode, oldstockvalue);
            return true;
        }

        /// <summary>
        /// 库存变化
        /// </summary>
        /// <param name="value">业务库存数量</param>
        /// <returns></returns>
        public static bool ValueChangeOther(string websitemark, string gameservercode, decimal value)
        {
            // The result of the store call is not checked; the method returns true in every case,
            // including an empty server code, where nothing is written.
            if (gameservercode != string.Empty)
                StockProduct.StockUpdateValue(websitemark, gameservercode, value);
            return true;
        }

        #endregion


    }
}
