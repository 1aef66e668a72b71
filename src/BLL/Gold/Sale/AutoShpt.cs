/*
 * Moves gold sale orders through automatic delivery from stock. It reads sale orders, stock prices
 * and stock orders from DAL.GameAutoBuyManage into model lists, and writes status and given-amount
 * changes back. The two OutStorage methods load the pending sale orders for one game server
 * through GetOrderInfoList and share one stock quantity among them in the order returned, creating
 * one stock order for each sale order served. SysOutStorage does the same for stock orders that
 * already name their sale order, which it finds through Search, and SetProb reverses such an
 * allocation. Order logs are written only when Common.RunAtForm is true, except in unAutoShpt and
 * SetComplete, which log whenever an operator is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Entity;
using System.Collections;
using Arguments;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 自动收货。
    /// </summary>
    public class AutoShpt
    {
        /// <summary>
        /// 游戏自动发货.
        /// </summary>
        /// <param name="mList"> 游戏自动发货信息的列表</param>
        /// <returns></returns>
        public static bool Update(List<Model.GameServerAutoBuy> mList)
        {
            // Passes the list to the data layer unchanged and returns the data layer's success
            // flag.
            return DAL.GameAutoBuyManage.Update(mList);
        }

        /// <summary>
        /// 获取游戏自动发货类的列表。
        /// </summary>
        /// <param name="gameCode"> 游戏code</param>
        /// <returns></returns>
        public static System.Data.DataSet SelectList(string gameCode)
        {
            // Returns the data layer's DataSet for the game code as is, without mapping it to
            // model objects.
            return DAL.GameAutoBuyManage.SelectList(gameCode);
        }

        /// <summary>
        /// 搜索订单列表
        /// </summary>
        /// <param name="args"> 金币销售订单查询操作参数</param>
        /// <param name="operater"> 系统用户实体</param>
        /// <returns></returns>
        public static IList<Model.SaleOrderInfo> Search(GoldSaleOrderQuery args, Entity.SysUser operater)
        {
            // A null query gives null, while a query that matches nothing gives an empty list, so
            // callers must handle both results.
            if (args == null) return null;
            IList<Model.SaleOrderInfo> li = new List<Model.SaleOrderInfo>();
            // Only filters that carry a value go into the table. An empty Email or OrderCode, a
            // DateTime.MinValue time, or a null or empty array leaves that condition out of the
            // data-layer query rather than matching blank values.
            System.Collections.Hashtable ht = new System.Collections.Hashtable();

            if (args.Email != null && args.Email != string.Empty)
                ht.Add(Model.ARule.SaleOrderInfo.Email, args.Email);
            if (args.EndTime != DateTime.MinValue)
                ht.Add(Model.ARule.SaleOrderInfo.EndTime, args.EndTime);

            if (args.GameServers != null && args.GameServers.Length > 0)
                ht.Add(Model.ARule.SaleOrderInfo.GameServers, args.GameServers);

            if (args.OrderCode != null && args.OrderCode != string.Empty)
                ht.Add(Model.ARule.SaleOrderInfo.Code, args.OrderCode);
            if (args.StartTime != DateTime.MinValue)
                ht.Add(Model.ARule.SaleOrderInfo.StartTime, args.StartTime);
            if (args.WebSties != null && args.WebSties.Length > 0)
                ht.Add(Model.ARule.SaleOrderInfo.WebSites, args.WebSties);

            // Flag is added unconditionally, so the query's Flag value is passed to the data layer
            // even when the caller set no other field.
            ht.Add(Model.ARule.SaleOrderInfo.Flag, args.Flag);

            // The keys come from Model.ARule.SaleOrderInfo and are read by the data layer to build
            // its conditions. Only the first table of the result is mapped.
            System.Data.DataSet ds = DAL.GameAutoBuyManage.SelectSaleOrderInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0) return li;
            System.Data.DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.SaleOrderInfo m = new Model.SaleOrderInfo();
                // Each column falls back to 0, an empty string, DateTime.MinValue or Guid.Empty
                // when it holds DBNull. Decimal columns go through ToString and Convert.ToDecimal,
                // so their text is parsed with the current culture. Int, DateTime and Guid columns
                // are unboxed directly, so the stored type must match the cast exactly or an
                // InvalidCastException is thrown.
                m.BonusValue = dt.Rows[i]["BonusValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["BonusValue"].ToString()) : 0;
                m.BrowserLanguage = dt.Rows[i]["BrowserLanguage"] != System.DBNull.Value ? dt.Rows[i]["BrowserLanguage"].ToString() : "";
                m.CharacterName = dt.Rows[i]["CharacterName"] != System.DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                m.Code = dt.Rows[i]["Code"] != System.DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                m.Comments = dt.Rows[i]["Comments"] != System.DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                m.CreateIP = dt.Rows[i]["CreateIP"] != System.DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                m.CreateTime = dt.Rows[i]["CreateTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                m.Email = dt.Rows[i]["Email"] != System.DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                m.FromUrl = dt.Rows[i]["FromUrl"] != System.DBNull.Value ? dt.Rows[i]["FromUrl"].ToString() : "";
                m.Fullname = dt.Rows[i]["Fullname"] != System.DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                m.GameServerCode = dt.Rows[i]["GameServerCode"] != System.DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                m.GivenValue = dt.Rows[i]["GivenValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["GivenValue"].ToString()) : 0;
                // A null Guid becomes Guid.Empty, which unAutoShpt and SetComplete reject before
                // writing anything.
                m.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                m.OrderCheckStatus = dt.Rows[i]["OrderCheckStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["OrderCheckStatus"] : 0;
                m.OrderRate = dt.Rows[i]["OrderRate"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                m.OrderRateName = dt.Rows[i]["OrderRateName"] != System.DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                m.OrderType = dt.Rows[i]["OrderType"] != System.DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                m.PayMethod = dt.Rows[i]["PayMethod"] != System.DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                m.PhoneOne = dt.Rows[i]["PhoneOne"] != System.DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                m.PhoneTwo = dt.Rows[i]["PhoneTwo"] != System.DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";

                // ResendNumber is read as a decimal quantity. OutStorage and SysOutStorage add it
                // to the amount an order is still owed.
                m.ResendNumber = dt.Rows[i]["ResendNumber"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendNumber"].ToString()) : 0;
                m.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendGivenValue"].ToString()) : 0;
                m.ResendStatus = dt.Rows[i]["ResendStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["ResendStatus"] : 0;

                m.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalPrice"].ToString()) : 0;
                m.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalValue"].ToString()) : 0;
                m.Status = dt.Rows[i]["Status"] != System.DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                m.WebSiteMark = dt.Rows[i]["WebSiteMark"] != System.DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                m.LockStatus = dt.Rows[i]["LockStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["LockStatus"] : 0;
                m.LockUserCode = dt.Rows[i]["LockUserCode"] != System.DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : "";
                m.LockUserName = dt.Rows[i]["LockUserName"] != System.DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : "";
                m.LocalPriceTime = dt.Rows[i]["LocalPriceTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["LocalPriceTime"] : DateTime.MinValue;
                m.TranStates = dt.Rows[i]["TranStates"] != System.DBNull.Value ? (int)dt.Rows[i]["TranStates"] : 0;
                m.Flag = dt.Rows[i]["Flag"] != System.DBNull.Value ? (int)dt.Rows[i]["Flag"] : 0;

                // Prefixing "0" turns a DBNull, whose string form is empty, into "0" and so into
                // 0, and keeps a stored 5 as "05", which parses to 5. The two string fields below
                // use the same concatenation to turn DBNull into an empty string.
                m.ExtendFlags = int.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                m.ExtendStatus = "" + dt.Rows[i]["ExtendStatus"];
                m.OnlineInfo = "" + dt.Rows[i]["OnlineInfo"];
                li.Add(m);
            }
            // The table and set are disposed after mapping, because the returned list holds only
            // the model objects built from them.
            dt.Dispose(); ds.Dispose();
            return li;
        }

        /// <summary>
        /// 取消游戏自动发货
        /// </summary>
        /// <param name="orderInfo"> 订单信息实体</param>
        /// <param name="operater"> 操作系统用户</param>
        /// <returns></returns>
        public static bool unAutoShpt(Model.SaleOrderInfo orderInfo, SysUser operater)
        {
            // orderInfo must not be null. An order without a Guid returns false before anything is
            // written.
            if (orderInfo.Guid == System.Guid.Empty) return false;
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            // Flag is set to 1 under the same key that Search filters on. The log below is written
            // only after this update succeeds.
            ht.Add(Model.ARule.SaleOrderInfo.Flag, 1);
            if(!DAL.GameAutoBuyManage.UpdateSaleOrder(ht, orderInfo.Guid))
                return false;
            if (null != operater)
            {
                Model.SaleOrderLog log = new Model.SaleOrderLog();
                // The log time is UTC moved forward eight hours, a fixed offset that does not
                // depend on the server's time zone.
                log.CreateTime = DateTime.UtcNow.AddHours(8);
                // Log rows get their Guid from PickGold.Database.Common.NewDateCombine, as every
                // order log and new stock order in this class does.
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = orderInfo.Guid;
                log.OrderTime = orderInfo.CreateTime;
                // OrderStatus comes from the entity passed in, so it is the status the caller last
                // read, not one reloaded after the update.
                log.OrderStatus = orderInfo.Status;
                log.LogConetent = "修改订单。[取消自动收货。]";
                // The operator is cast to Model.UserSystemInfo to read the code and name stored
                // with the log.
                log.CreateUserCode = ((Model.UserSystemInfo)operater).UserCode;
                log.CreateUsername = ((Model.UserSystemInfo)operater).Username;
                log.State = 0;
                // The method returns true once the update has succeeded, whatever this log call
                // returns.
                Order.Value.LogAdd(log, operater);
            }
            return true;
        }

        /// <summary>
        /// 订单设置为已完成。
        /// </summary>
        /// <param name="orderInfo"> 订单信息实体</param>
        /// <param name="operater"> 操作系统用户</param>
        /// <returns></returns>
        public static bool SetComplete(Model.SaleOrderInfo orderInfo, SysUser operater)
        {
            // orderInfo must not be null. An empty Guid returns false with no update and no log.
            if (orderInfo.Guid == System.Guid.Empty) return false;
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            // Only Status is written, set to IsComplete; GivenValue and Flag keep their stored
            // values.
            ht.Add(Model.ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.IsComplete);
            if(!DAL.GameAutoBuyManage.UpdateSaleOrder(ht, orderInfo.Guid))
                return false;
            if (null != operater)
            {
                Model.SaleOrderLog log = new Model.SaleOrderLog();
                // Uses the same fixed eight-hour shift from UTC as unAutoShpt, whereas the
                // OutStorage paths stamp their logs with local DateTime.Now.
                log.CreateTime = DateTime.UtcNow.AddHours(8);
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = orderInfo.Guid;
                log.OrderTime = orderInfo.CreateTime;
                // The logged status is the one the entity held before IsComplete was written.
                log.OrderStatus = orderInfo.Status;
                log.LogConetent = "修改订单。[取消自动收货。]";
                log.CreateUserCode = ((Model.UserSystemInfo)operater).UserCode;
                log.CreateUsername = ((Model.UserSystemInfo)operater).Username;
                log.State = 0;
                Order.Value.LogAdd(log, operater);
            }
            return true;
        }

        /// <summary>
        /// 订单自动发货检测。
        /// </summary>
        /// <param name="gameServerCode">游戏服code</param>
        /// <returns></returns>
        public static bool IsAutoShpt(string gameServerCode)
        {
            // The server's auto-buy record is read fresh on each call. The data layer must return
            // an object, because Flag is read without a null check.
            GameServerAutoBuy GSAutoBuy = DAL.GameAutoBuyManage.SelectGameServerAutobuy(gameServerCode);
            // Flag 0 means automatic delivery is off, and any other value counts as on.
            if (GSAutoBuy.Flag == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 获取库存价格列表
        /// </summary>
        /// <param name="websitemark">站点标识</param>
        /// <param name="gamecode">游戏code</param>
        /// <returns></returns>
        public static IList<Model.ViewStockValuePrice> GetList(string websitemark,string gamecode)
        {
            // Unlike Search, both filters are added even when empty, so the data layer receives a
            // website mark and a game code on every call.
            System.Collections.Hashtable ht = new System.Collections.Hashtable();

            ht.Add(Model.ARule.StockValuePrice.WebSiteMark, websitemark);
            ht.Add(Model.ARule.StockValuePrice.GameCode, gamecode);
            System.Data.DataSet ds = DAL.GameAutoBuyManage.GetGameServerStock(ht);
            IList<Model.ViewStockValuePrice> li = new List<Model.ViewStockValuePrice>();//定义一个装载类的列表

            if (null != ds && ds.Tables.Count > 0)//判断数据集是否为空
            {
                System.Data.DataTable dt = ds.Tables[0];//读取数据集
                // 生成类的列表
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["GameServerCode"] == null) continue;
                    Model.ViewStockValuePrice m = new Model.ViewStockValuePrice();
                    // A row without a Guid gets a newly generated one, so the view object never
                    // carries DBNull; such a Guid differs on each call.
                    m.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : PickGold.Database.Common.NewDateCombine().Value;   //不能是DBNull类型        
                    m.GameServerCode = dt.Rows[i]["GameServerCode"] != System.DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                    // SaleOrderValueNoSended, StorageValueNow and StockOrderValueNow are not read
                    // from the row and start at 0 here.
                    m.SaleOrderValueNoSended = 0;
                    m.SaveValue = dt.Rows[i]["StorageSaveValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StorageSaveValue"].ToString()) : 0;
                    m.StockPrice = dt.Rows[i]["StockPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockPrice"].ToString()) : 0;
                    m.StockStatus = dt.Rows[i]["StockStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["StockStatus"] : 0;
                    m.StockType = dt.Rows[i]["StockType"] != System.DBNull.Value ? (int)dt.Rows[i]["StockType"] : 0;
                    // IsAutoShpt queries the data layer once per row, so a result of n rows costs
                    // n extra lookups. When automatic delivery is on for the server, StockValue
                    // and SetStockValue both take TotalValue; otherwise each takes its own column.
                    // For example, a row with TotalValue 500, StockValue 300 and SetStockValue 200
                    // yields 500 and 500 when the flag is on, and 300 and 200 when it is off.
                    if (IsAutoShpt(m.GameServerCode))
                    {
                        m.StockValue = dt.Rows[i]["TotalValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TotalValue"].ToString()) : 0;
                        m.SetStockValue = dt.Rows[i]["TotalValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TotalValue"].ToString()) : 0;
                    }
                    else
                    {
                        m.StockValue = dt.Rows[i]["StockValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockValue"].ToString()) : 0;
                        m.SetStockValue = dt.Rows[i]["SetStockValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SetStockValue"].ToString()) : 0;
                    }
                    
                    m.StorageValueNow = 0;
                    m.StockOrderValueNow = 0;
                    // StorageSafeValue and StorageSaveValue are separate columns, mapped to
                    // StorageValueSafe and SaveValue respectively.
                    m.StorageValueSafe = dt.Rows[i]["StorageSafeValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StorageSafeValue"].ToString()) : 0; 
                    m.WebSiteMark = dt.Rows[i]["WebSiteMark"] != System.DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    li.Add(m);
                }
                dt.Dispose(); ds.Dispose();//释放数据集
            }
            // A missing DataSet or one with no tables gives an empty list, not null.
            return li;//返回列表
        }
        /// <summary>
        /// 获取未发货订单列表
        /// </summary>
        /// <param name="gameServerCode">游戏服code</param>
        /// <returns></returns>
        public static IList<Model.SaleOrderInfo> GetOrderInfoList(string gameServerCode)
        {
            // The game server code is passed as a single string under the GameServers key, where
            // Search passes an array. No Flag filter is added, so which orders come back is
            // decided by the data-layer query alone.
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            ht.Add(Model.ARule.SaleOrderInfo.GameServers, gameServerCode);
            IList<Model.SaleOrderInfo> li = new List<Model.SaleOrderInfo>();
            System.Data.DataSet ds = DAL.GameAutoBuyManage.SelectSaleOrderInfoList(ht);
            if (ds == null || ds.Tables.Count <= 0) return li;
            System.Data.DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows are mapped with the same DBNull defaults as Search. The OutStorage methods
                // read SaleTotalValue, BonusValue, ResendNumber, GivenValue, ResendGivenValue,
                // SaleTotalPrice, Guid, Code, Status and CreateTime from these objects.
                Model.SaleOrderInfo m = new Model.SaleOrderInfo();
                m.BonusValue = dt.Rows[i]["BonusValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["BonusValue"].ToString()) : 0;
                m.BrowserLanguage = dt.Rows[i]["BrowserLanguage"] != System.DBNull.Value ? dt.Rows[i]["BrowserLanguage"].ToString() : "";
                m.CharacterName = dt.Rows[i]["CharacterName"] != System.DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                m.Code = dt.Rows[i]["Code"] != System.DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                m.Comments = dt.Rows[i]["Comments"] != System.DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                m.CreateIP = dt.Rows[i]["CreateIP"] != System.DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                m.CreateTime = dt.Rows[i]["CreateTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                m.Email = dt.Rows[i]["Email"] != System.DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                m.FromUrl = dt.Rows[i]["FromUrl"] != System.DBNull.Value ? dt.Rows[i]["FromUrl"].ToString() : "";
                m.Fullname = dt.Rows[i]["Fullname"] != System.DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                m.GameServerCode = dt.Rows[i]["GameServerCode"] != System.DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                m.GivenValue = dt.Rows[i]["GivenValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["GivenValue"].ToString()) : 0;
                m.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                m.OrderCheckStatus = dt.Rows[i]["OrderCheckStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["OrderCheckStatus"] : 0;
                m.OrderRate = dt.Rows[i]["OrderRate"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                m.OrderRateName = dt.Rows[i]["OrderRateName"] != System.DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                m.OrderType = dt.Rows[i]["OrderType"] != System.DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                m.PayMethod = dt.Rows[i]["PayMethod"] != System.DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                m.PhoneOne = dt.Rows[i]["PhoneOne"] != System.DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                m.PhoneTwo = dt.Rows[i]["PhoneTwo"] != System.DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";

                m.ResendNumber = dt.Rows[i]["ResendNumber"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendNumber"].ToString()) : 0;
                m.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendGivenValue"].ToString()) : 0;
                m.ResendStatus = dt.Rows[i]["ResendStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["ResendStatus"] : 0;

                m.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalPrice"].ToString()) : 0;
                m.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalValue"].ToString()) : 0;
                m.Status = dt.Rows[i]["Status"] != System.DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                m.WebSiteMark = dt.Rows[i]["WebSiteMark"] != System.DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                m.LockStatus = dt.Rows[i]["LockStatus"] != System.DBNull.Value ? (int)dt.Rows[i]["LockStatus"] : 0;
                m.LockUserCode = dt.Rows[i]["LockUserCode"] != System.DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : "";
                m.LockUserName = dt.Rows[i]["LockUserName"] != System.DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : "";
                m.LocalPriceTime = dt.Rows[i]["LocalPriceTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["LocalPriceTime"] : DateTime.MinValue;
                m.TranStates = dt.Rows[i]["TranStates"] != System.DBNull.Value ? (int)dt.Rows[i]["TranStates"] : 0;
                m.Flag = dt.Rows[i]["Flag"] != System.DBNull.Value ? (int)dt.Rows[i]["Flag"] : 0;

                m.ExtendFlags = int.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                m.ExtendStatus = "" + dt.Rows[i]["ExtendStatus"];
                m.OnlineInfo = "" + dt.Rows[i]["OnlineInfo"];
                li.Add(m);
            }
            dt.Dispose(); ds.Dispose();
            return li;
        }


        /// <summary>
        /// 库存通宝出款
        /// </summary>
        /// <param name="handleargs">gold sale order handle argument</param>
        /// <param name="operater">sys user</param>
        /// <returns></returns>
        public bool OutStorage(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            // OtherData must be a Hashtable holding a Model.StockOrderInfo under
            // "modelStockOrderInfo" and the game server code under "gamecode". A missing
            // "gamecode" entry throws at ToString below, and the template is dereferenced only
            // when an order is actually served.
            ht = (System.Collections.Hashtable)handleargs.OtherData;

            Model.StockOrderInfo modelStockOrderInfo = (Model.StockOrderInfo)ht["modelStockOrderInfo"];//出款库存订单详细
            string gamecode = ht["gamecode"].ToString();//游戏code
            // outQuantity is the stock still to hand out. It only goes down as orders are served,
            // and once it reaches 0 every later order is skipped.
            decimal outQuantity = handleargs.TradeValue;//计划出款数量
            
                // Pending orders are served in the order the data layer returns them, so earlier
                // rows are filled first.
                System.Collections.Generic.List<Model.SaleOrderInfo> orderinfo = new List<Model.SaleOrderInfo>(BLL.Gold.Sale.AutoShpt.GetOrderInfoList(gamecode));   
            if(orderinfo.Count>0)
            {
                for(int i=0;i<orderinfo.Count;i++)
                {
                    Model.StockOrderInfo stockorderinfo = new Model.StockOrderInfo();

                    // sendvalue is what the order is still owed: the amount sold, plus bonus, plus
                    // resend quantity, less what was already given and resent. For example, 1000 +
                    // 50 + 0 − (300 + 0) = 750.
                    decimal sendvalue = orderinfo[i].SaleTotalValue + orderinfo[i].BonusValue + orderinfo[i].ResendNumber - (orderinfo[i].GivenValue + orderinfo[i].ResendGivenValue);

                    // Orders that owe zero or less are passed over, and so is every order once the
                    // stock is used up. Neither case updates the sale order or creates a stock
                    // order.
                    if(outQuantity>0 && sendvalue >0)
                    {

                        Hashtable httemp = new Hashtable();

                        // When the stock left covers the amount owed (equal counts too), the
                        // order is fully given and Status is set to WaitSend.
                        if (outQuantity >= sendvalue)
                        {
                            // GivenValue is written as an absolute value computed from the copy
                            // loaded above: with 300 already given and 750 owed, it becomes 1050.
                            httemp.Add(Model.ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.WaitSend);
                            httemp.Add(Model.ARule.SaleOrderInfo.GivenValue, orderinfo[i].GivenValue + sendvalue);
                            // A failed update returns false at once. Sale orders and stock orders
                            // written for earlier rows are not revisited here.
                            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(httemp, orderinfo[i].Guid))
                                return false;
                            if (Common.RunAtForm == true)
                            {
                                Model.SaleOrderLog log = new Model.SaleOrderLog();
                                // Sale order logs here are stamped with local DateTime.Now and
                                // record the status loaded before this update.
                                log.CreateTime = DateTime.Now;
                                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                                log.GuidOrder = orderinfo[i].Guid;
                                log.OrderTime = orderinfo[i].CreateTime;
                                log.OrderStatus = orderinfo[i].Status;
                                log.LogConetent = "网站自动发货：" + sendvalue;
                                log.State = 0;
                                Order.Value.LogAdd(log, operater);
                            }
                            // Continuing the example, 900 in stock against 750 owed leaves 150 for
                            // the next order.
                            outQuantity = outQuantity - sendvalue;
                            stockorderinfo.StockTotalValue = sendvalue;
                            // StockTotalPrice is the sale order's SaleTotalPrice multiplied by the
                            // quantity taken, here SaleTotalPrice × 750.
                            stockorderinfo.StockTotalPrice = orderinfo[i].SaleTotalPrice * sendvalue;
                        }
                        else
                        {
                            // Partial fill: the order receives all remaining stock and its Status
                            // is not written, so it keeps its stored value. With 150 left against
                            // 400 owed, GivenValue grows by 150 and the order still owes 250.
                            httemp.Add(Model.ARule.SaleOrderInfo.GivenValue, orderinfo[i].GivenValue + outQuantity);

                            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(httemp, orderinfo[i].Guid))
                                return false;

                            if (Common.RunAtForm == true)
                            {
                                Model.SaleOrderLog log = new Model.SaleOrderLog();
                                log.CreateTime = DateTime.Now;
                                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                                log.GuidOrder = orderinfo[i].Guid;
                                log.OrderTime = orderinfo[i].CreateTime;
                                log.OrderStatus = orderinfo[i].Status;
                                log.LogConetent = "网站自动发货：" + outQuantity;
                                log.State = 0;
                                Order.Value.LogAdd(log, operater);
                            }
                            stockorderinfo.StockTotalValue = outQuantity;
                            stockorderinfo.StockTotalPrice = orderinfo[i].SaleTotalPrice * outQuantity;
                            // Setting outQuantity to 0 makes the check above skip every later
                            // order.
                            outQuantity = 0;
                        }
                    
                        // Each served sale order gets its own stock order. The new order copies
                        // its account, contact and user fields from the template and links back to
                        // the sale order through SaleOrderCode.
                        stockorderinfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        // The code is the local time, formatted from the year down to five digits
                        // of fractions of a second.
                        stockorderinfo.Code = System.DateTime.Now.ToString("yyyyMMddHHmmssfffff");//生成订单编号
                        stockorderinfo.CreateIP = modelStockOrderInfo.CreateIP;
                        stockorderinfo.AccountBank = modelStockOrderInfo.AccountBank;
                        stockorderinfo.AccountCode = modelStockOrderInfo.AccountCode;
                        stockorderinfo.AccountName = modelStockOrderInfo.AccountName;
                        stockorderinfo.CharacterName = modelStockOrderInfo.CharacterName;
                        stockorderinfo.CreateTime = System.DateTime.Now;
                        stockorderinfo.GameServerCode = modelStockOrderInfo.GameServerCode;
                        // The website mark is a fixed literal and is not taken from the template's
                        // WebSiteMark.
                        stockorderinfo.WebSiteMark = "15995";//取得订单站点标识
                        stockorderinfo.WebUserName = modelStockOrderInfo.WebUserName;
                        stockorderinfo.GuidUser = modelStockOrderInfo.GuidUser;
                        stockorderinfo.Linkman = modelStockOrderInfo.Linkman;
                        stockorderinfo.MSNQQ = modelStockOrderInfo.MSNQQ;
                        stockorderinfo.PhoneOne = modelStockOrderInfo.PhoneOne;
                        stockorderinfo.PhoneTwo = modelStockOrderInfo.PhoneTwo;
                        stockorderinfo.Remark = modelStockOrderInfo.Remark;
                        stockorderinfo.WebUserArea = modelStockOrderInfo.WebUserArea;
                        stockorderinfo.SaleOrderCode = orderinfo[i].Code;
                        stockorderinfo.BuyType = modelStockOrderInfo.BuyType;//出款方式（手动下单为0，自动下单时为1,转储为2）
                        // AutoShopOrderAdd takes the stock order by ref, so the log below reads
                        // Guid and Status from whatever object it leaves in the variable.
                        BLL.Gold.Stock.Order.AutoShopOrderAdd(ref stockorderinfo, null);


                        if (Common.RunAtForm == true)
                        {
                            Model.StockOrderLog log = new Model.StockOrderLog();
                            log.CreateTime = DateTime.Now;
                            log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                            log.GuidOrder = stockorderinfo.Guid;
                            log.LogContent = "站点订单";
                            log.OrderStatus = stockorderinfo.Status;
                            BLL.Gold.Stock.Order.LogAdd(log, operater);
                        }
                    }

                }
                // true means pending orders were found, even if none was served because the stock
                // or every owed amount was zero. false means the data layer returned no pending
                // orders.
                return true;
            }


            return false;
        }
        /// <summary>
        /// 库存通宝出款（execSQL方式）
        /// </summary>
        /// <param name="orderinfolist"></param>
        /// <returns></returns>
        public static bool OutStorage(ref List<Model.StockOrderInfo> orderinfolist, SysUser operater)
        {
            // The list must not be null. An empty list returns false without replacing the
            // caller's variable.
            if (orderinfolist.Count < 1)
                return false;
            // Only the first element is read. It supplies the game server code, the quantity to
            // hand out and the fields copied into each new stock order.
            Model.StockOrderInfo modelStockOrderInfo = orderinfolist[0];//出款库存订单详细
            string gamecode = modelStockOrderInfo.GameServerCode;//游戏code
            decimal outQuantity = modelStockOrderInfo.StockTotalValue;//计划出款数量

            // The caller's list is replaced before any work is done. On return, the variable holds
            // only the stock orders created by this call: empty if there were no pending orders,
            // or those created before a failed update.
            orderinfolist = new List<Model.StockOrderInfo>();

            // The template's GameServerCode is the filter passed to GetOrderInfoList.
            List<Model.SaleOrderInfo> orderinfo = new List<Model.SaleOrderInfo>(BLL.Gold.Sale.AutoShpt.GetOrderInfoList(gamecode));   
            if (orderinfo.Count > 0)
            {
                for (int i = 0; i < orderinfo.Count; i++)
                {
                    Model.StockOrderInfo stockorderinfo = new Model.StockOrderInfo();

                    // Uses the same owed-amount rule and filling order as the instance OutStorage,
                    // but writes no sale order or stock order logs.
                    decimal sendvalue = orderinfo[i].SaleTotalValue + orderinfo[i].BonusValue + orderinfo[i].ResendNumber - (orderinfo[i].GivenValue + orderinfo[i].ResendGivenValue);

                    if (outQuantity > 0 && sendvalue > 0)
                    {

                        Hashtable httemp = new Hashtable();

                        // With 900 in hand and 750 owed, the order moves to WaitSend and 150
                        // remains. With 150 in hand and 400 owed, it gets 150 and keeps its
                        // status, and the loop hands out nothing more.
                        if (outQuantity >= sendvalue)
                        {
                            httemp.Add(Model.ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.WaitSend);
                            httemp.Add(Model.ARule.SaleOrderInfo.GivenValue, orderinfo[i].GivenValue + sendvalue);
                            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(httemp, orderinfo[i].Guid))
                                return false;
                            outQuantity = outQuantity - sendvalue;
                            stockorderinfo.StockTotalValue = sendvalue;
                            stockorderinfo.StockTotalPrice = orderinfo[i].SaleTotalPrice * sendvalue;
                        }
                        else
                        {
                            httemp.Add(Model.ARule.SaleOrderInfo.GivenValue, orderinfo[i].GivenValue + outQuantity);

                            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(httemp, orderinfo[i].Guid))
                                return false;
                            stockorderinfo.StockTotalValue = outQuantity;
                            stockorderinfo.StockTotalPrice = orderinfo[i].SaleTotalPrice * outQuantity;
                            outQuantity = 0;
                        }

                        stockorderinfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        stockorderinfo.Code = System.DateTime.Now.ToString("yyyyMMddHHmmssfffff");//生成订单编号
                        stockorderinfo.CreateIP = modelStockOrderInfo.CreateIP;
                        stockorderinfo.AccountBank = modelStockOrderInfo.AccountBank;
                        stockorderinfo.AccountCode = modelStockOrderInfo.AccountCode;
                        stockorderinfo.AccountName = modelStockOrderInfo.AccountName;
                        stockorderinfo.CharacterName = modelStockOrderInfo.CharacterName;
                        stockorderinfo.CreateTime = System.DateTime.Now;
                        stockorderinfo.GameServerCode = modelStockOrderInfo.GameServerCode;
                        stockorderinfo.WebSiteMark = "15995";//取得订单站点标识
                        stockorderinfo.WebUserName = modelStockOrderInfo.WebUserName;
                        stockorderinfo.GuidUser = modelStockOrderInfo.GuidUser;
                        stockorderinfo.Linkman = modelStockOrderInfo.Linkman;
                        stockorderinfo.MSNQQ = modelStockOrderInfo.MSNQQ;
                        stockorderinfo.PhoneOne = modelStockOrderInfo.PhoneOne;
                        stockorderinfo.PhoneTwo = modelStockOrderInfo.PhoneTwo;
                        stockorderinfo.Remark = modelStockOrderInfo.Remark;
                        stockorderinfo.WebUserArea = modelStockOrderInfo.WebUserArea;
                        stockorderinfo.SaleOrderCode = orderinfo[i].Code;
                        stockorderinfo.BuyType = modelStockOrderInfo.BuyType;//出款方式（手动下单为0，自动下单时为1,转储为2）
                        // Each stock order is added to the output list after AutoShopOrderAdd, so
                        // the list holds the object that call leaves in the ref variable.
                        BLL.Gold.Stock.Order.AutoShopOrderAdd(ref stockorderinfo, null);
                        orderinfolist.Add(stockorderinfo);
                    }

                }
                // As in the instance overload, true only means that pending orders existed.
                return true;
            }


            return false;
        }

        /// <summary>
        /// 库存通宝出款
        /// </summary>
        /// <param name="orderinfolist"></param>
        /// <returns></returns>
        public static bool SysOutStorage(List<Model.StockOrderInfo> orderinfolist, Entity.SysUser operater)
        {
            List<Model.StockOrderInfo> orderinfolist2 = new List<Model.StockOrderInfo>();
            // The list must not be null, and an empty list returns false. Each item is a stock
            // order that is already built and names its sale order through SaleOrderCode.
            if (orderinfolist.Count > 0)
            {
                for (int i = 0; i < orderinfolist.Count; i++)
                {
                    // Items are handled one at a time: each stock order is added and its sale
                    // order updated before the next item is examined. A false return stops partway
                    // and leaves earlier items as written.
                    Model.StockOrderInfo stock = orderinfolist[i];
            
                    // A stock order whose sale order is not found is not added, and false is
                    // returned. Otherwise it is added before its sale order is updated.
                    if (Search(new Arguments.GoldSaleOrderQuery { OrderCode = stock.SaleOrderCode }, operater).Count == 0)
                        return false;
                    // The stock order is stored before its sale order is read again and compared,
                    // so its stored value may later be trimmed by Edit.
                    BLL.Gold.Stock.Order.AutoShopOrderAdd(ref stock, null);

                    if (Common.RunAtForm == true)
                    {
                        Model.StockOrderLog log = new Model.StockOrderLog();
                        log.CreateTime = DateTime.Now;
                        log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        log.GuidOrder = stock.Guid;
                        log.LogContent = "站点订单";
                        log.OrderStatus = stock.Status;
                        BLL.Gold.Stock.Order.LogAdd(log, operater);
                    }

                    // The sale order is searched again by the code on the list item.
                    // AutoShopOrderAdd takes stock by ref, so the item and the local variable may
                    // no longer be the same object.
                    Arguments.GoldSaleOrderQuery argsSale = new Arguments.GoldSaleOrderQuery();
                    argsSale.OrderCode = orderinfolist[i].SaleOrderCode;
                    IList<Model.SaleOrderInfo> orderList =Search(argsSale,operater);
                    // The first match is used.
                    Model.SaleOrderInfo salorderinfo = orderList[0];

                    // If the sale order is already fully given, sendvalue is 0, and any stock
                    // order of 0 or more takes the first branch, which cuts the stock order to 0
                    // and prices it at 0.
                    decimal sendvalue = salorderinfo.SaleTotalValue + salorderinfo.BonusValue + salorderinfo.ResendNumber - (salorderinfo.GivenValue + salorderinfo.ResendGivenValue);

                    Hashtable httemp = new Hashtable();

                    // If the stock order carries at least what is owed, the sale order gets only
                    // the owed amount and moves to WaitSend. Otherwise, the full stock value is
                    // added to GivenValue.
                    if (stock.StockTotalValue >= sendvalue)
                    {
                        httemp.Add(Model.ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.WaitSend);
                        // GivenValue rises by the owed amount, not by the stock value, so any
                        // excess in the stock order is not credited to the sale order.
                        httemp.Add(Model.ARule.SaleOrderInfo.GivenValue, salorderinfo.GivenValue + sendvalue);
                        if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(httemp, salorderinfo.Guid))
                            return false;
                        if (Common.RunAtForm == true)
                        {
                            Model.SaleOrderLog log = new Model.SaleOrderLog();
                            log.CreateTime = DateTime.Now;
                            log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                            log.GuidOrder = salorderinfo.Guid;
                            log.OrderTime = salorderinfo.CreateTime;
                            log.OrderStatus = salorderinfo.Status;
                            log.LogConetent = "网站自动发货：" + sendvalue;
                            log.State = 0;
                            Order.Value.LogAdd(log, operater);
                        }
                        // The stock order's value and price are cut to the owed amount, and the
                        // stored stock order is updated. For example, a stock of 900 against 750
                        // owed becomes 750, priced at SaleTotalPrice × 750.
                        stock.StockTotalValue = sendvalue;
                        stock.StockTotalPrice = salorderinfo.SaleTotalPrice * sendvalue;
                        // Edit stores the trimmed value and price. If it fails, the sale order has
                        // already been updated, and false is returned.
                        if (!BLL.Gold.Stock.Order.Edit(stock, null))
                            return false;
                    }
                    else
                    {
                        // Status is not written in this branch. With 400 owed and a stock order of
                        // 150, GivenValue grows by 150, and the stock order keeps its value and
                        // price.
                        httemp.Add(Model.ARule.SaleOrderInfo.GivenValue, salorderinfo.GivenValue + stock.StockTotalValue);
                        if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(httemp, salorderinfo.Guid))
                            return false;
                        if (Common.RunAtForm == true)
                        {
                            Model.SaleOrderLog log = new Model.SaleOrderLog();
                            log.CreateTime = DateTime.Now;
                            log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                            log.GuidOrder = salorderinfo.Guid;
                            log.OrderTime = salorderinfo.CreateTime;
                            log.OrderStatus = salorderinfo.Status;
                            log.LogConetent = "网站自动发货：" + stock.StockTotalValue;
                            log.State = 0;
                            Order.Value.LogAdd(log, operater);
                        }
                    }

                    
                }
                // true once every item has been processed without a failed lookup or update.
                return true;
            }


            return false;
        }
        /// <summary>
        /// 搜索库存表。
        /// </summary>
        /// <param name="ht"> 订单搜索参数列表</param>
        /// <returns></returns>
        public static IList<Model.StockOrderInfo> GetStockOrderList(Hashtable ht)
        {
            // The caller's Hashtable is passed straight to DAL.GameAutoBuyManage.GetStockOrder as
            // its conditions.
            IList<Model.StockOrderInfo> li = new List<Model.StockOrderInfo>();
            System.Data.DataSet ds = DAL.GameAutoBuyManage.GetStockOrder(ht);
            if (null != ds && ds.Tables.Count > 0)
            {
                System.Data.DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each row is mapped inside its own try block with an empty catch. A row with
                    // a missing column or an unexpected type is left out of the list, and no error
                    // reaches the caller.
                    try
                    {
                        Model.StockOrderInfo m = new Model.StockOrderInfo();
                        m.AccountBank = dt.Rows[i]["AccountBank"] != System.DBNull.Value ? dt.Rows[i]["AccountBank"].ToString() : "";
                        m.AccountCode = dt.Rows[i]["AccountCode"] != System.DBNull.Value ? dt.Rows[i]["AccountCode"].ToString() : "";
                        m.AccountName = dt.Rows[i]["AccountName"] != System.DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : "";
                        m.CharacterName = dt.Rows[i]["CharacterName"] != System.DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                        m.Code = dt.Rows[i]["Code"] != System.DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                        m.CreateIP = dt.Rows[i]["CreateIP"] != System.DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                        m.CreateTime = dt.Rows[i]["CreateTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                        m.GameAccountNickname = dt.Rows[i]["GameAccountNickname"] != System.DBNull.Value ? dt.Rows[i]["GameAccountNickname"].ToString() : "";
                        m.GameServerCode = dt.Rows[i]["GameServerCode"] != System.DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                        m.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                        m.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != System.DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                        m.GuidUser = dt.Rows[i]["GuidUser"] != System.DBNull.Value ? (Guid)dt.Rows[i]["GuidUser"] : Guid.Empty;
                        m.Linkman = dt.Rows[i]["Linkman"] != System.DBNull.Value ? dt.Rows[i]["Linkman"].ToString() : "";
                        m.MSNQQ = dt.Rows[i]["MSNQQ"] != System.DBNull.Value ? dt.Rows[i]["MSNQQ"].ToString() : "";
                        m.OrderRate = dt.Rows[i]["OrderRate"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                        m.OrderRateName = dt.Rows[i]["OrderRateName"] != System.DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                        m.PhoneOne = dt.Rows[i]["PhoneOne"] != System.DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                        m.PhoneTwo = dt.Rows[i]["PhoneTwo"] != System.DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                        m.ReadPrice = dt.Rows[i]["ReadPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadPrice"].ToString()) : 0;
                        m.ReadValue = dt.Rows[i]["ReadValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadValue"].ToString()) : 0;
                        // Remark is filled from the playCharacterName column, not from a Remark
                        // column.
                        m.Remark = dt.Rows[i]["playCharacterName"] != System.DBNull.Value ? dt.Rows[i]["playCharacterName"].ToString() : ""; ;
                        m.Status = dt.Rows[i]["Status"] != System.DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                        m.StockTotalPrice = dt.Rows[i]["StockTotalPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalPrice"].ToString()) : 0;
                        m.StockTotalValue = dt.Rows[i]["StockTotalValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalValue"].ToString()) : 0;
                        m.WebSiteMark = dt.Rows[i]["WebSiteMark"] != System.DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                        // TradePwd is copied into the model here; SysGetStockOrderList maps no
                        // such field.
                        m.TradePwd = dt.Rows[i]["TradePwd"] != System.DBNull.Value ? dt.Rows[i]["TradePwd"].ToString() : "";
                        m.WebUserName = dt.Rows[i]["WebUserName"] != System.DBNull.Value ? dt.Rows[i]["WebUserName"].ToString() : "";
                        m.WebUserArea = dt.Rows[i]["WebUserArea"] != System.DBNull.Value ? dt.Rows[i]["WebUserArea"].ToString() : "";
                        m.PlanTime = dt.Rows[i]["PlanTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["PlanTime"] : DateTime.MinValue;
                        m.PayTime = dt.Rows[i]["PayTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["PayTime"] : DateTime.MinValue;
                        m.GoodsTime = dt.Rows[i]["GoodsTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["GoodsTime"] : DateTime.MinValue;
                        m.PayID = dt.Rows[i]["PayID"] != System.DBNull.Value ? dt.Rows[i]["PayID"].ToString() : "";
                        m.CreateIP = dt.Rows[i]["CreateIP"] != System.DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                        m.BuyType = dt.Rows[i]["BuyType"] != System.DBNull.Value ? (int)dt.Rows[i]["BuyType"] : 0;
                        m.SaleOrderCode = dt.Rows[i]["SaleOrderCode"] != System.DBNull.Value ? dt.Rows[i]["SaleOrderCode"].ToString() : "";
                        li.Add(m);
                    }
                    catch { }
                }
                dt.Dispose(); ds.Dispose();

            }
            return li;
        }
        /// <summary>
        /// 查询库存订单（系统组）
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public static IList<Model.ViewStockOrderInfo> SysGetStockOrderList(Hashtable ht)
        {
            // Follows the same mapping pattern as GetStockOrderList, but reads from
            // DAL.GameAutoBuyManage.SysGetStockOrder into ViewStockOrderInfo objects.
            IList<Model.ViewStockOrderInfo> li = new List<Model.ViewStockOrderInfo>();
            System.Data.DataSet ds = DAL.GameAutoBuyManage.SysGetStockOrder(ht);
            if (null != ds && ds.Tables.Count > 0)
            {
                System.Data.DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // As in GetStockOrderList, a row that fails to map is dropped silently by the
                    // empty catch.
                    try
                    {
                        Model.ViewStockOrderInfo m = new Model.ViewStockOrderInfo();
                        m.AccountBank = dt.Rows[i]["AccountBank"] != System.DBNull.Value ? dt.Rows[i]["AccountBank"].ToString() : "";
                        m.AccountCode = dt.Rows[i]["AccountCode"] != System.DBNull.Value ? dt.Rows[i]["AccountCode"].ToString() : "";
                        m.AccountName = dt.Rows[i]["AccountName"] != System.DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : "";
                        m.CharacterName = dt.Rows[i]["CharacterName"] != System.DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                        m.Code = dt.Rows[i]["Code"] != System.DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";

                        m.CreateIP = dt.Rows[i]["CreateIP"] != System.DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                        m.CreateTime = dt.Rows[i]["CreateTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                        m.GameAccountNickname = dt.Rows[i]["GameAccountNickname"] != System.DBNull.Value ? dt.Rows[i]["GameAccountNickname"].ToString() : "";
                        m.GameServerCode = dt.Rows[i]["GameServerCode"] != System.DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                        m.Guid = dt.Rows[i]["Guid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                        m.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != System.DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                        m.GuidUser = dt.Rows[i]["GuidUser"] != System.DBNull.Value ? (Guid)dt.Rows[i]["GuidUser"] : Guid.Empty;
                        m.Linkman = dt.Rows[i]["Linkman"] != System.DBNull.Value ? dt.Rows[i]["Linkman"].ToString() : "";
                        m.MSNQQ = dt.Rows[i]["MSNQQ"] != System.DBNull.Value ? dt.Rows[i]["MSNQQ"].ToString() : "";
                        m.OrderRate = dt.Rows[i]["OrderRate"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                        m.OrderRateName = dt.Rows[i]["OrderRateName"] != System.DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";

                        m.PhoneOne = dt.Rows[i]["PhoneOne"] != System.DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                        m.PhoneTwo = dt.Rows[i]["PhoneTwo"] != System.DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                        m.ReadPrice = dt.Rows[i]["ReadPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadPrice"].ToString()) : 0;
                        m.ReadValue = dt.Rows[i]["ReadValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadValue"].ToString()) : 0;
                        // Here Remark comes from the Remark column itself, unlike in
                        // GetStockOrderList.
                        m.Remark = dt.Rows[i]["Remark"] != System.DBNull.Value ? dt.Rows[i]["Remark"].ToString() : "";
                        m.Status = dt.Rows[i]["Status"] != System.DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                        m.StockTotalPrice = dt.Rows[i]["StockTotalPrice"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalPrice"].ToString()) : 0;
                        m.StockTotalValue = dt.Rows[i]["StockTotalValue"] != System.DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalValue"].ToString()) : 0;
                        m.WebSiteMark = dt.Rows[i]["WebSiteMark"] != System.DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";

                        m.WebUserName = dt.Rows[i]["WebUserName"] != System.DBNull.Value ? dt.Rows[i]["WebUserName"].ToString() : "";
                        m.WebUserArea = dt.Rows[i]["WebUserArea"] != System.DBNull.Value ? dt.Rows[i]["WebUserArea"].ToString() : "";
                        m.PlanTime = dt.Rows[i]["PlanTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["PlanTime"] : DateTime.MinValue;
                        m.PayTime = dt.Rows[i]["PayTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["PayTime"] : DateTime.MinValue;
                        m.GoodsTime = dt.Rows[i]["GoodsTime"] != System.DBNull.Value ? (DateTime)dt.Rows[i]["GoodsTime"] : DateTime.MinValue;
                        m.PayID = dt.Rows[i]["PayID"] != System.DBNull.Value ? dt.Rows[i]["PayID"].ToString() : "";
                        m.CreateIP = dt.Rows[i]["CreateIP"] != System.DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                        m.BuyType = dt.Rows[i]["BuyType"] != System.DBNull.Value ? (int)dt.Rows[i]["BuyType"] : 0;
                        m.SaleOrderCode = dt.Rows[i]["SaleOrderCode"] != System.DBNull.Value ? dt.Rows[i]["SaleOrderCode"].ToString() : "";

                        li.Add(m);
                    }
                    catch { }
                }
                dt.Dispose(); ds.Dispose();

            }
            // Returns an empty list rather than null when the data layer gives no result.
            return li;
        }

        /// <summary>
        /// 确认库存单订单付款
        /// </summary>
        /// <param name="StockOrder"> 库存订单实体</param>
        /// <param name="operater"> 操作系统用户</param>
        /// <returns></returns>
        public static bool SeyPayment(Model.StockOrderInfo StockOrder, SysUser operater)
        {
            // Confirming payment is handed to DAL.GameAutoBuyManage.SetComplent with the entity
            // and operator unchanged, and its result is returned as is.
            return DAL.GameAutoBuyManage.SetComplent(StockOrder, operater);
        }
        /// <summary>
        /// 确认库存单为问题订单
        /// </summary>
        /// <param name="StockOrder"> 库存订单实体</param>
        /// <param name="operater"> 操作系统用户</param>
        /// <returns></returns>
        public static bool SetProb(Model.StockOrderInfo StockOrder, SysUser operater)
        {
            // The stock order is marked WrongOrder first. The linked sale order is rolled back
            // only when that update succeeds.
            System.Collections.Hashtable htStock = new System.Collections.Hashtable();
            htStock.Add(Model.ARule.StockOrderInfo.Status, (int)Arguments.Named.StockOrderStatus.WrongOrder);
            if (DAL.StockOrder.UpdateStockOrderInfo(htStock, StockOrder.Guid))
            {
                Arguments.GoldSaleOrderQuery argsSale = new Arguments.GoldSaleOrderQuery();
                argsSale.OrderCode = StockOrder.SaleOrderCode;
                // The sale order is found by the stock order's SaleOrderCode through Search. If
                // none matches, the method still returns true, because the stock order is already
                // marked.
                IList<Model.SaleOrderInfo> orderList = Search(argsSale, operater);
                if (orderList != null && orderList.Count > 0)
                {
                    // The stock order log is written only when a matching sale order exists and
                    // Common.RunAtForm is true.
                    if (Common.RunAtForm == true)
                    {
                        Model.StockOrderLog log = new Model.StockOrderLog();
                        log.CreateTime = DateTime.Now;
                        log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        log.GuidOrder = StockOrder.Guid;
                        log.LogContent = "设置订单为问题单。";
                        log.OrderStatus = (int)Arguments.Named.StockOrderStatus.WrongOrder;
                        BLL.Gold.Stock.Order.LogAdd(log, operater);
                    }

                    // Only the first matching sale order is rolled back.
                    Model.SaleOrderInfo salorderinfo = orderList[0];
                    System.Collections.Hashtable ht = new System.Collections.Hashtable();
                    // The stock quantity is taken back off the sale order's given amount.
                    ht.Add(Model.ARule.SaleOrderInfo.GivenValue, salorderinfo.GivenValue - StockOrder.StockTotalValue);
                    // Only WaitSend is turned back into WaitPayment; any other status is written
                    // back unchanged. For example, an order that was filled in full (1050 given,
                    // WaitSend) and loses a 750 stock order returns to 300 given and WaitPayment.
                    int orderstatus = salorderinfo.Status;
                    if (salorderinfo.Status == (int)Arguments.Named.SaleOrderStatus.WaitSend)
                        orderstatus = (int)Arguments.Named.SaleOrderStatus.WaitPayment;
                    ht.Add(Model.ARule.SaleOrderInfo.Status, orderstatus);

                    // A failed sale order update skips its log but does not change the return
                    // value, which depends only on the stock order update.
                    if (SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(ht, salorderinfo.Guid))
                    {
                        if (Common.RunAtForm == true)
                        {
                            Model.SaleOrderLog log = new Model.SaleOrderLog();
                            log.CreateTime = DateTime.Now;
                            log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                            log.GuidOrder = salorderinfo.Guid;
                            log.OrderTime = salorderinfo.CreateTime;
                            log.OrderStatus = orderstatus;
                            // A null operator is logged under the literal name System. Otherwise
                            // the operator is cast to UserSystemInfo to read its name.
                            log.LogConetent = ((operater == null) ? "System" : ((UserSystemInfo)operater).Username) + ":撤销自动收货。";
                            log.State = 0;
                            Order.Value.LogAdd(log, operater);
                        }

                    }
                }
                return true;
            }
            // false only when marking the stock order as WrongOrder failed, in which case no sale
            // order has been changed.
            return false;
        }

    }
}
