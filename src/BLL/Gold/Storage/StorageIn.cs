/*
 * Records stock coming in for game account parts, lists and edits those records, and voids them.
 * Add and Disable look up the GameAccountPartInfo first. After a successful DAL write, they raise
 * a storage-changed event through Trigger and call Product.ValueChange for the part's game server.
 * Add also works out a new average for the incoming stock from the server's current storage stats
 * before inserting. StorageInBat sends a list through Add with no user. AddOutInAndCheck raises
 * the same event and refresh only when a loss is reported. The read methods map DataSet rows into
 * StorageInInfo objects.
 */
namespace BLL.Gold.Storage
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using Model;
    using Entity;
    using BLL.Event;

    /// <summary>
    /// 库存入库处理类
    /// </summary>
    public class StorageIn
    {

        /// <summary>
        /// 新增入库
        /// </summary>
        /// <param name="m_StorageInInfo">入库信息类</param>
        /// <returns>成功返回true；反之返回false</returns>
        public static bool Add(StorageInInfo m_StorageInInfo, SysUser operater)
        {
            // A zero or negative TradeValue is rejected before any lookup or write.
            if (m_StorageInInfo.TradeValue <= 0)
            {
                return false;
            }

            // These two values are read before the object is changed below, and both are passed
            // next to the object to InsertStorageInInfo.
            decimal tradevalue = m_StorageInInfo.TradeValue;
            Guid part_guid = m_StorageInInfo.GuidGameAccountPart;
            // CreateTime is UTC moved forward a fixed eight hours, so it does not depend on the
            // server's local time zone.
            m_StorageInInfo.CreateTime = System.DateTime.UtcNow.AddHours(8);
            //插入入库记录
            GameAccountPartInfo info = DAL.Storage.SelectGameAccountPartInfo(m_StorageInInfo.GuidGameAccountPart, m_StorageInInfo.FormType);
            if (info == null)
            {
                return false;
            }
            // This must run before StorageInAvg is recomputed below. When the caller gave no
            // StockOrderAvg, it takes the caller's incoming StorageInAvg, which would otherwise be
            // lost.
            if (m_StorageInInfo.StockOrderAvg <= 0 && m_StorageInInfo.StorageInAvg > 0)
            {
                m_StorageInInfo.StockOrderAvg = m_StorageInInfo.StorageInAvg;
            }

            // Stats are fetched per game server and FormType; if the result is null or not exactly
            // two values, StorageInAvg keeps whatever the caller set.
            decimal[] avg = DAL.Storage.GetStorageStat(info.GameServerCode, m_StorageInInfo.FormType);
            if (avg != null && avg.Length == 2)
            {
                decimal sum1 = avg[0] + m_StorageInInfo.TradeValue;
                if (sum1 != 0)
                {
                    // Example: avg = {100, 2}, TradeValue 50, TradePrice 150 gives (100*2 + 150) /
                    // (100 + 50) = 350 / 150 ≈ 2.333. A zero divisor sets 0 instead of throwing
                    // DivideByZeroException.
                    m_StorageInInfo.StorageInAvg = (avg[0] * avg[1] + m_StorageInInfo.TradePrice) / sum1;

                }
                else
                    m_StorageInInfo.StorageInAvg = 0;
            }
            // A null operater, as StorageInBat passes, leaves the record with an empty creator
            // name.
            m_StorageInInfo.CreateUsername = operater == null ? string.Empty : operater.Username;
            if (DAL.StockOrder.InsertStorageInInfo(m_StorageInInfo, tradevalue, part_guid))
            {
                #region 事件调用
                // The event's StorageValue is this entry's own TradeValue. Disable and
                // AddOutInAndCheck instead send the server's stored total read back from the
                // database.
                Dictionary<string, object> d = new Dictionary<string,object>();
                d.Add("GameServerCode", info.GameServerCode);
                d.Add("StorageValue", m_StorageInInfo.TradeValue);
                Trigger.SysStorageChanageCall(EventType.Add, d);
                #endregion
                // The price refresh for the part's game server runs only after the insert succeeds
                // and the event has been raised.
                BLL.Gold.Stock.Product.ValueChange("15995", info.GameServerCode);
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 入库作废
        /// </summary>
        /// <param name="m_StorageInInfo">入库信息类</param>
        /// <returns>成功返回true；反之返回false</returns>
        public static bool Disable(StorageInInfo m_StorageInInfo, SysUser operater)
        {
            // An empty part Guid is rejected before any lookup.
            if (m_StorageInInfo.GuidGameAccountPart == Guid.Empty)
            {
                return false;
            }

            // This lookup uses the part Guid alone, with no FormType, unlike the one in Add.
            GameAccountPartInfo info = DAL.Storage.SelectGameAccountPartInfo(m_StorageInInfo.GuidGameAccountPart);
            if (info == null)
            {
                return false;
            }

            // The part's own Guid, not the one on the incoming object, is passed to the update.
            if (DAL.StockOrder.UpdateStorageInInfo(m_StorageInInfo, info.Guid))
            {
                #region 事件调用
                // After the update, the server's storage total is read back and its first row's
                // StorageValue, cast to decimal, is what the event carries.
                DataSet ds = DAL.Storage.SelectStorageValueFromGameServerCode(info.GameServerCode);
                Dictionary<string, object> d = new Dictionary<string, object>();
                d.Add("GameServerCode", info.GameServerCode);
                d.Add("StorageValue", (decimal)ds.Tables[0].Rows[0]["StorageValue"]);
                Trigger.SysStorageChanageCall(EventType.Edit, d);
                #endregion
                BLL.Gold.Stock.Product.ValueChange("15995", info.GameServerCode);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 入库修改（不能修改入库金额
        /// </summary>
        /// <param name="m_StorageInInfo">入库信息类</param>
        /// <returns>成功返回true；反之返回false</returns>
        public static bool Edit(StorageInInfo m_StorageInInfo, SysUser operater)
        {
            // Only Remark is written, keyed by the record Guid, so amounts and status never change
            // here; any new editable field has to be added to this table.
            Hashtable ht = new Hashtable();//新增修改字段插入这里
            ht.Add("Remark", m_StorageInInfo.Remark);
            return DAL.StockOrder.UpdateStorageInInfo(ht, m_StorageInInfo.Guid);
        }

        /// <summary>
        /// 根据Guid获得入库信息
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static StorageInInfo GetInfo(Guid guid)
        {
            // A direct pass-through to the DAL; whatever it returns for an unknown Guid comes back
            // unchanged.
            return DAL.StockOrder.SelectStorageInInfo(guid);
        }

        /// <summary>
        /// 出入库盘点
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool AddOutInAndCheck(System.Collections.Hashtable ht,Entity.SysUser operater)
        {
            // Both INPART and OUTPART keys are required. OUTPART must hold a GameAccountPartInfo,
            // because it is cast to that type below.
            if (!ht.ContainsKey("INPART") || !ht.ContainsKey("OUTPART"))
            {
                return false;
            }

            // A failed insert returns false before any event or refresh.
            bool result = DAL.Storage.InsertOutINCheckInfo(ht);
            if (!result)
            {
                return false;
            }
            
            //刷新缓存
            if (ht.ContainsKey("LOSS"))
            {
                GameAccountPartInfo outPart = (GameAccountPartInfo)ht["OUTPART"];
                DataSet ds = DAL.Storage.SelectStorageValueFromGameServerCode(outPart.GameServerCode);
                #region 事件调用
                Dictionary<string, object> d = new Dictionary<string, object>();
                d.Add("GameServerCode", outPart.GameServerCode);
                d.Add("StorageValue", (decimal)ds.Tables[0].Rows[0]["StorageValue"]);
                Trigger.SysStorageChanageCall(BLL.Event.EventType.Edit, d);
                #endregion
                BLL.Gold.Stock.Product.ValueChange("15995", outPart.GameServerCode);
            }
            return true;
        }   

        /// <summary>
        /// 多条件获取入库记录集
        /// </summary>
        /// <param name="args">多条件类</param>
        /// <returns>成功则返回数据信息集合</returns>
        public static IList<StorageInInfo> GetList(Arguments.StorageInQuery args, SysUser operater)
        {
            IList<StorageInInfo> returnlist = new List<StorageInInfo>();

            Hashtable ht = new Hashtable();
            // Each filter is added only when it is set: Guid.Empty, DateTime.MinValue and null all
            // mean no filter. The time bounds use ARule key names, while the others use literal
            // keys.
            if (args.AccountPartGuid != Guid.Empty)
            {
                ht.Add("GuidGameAccountPart", args.AccountPartGuid);
            }
            if (args.GameServerCode != null)
            {
                ht.Add("GameServerCode", args.GameServerCode);
            }
            if (args.Status != null)
            {
                ht.Add("Status", args.Status);
            }
            if (args.StockOrderCode != null)
            {
                ht.Add("StockOrderCode", args.StockOrderCode);
            }
            if (args.StockOrderGuid != Guid.Empty)
            {
                ht.Add("StockOrderGuid", args.StockOrderGuid);
            }
            if (args.TimeEnd != DateTime.MinValue)
            {
                ht.Add(Model.ARule.StorageInInfo.TimeEnd, args.TimeEnd);
            }

            if (args.TimeStart != DateTime.MinValue)
            {
                ht.Add(Model.ARule.StorageInInfo.TimeStart, args.TimeStart);
            }
            if (args.Type != null)
            {
                ht.Add("Type", args.Type);
            }
            if (args.UserName != null)
            {
                ht.Add("UserName", args.UserName);
            }
            if (args.WebSiteMark != null)
            {
                ht.Add("WebSiteMark", args.WebSiteMark);
            }

            DataSet ds = DAL.StockOrder.SelectStorageInInfoList(ht);
            // A missing result gives an empty list, never null, unlike the read methods of the
            // stock configuration.
            if (ds == null || ds.Tables.Count <= 0)
            {
                return returnlist;
            }
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                StorageInInfo info = new StorageInInfo();
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.CreateUsername = dt.Rows[i]["CreateUsername"] != DBNull.Value ? dt.Rows[i]["CreateUsername"].ToString() : "";
                info.Guid = dt.Rows[i]["Comments"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                info.GuidOrder = dt.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidOrder"] : Guid.Empty;
                info.Remark = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                info.Status = dt.Rows[i]["Comments"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                // Decimal columns go through ToString and Convert.ToDecimal, so the mapping works
                // whatever numeric type the column has.
                info.StorageInAvg = dt.Rows[i]["StorageInAvg"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StorageInAvg"].ToString()) : 0;
                info.StorageInValue = dt.Rows[i]["StorageInValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StorageInValue"].ToString()) : 0;
                info.storageRate = dt.Rows[i]["storageRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["storageRate"].ToString()) : 0;
                info.storageRateName = dt.Rows[i]["storageRateName"] != DBNull.Value ? dt.Rows[i]["storageRateName"].ToString() : "";
                info.StorageType = dt.Rows[i]["StorageType"] != DBNull.Value ? (int)dt.Rows[i]["StorageType"] : 0;
                info.TradePrice = dt.Rows[i]["TradePrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TradePrice"].ToString()) : 0;
                info.TradeValue = dt.Rows[i]["TradeValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["TradeValue"].ToString()) : 0;
                returnlist.Add(info);
            }
            // The table and DataSet are disposed only after every row has been copied into the
            // list.
            dt.Dispose();
            ds.Dispose();
            return returnlist;
        }

        /// <summary>
        /// 批量入库
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool StorageInBat(object data)
        {
            bool result = false;
            // Anything other than an IList<StorageInInfo> returns false. Each entry goes through
            // Add with a null user, so no creator name is recorded.
            if (data != null && data is IList<StorageInInfo>)
            {
                IList<StorageInInfo> infohs = data as IList<StorageInInfo>;
                foreach (StorageInInfo info in infohs)
                {
                    // The result is overwritten on each pass, so the return value reflects only
                    // the last entry; an earlier failure does not stop the loop, and an empty list
                    // returns false.
                    result = Add(info, null);
                }
            }
            else
                result = false;
            return result;
        }

        /// <summary>
        /// 供谷歌机器人入库用的纯数据方法
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public static DataTable WorkRoomAutoGet(Hashtable ht)
        {
            // The DAL table is returned unchanged, with no mapping into StorageInInfo.
            DataTable dhNew = DAL.StockChannel.selectWrokroomAutoGet(ht);
            return dhNew;
        }

    }
}
