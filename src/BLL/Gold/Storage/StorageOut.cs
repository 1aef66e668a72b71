/*
 * Handles outbound storage slips (出库单) that take gold out of a game character's stock. Add and
 * Disable are mirror steps: each first checks the character's stock record, then writes through
 * SaleOrderOperation. Only after a successful write do they raise a storage-change event through
 * Trigger and call Stock.Product.ValueChange for the same game server code. GetOutByOrder and
 * GetViewList read slips back as DataSets and map each row into a ViewOutStorageListTable,
 * replacing database nulls with empty strings, zeros, Guid.Empty or DateTime.MinValue. The static
 * members work without an instance; GetViewList and the price update are reached through the Value
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Model;
using Arguments;
using SQLServerImp;
using BLL.ControlHelper;
using IBusiness.Gold.Storage;
using IBusiness;
using Entity;
using BLL.Event;
using Tools;

namespace BLL.Gold.Storage
{
    /// <summary>
    /// 出库单BLL
    /// </summary>
    [Serializable]
    public class StorageOut : RemotingObject, IStorageOut
    {
        
        #region 单件实例
        /// <summary>
        /// This holds the single instance handed out by Value.
        /// </summary>
        private static StorageOut _Value;
        public static StorageOut Value
        {
            // The instance is created on the first read of Value and reused afterwards.
            get { if (_Value == null) _Value = new StorageOut(); return StorageOut._Value; }
        }
        #endregion
        /// <summary>
        /// 添加出库
        /// </summary>
        public static bool Add(StorageOutInfo m_StorageOutInfo, SysUser operater)
        {
            // The slip's TradeValue is the gold amount the slip consumes from the character's
            // stock.
            decimal storagevalue = m_StorageOutInfo.TradeValue;                                                 //占用的金币量
            Guid guidAccountgame = m_StorageOutInfo.GuidGameAccountPart;                                        //游戏角色库存Guid
            // An empty character Guid is rejected before any database access.
            if (guidAccountgame == Guid.Empty)
                return false;
            GameAccountPartInfo detailinfo = DAL.Storage.SelectGameAccountPartInfo(guidAccountgame, m_StorageOutInfo.FormType);                         //游戏角色详细
            // The stock must cover the trade. For example, with a StorageValue of 1000, a
            // TradeValue of 1200 returns false, while a TradeValue of exactly 1000 is allowed.
            if ((detailinfo == null) || detailinfo.StorageValue < m_StorageOutInfo.TradeValue)
                return false;

            // Nothing after this point runs unless the insert reports success. A failed insert
            // raises no event and leaves the cash stock untouched.
            if (SaleOrderOperation.Value.InsertStorageOutInfo(m_StorageOutInfo, storagevalue, guidAccountgame))
            {
                //存储记录销售总量
                DataSet ds = DAL.Storage.SelectStorageValueFromGameServerCode(detailinfo.GameServerCode);
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("GameServerCode", detailinfo.GameServerCode);
                // The code expects at least one row in the first table. The StorageValue column
                // must hold a decimal, or the direct cast throws.
                dict.Add("StorageValue", (decimal)ds.Tables[0].Rows[0]["StorageValue"]);
                // Add reports an Edit event carrying the server's new absolute total. Disable
                // instead reports an Add event carrying just the slip's amount.
                Trigger.SysStorageChanageCall(EventType.Edit, dict);

                //联动修改现金库存
                Stock.Product.ValueChange("15995", detailinfo.GameServerCode);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 编辑
        /// </summary>
        public static bool Edit(StorageOutInfo m_StorageOutInfo, SysUser operater)
        {
            // Only Comments is copied into the update set. Every other field on the slip is
            // ignored here, and the row is found by the slip's Guid.
            Hashtable hash = new Hashtable();
            hash.Add("Comments", m_StorageOutInfo.Comments);

            return SaleOrderOperation.Value.UpdateStorageOutInfo(hash, m_StorageOutInfo.Guid);
        }

        /// <summary>
        /// 作废
        /// </summary>
        public static bool Disable(StorageOutInfo m_StorageOutInfo, SysUser operater)
        {
            if (m_StorageOutInfo.GuidGameAccountPart == Guid.Empty)
                return false;
            // Unlike Add, this lookup passes no FormType. The result only has to exist; its
            // StorageValue is not compared.
            GameAccountPartInfo detailinfo = DAL.Storage.SelectGameAccountPartInfo(m_StorageOutInfo.GuidGameAccountPart);                   //游戏角色详细
            if (detailinfo == null )
                return false;

            // The slip is updated together with the Guid of the character record just looked up.
            // The events below fire only when this update succeeds.
            if (SaleOrderOperation.Value.UpdateStorageOutInfo(m_StorageOutInfo, detailinfo.Guid))
            {
                //存储记录销售总量
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("GameServerCode", detailinfo.GameServerCode);
                // The event carries the slip's TradeValue as the amount, not a re-read server
                // total as Add does.
                dict.Add("StorageValue", m_StorageOutInfo.TradeValue);
                Trigger.SysStorageChanageCall(EventType.Add, dict);

                //联动修改现金库存
                Stock.Product.ValueChange("15995", detailinfo.GameServerCode);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取
        /// </summary>
        public static StorageOutInfo GetInfo(Guid guid)
        {
            return SaleOrderOperation.Value.SelectStorageOutInfo(guid);
        }

        /// <summary>
        /// 获取某个订单的出库单列表
        /// </summary>
        public static IList<ViewOutStorageListTable> GetOutByOrder(Guid orderguid)
        {
            IList<ViewOutStorageListTable> list = new List<ViewOutStorageListTable>();
            // An empty order Guid returns an empty list, never null, so callers can iterate the
            // result directly.
            if (orderguid == Guid.Empty)
                return list;
            DataSet ds = SaleOrderOperation.Value.GetOutByOrder(orderguid);
            // A missing DataSet, or one without tables, also gives an empty list.
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable table = ds.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                ViewOutStorageListTable m_info = new ViewOutStorageListTable();
                m_info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : "";
                m_info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : Guid.Empty;                   //出库单Guid
                // Column names differ from property names here: TradeValue fills OutStorageSum,
                // CreateTime fills StorageOutTime and CreateUsername fills UserName.
                m_info.OutStorageSum = table.Rows[i]["TradeValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["TradeValue"].ToString()) : 0;     //占用金额
                m_info.StorageOutTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue; //出库时间
                m_info.UserName = table.Rows[i]["CreateUsername"] != DBNull.Value ? table.Rows[i]["CreateUsername"].ToString() : ""; //操作员
                m_info.OrderGuid = table.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)table.Rows[i]["GuidOrder"] : Guid.Empty;         //销售单Guid
                m_info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;                          //订单状态
                m_info.GuidGameAccountPart = table.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)table.Rows[i]["GuidGameAccountPart"] : Guid.Empty; //游戏角色Guid
                m_info.CharacterName = table.Rows[i]["CharacterName"] != DBNull.Value ? table.Rows[i]["CharacterName"].ToString() : string.Empty; //游戏角色名称
                m_info.CreateUserCode = table.Rows[i]["CreateUserCode"] != DBNull.Value ? table.Rows[i]["CreateUserCode"].ToString() : string.Empty; //订单操作员
                list.Add(m_info);
            }
            // Both objects can be disposed at this point because every value was already copied
            // into the list items.
            table.Dispose();
            ds.Dispose();
            return list;
        }
        /// <summary>
        /// 批发商出库单视图列表
        /// </summary>
        /// <param name="args">查询参数</param>
        public  IList<ViewOutStorageListTable> GetViewList(StorageOutQuery args, SysUser operater)
        {
            // This empty list is what the caller gets when the query returns nothing usable.
            IList<ViewOutStorageListTable> list = new List<ViewOutStorageListTable>();
            Hashtable hash = new Hashtable();
            // Each filter is added only when its argument differs from its unset marker:
            // Guid.Empty for Guids, null for reference values, int.MinValue for OrderStatus and
            // DateTime.MinValue for dates. With only SaleOrderGuid set, for example, the table has
            // a single entry.
            if (args.AccountPartGuid != Guid.Empty)
                hash.Add(Model.ARule.ViewOutStorageListTable.AccountPartGuid, args.AccountPartGuid);                           //游戏角色Guid
            if (args.Company != null)
                hash.Add(Model.ARule.ViewOutStorageListTable.Company, args.Company);                                           //公司
            if (args.GameServerCode != null)
                hash.Add(Model.ARule.ViewOutStorageListTable.GameServerCode, args.GameServerCode);                             //游戏区服简码
            if (args.OperateUser != null)
                hash.Add(Model.ARule.ViewOutStorageListTable.OperateUser, args.OperateUser);                                   //出库单操作员
            // A status of 0 counts as a real filter value; only int.MinValue means the filter is
            // absent.
            if (args.OrderStatus != int.MinValue)
                hash.Add(Model.ARule.ViewOutStorageListTable.OrderStatus, args.OrderStatus);                                   //订单状态
            if (args.OrderTimeEnd != DateTime.MinValue)
                hash.Add(Model.ARule.ViewOutStorageListTable.OrderTimeEnd, args.OrderTimeEnd);                                 //订单时间结尾
            if (args.OrderTimeStart != DateTime.MinValue)
                hash.Add(Model.ARule.ViewOutStorageListTable.OrderTimeStart, args.OrderTimeStart);                             //订单时间开始
            if (args.SaleOrderCode != null)
                hash.Add(Model.ARule.ViewOutStorageListTable.SaleOrderCode, args.SaleOrderCode);                               //销售订单编号
            if (args.SaleOrderGuid != Guid.Empty)
                hash.Add(Model.ARule.ViewOutStorageListTable.SaleOrderGuid, args.SaleOrderGuid);                               //销售订单Guid
            if (args.Status != null)
                hash.Add(Model.ARule.ViewOutStorageListTable.Status, args.Status);                                             //出库订单状态
            if (args.TimeEnd != DateTime.MinValue)
                hash.Add(Model.ARule.ViewOutStorageListTable.TimeEnd, args.TimeEnd);                                           //出库时间结尾
            if (args.TimeStart != DateTime.MinValue)
                hash.Add(Model.ARule.ViewOutStorageListTable.TimeStart, args.TimeStart);                                       //出库时间开始
            if (args.Type != null)
                hash.Add(Model.ARule.ViewOutStorageListTable.Type, args.Type);                                                 //订单类型
            // UserName goes under the same OperateUser key as the filter above; when both are set,
            // the UserName value replaces the earlier one.
            if (args.UserName != null)
                hash[Model.ARule.ViewOutStorageListTable.OperateUser] = args.UserName;                                         //操作员
            if (args.WebSiteMark != null)
                hash.Add(Model.ARule.ViewOutStorageListTable.WebSiteMark, args.WebSiteMark);                                   //游戏标识

            // The query still runs when no filter was set, with an empty table.
            DataSet ds = DAL.Storage.SelectViewOutStorageListTable(hash);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            DataTable table = ds.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                ViewOutStorageListTable m_info = new ViewOutStorageListTable();
                m_info.BonusValue = table.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["BonusValue"].ToString()) : 0;                     //赠送总量
                m_info.FactPayMoney = table.Rows[i]["FactPayMoney"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["FactPayMoney"].ToString()) : 0;               //实收总金额
                m_info.GameCode = table.Rows[i]["GameCode"] != DBNull.Value ? table.Rows[i]["GameCode"].ToString() : "";                                           //游戏编号
                m_info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : "";                         //游戏区服简码
                m_info.GivenValue = table.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["GivenValue"].ToString()) : 0;                     //已经发货总量
                m_info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : Guid.Empty;                                                     //出库单Guid
                m_info.MustPayMoney = table.Rows[i]["MustPayMoney"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["MustPayMoney"].ToString()) : 0;               //应收总金额
                m_info.OutStorageCost = table.Rows[i]["OutStorageCost"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OutStorageCost"].ToString()) : 0;         //出库成本
                m_info.OutStorageFactRateMoney = table.Rows[i]["OutStorageFactRateMoney"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OutStorageFactRateMoney"].ToString()) : 0;   //出库实际换算金额
                m_info.OutStorageMustRateMoney = table.Rows[i]["OutStorageMustRateMoney"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OutStorageMustRateMoney"].ToString()) : 0;   //出库标准换算金额
                m_info.OutStorageProfit = table.Rows[i]["OutStorageProfit"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OutStorageProfit"].ToString()) : 0;   //出库利润
                m_info.OutStorageProfitRate = table.Rows[i]["OutStorageProfitRate"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OutStorageProfitRate"].ToString()) : 0;   //出库利润百分比
                m_info.OutStorageSum = table.Rows[i]["OutStorageSum"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OutStorageSum"].ToString()) : 0;           //出库单量
                m_info.SaleOrderCode = table.Rows[i]["SaleOrderCode"] != DBNull.Value ? table.Rows[i]["SaleOrderCode"].ToString() : "";                             //销售单编号
                m_info.SaleOrderTime = table.Rows[i]["SaleOrderTime"] != DBNull.Value ? (DateTime)table.Rows[i]["SaleOrderTime"] : DateTime.MinValue;              //订单时间
                m_info.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalValue"].ToString()) : 0;       //总售金币量
                m_info.StorageOutTime = table.Rows[i]["StorageOutTime"] != DBNull.Value ? (DateTime)table.Rows[i]["StorageOutTime"] : DateTime.MinValue;          //出库时间
                m_info.storageRateName = table.Rows[i]["storageRateName"] != DBNull.Value ? table.Rows[i]["storageRateName"].ToString() : "";                      //币种名称
                m_info.UserName = table.Rows[i]["UserName"] != DBNull.Value ? table.Rows[i]["UserName"].ToString() : "";                                            //操作员
                m_info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : "";                                  //游戏标识
                m_info.OrderGuid = table.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)table.Rows[i]["GuidOrder"] : Guid.Empty;                                      //销售单Guid
                // OrderStatus comes from the sales order's column, while Status below comes from
                // the slip's own Status column.
                m_info.OrderStatus = table.Rows[i]["OrderStatus"] != DBNull.Value ? (int)table.Rows[i]["OrderStatus"] : 0;                                           //订单状态
                m_info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;                                                           //订单状态
                m_info.GuidGameAccountPart = table.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)table.Rows[i]["GuidGameAccountPart"] : Guid.Empty;          //游戏角色Guid
                m_info.CharacterName = table.Rows[i]["CharacterName"] != DBNull.Value ? table.Rows[i]["CharacterName"].ToString() : string.Empty;                    //游戏角色名称
                m_info.CreateUserCode = table.Rows[i]["CreateUserCode"] != DBNull.Value ? table.Rows[i]["CreateUserCode"].ToString() : string.Empty;                 //订单操作员
                list.Add(m_info);
            }
            // The list keeps its values after disposal, because every row was copied out first.
            table.Dispose();
            ds.Dispose();
            return list;
        }


        /// <summary>
        /// 批发商出库单修改单价
        /// </summary>
        /// <param name="_stroageoutlist">出库单实体列表</param>
        public bool UpdateB2BOutStorageCustomerPrice(IList<StorageOutInfo> _stroageoutlist)
        {
            // The list goes to the data layer as is, with no check here for null or empty input;
            // the DAL result is returned unchanged.
            return DAL.Storage.UpdateStorageCustomerPrice(_stroageoutlist);
        }
    }
}
