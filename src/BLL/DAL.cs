/*
 * Holds, as static read-only fields, one shared data access object per business area, such as
 * games and servers, websites, users, email, storage, stock and sale orders, CRM, accounts,
 * budgets and statistics, for the rest of the business layer to call as BLL.DAL.Name or through a
 * DAL alias. Most fields come from factory methods on DALFactory.DataAccess, and the last group is
 * built directly with new. The initializers run in text order, no later than the first use of any
 * DAL field, and each field then keeps the same object for the life of the process.
 */
using SQLServerImp;

namespace BLL
{
   /// <summary>
   /// The class holds nothing but static fields, so the public constructor gives an empty object
   /// and callers use the fields through the type name. If any initializer throws, the runtime
   /// raises TypeInitializationException, and every later access to any DAL field fails the same
   /// way, so one failing factory method disables all data access through this class.
   /// </summary>
   internal class DAL
    {
        /// <summary>
        /// 暴露的构造函数
        /// </summary>
       public DAL() { }
       /// <summary>
       /// 游戏和服务器DAL
       /// </summary>
       internal static readonly SQLServerImp.SysGameAndServer SysGameAndServer = DALFactory.DataAccess.SysGameAndServer();
       /// <summary>
       /// 商家的DAL层
       /// </summary>
       internal static readonly SQLServerImp.SaleWebsiteManage SysWebsite = DALFactory.DataAccess.SaleWebsiteManage();
       /// <summary>
       /// Built by the same factory method, SystemEmailManage, as SysEmail further down, and
       /// SysWebsite likewise shares SaleWebsiteManage with SaleWebsite; each field calls its
       /// factory method on its own, and whether a pair holds one object depends on that method.
       /// </summary>
       internal static readonly SQLServerImp.SystemEmailManage SysEmailManage = DALFactory.DataAccess.SystemEmailManage();
       /// <summary>
       /// 用户DAL
       /// </summary>
       internal static readonly SQLServerImp.SystemUserManage SysUserManage = DALFactory.DataAccess.SystemUserManage();
       /// <summary>
       /// 系统基本设置DAL
       /// </summary>
       internal static readonly SQLServerImp.SystemBaseSet SysBase = DALFactory.DataAccess.SystemBaseSet();
       /// <summary>
       /// 系统邮件管理DAL
       /// </summary>
       internal static readonly SQLServerImp.SystemEmailManage SysEmail = DALFactory.DataAccess.SystemEmailManage();
       /// <summary>
       /// 商家基础设置DAL
       /// </summary>
       internal static readonly SQLServerImp.SysWebsiteBaseSet SysWebsiteBase = DALFactory.DataAccess.SysWebsiteBaseSet();
       /// <summary>
       /// 商家仓库DAL
       /// </summary>
       internal static readonly SQLServerImp.SysStorageManage Storage = DALFactory.DataAccess.SysStorageManage();
       /// <summary>
       /// 日志记录DAL
       /// </summary>
       internal static readonly  SQLServerImp.SysOperateLogInfo OperateLog= DALFactory.DataAccess.SysOperateLogInfo();
       /// <summary>
       /// 供货商DAL
       /// </summary>
       internal static readonly SQLServerImp.StockVictualerManage StockVictualer = DALFactory.DataAccess.StockVictualerManage();
       /// <summary>
       /// 进货商品管理类
       /// </summary>
       internal static readonly SQLServerImp.StockProductManage StockProduct = DALFactory.DataAccess.StockProductManage();
       /// <summary>
       /// 实物采购订单DAL
       /// </summary>
       internal static readonly SQLServerImp.StockOrderManage StockOrder = DALFactory.DataAccess.StockOrderManage();
       //实物采购统计查询
       internal static readonly SQLServerImp.StockDataAnalyse StockAnalyse = DALFactory.DataAccess.StockDataAnalyse();
       /// <summary>
       /// Most fields are typed as SQLServerImp classes, so callers can reach every public member
       /// of those classes; the few typed as IDAL interfaces, such as StockChannelBack just below,
       /// expose only the interface members.
       /// </summary>
       internal static readonly SQLServerImp.StockChannelManage StockChannel = DALFactory.DataAccess.StockChannelManage();
       //退货处理
       internal static readonly IDAL.IStockchannelBackManage StockChannelBack = DALFactory.DataAccess.StockchannelBackManage();
       //销售商户
       internal static readonly SQLServerImp.SaleWebsiteManage SaleWebsite = DALFactory.DataAccess.SaleWebsiteManage();
       //销售商品管理
       internal static readonly SQLServerImp.SaleProductPriceSet SaleProductPrice = DALFactory.DataAccess.SaleProductPriceSet();
       //官网玩家管理
       internal static readonly SQLServerImp.SaleGameUserManage SaleGameUser = DALFactory.DataAccess.SaleGameUserManage();
       //售出订单统计
       internal static readonly SQLServerImp.SaleDataAnalyse Saleanalyse = DALFactory.DataAccess.SaleDataAnalyse();
       /// -----------代练数据访问----解决代码中DAL调用错误----------
        /// <summary>
       /// 代练游戏帐号管理
        /// </summary>
       internal static readonly SQLServerImp.PLGameUserSaleManage PLGameUserSale = DALFactory.DataAccess.PLGameUserSaleManage();
       /// <summary>
       /// 代练工作室操作日志管理
       /// </summary>
       internal static readonly SQLServerImp.PLOperationLog PLOperateLog = DALFactory.DataAccess.PLOperationLog();
       /// <summary>
       /// 代练商品管理
       /// </summary>
       internal static readonly SQLServerImp.PLProductManage PLProduct = DALFactory.DataAccess.PLProductManage();
       /// <summary>
       /// 代练商户管理
       /// </summary>
       internal static readonly IDAL.IPLWebSiteManage PLWebSite = DALFactory.DataAccess.PLWebSiteManage();
       /// <summary>
       /// 代练工作室DAL
       /// </summary>
       internal static readonly IDAL.IPLWorkRoomManage PLWorkRoom = DALFactory.DataAccess.PLWorkRoomManage();
       /// <summary>
       /// 统计所需DAL
       /// </summary>
       internal static readonly SQLServerImp.Mission Mission = DALFactory.DataAccess.CreateMission();
       /// <summary>
       /// 统计所需
       /// </summary>
       internal static readonly SQLServerImp.Report Report = DALFactory.DataAccess.CreateReport();
       /// <summary>
       /// 工作室管理DAL
       /// </summary>
       internal static readonly SQLServerImp.WorkRoomManage WorkRoom = DALFactory.DataAccess.WorkRoomManage();
       /// <summary>
       /// 系统消息DAL
       /// </summary>
       internal static readonly SQLServerImp.SaleB2BManage B2BManage = DALFactory.DataAccess.B2BManage();
       /// <summary>
       /// 上架信息DAL
       /// </summary>
       internal static readonly SQLServerImp.ItemSaleManage ItemSaleManage = DALFactory.DataAccess.ItemSaleManage();
       /// <summary>
       /// 信誉度DAL
       /// </summary>
       internal static readonly SQLServerImp.DealerInfoManage DealerInfoManage = DALFactory.DataAccess.DealerInfoManage();
     /// <summary>
        /// 游戏账号管理
     /// </summary>
       internal static readonly SQLServerImp.AccountManage AccountManage = DALFactory.DataAccess.AccountManage();
       /// <summary>
       /// 自动购买
       /// </summary>
       internal static readonly SQLServerImp.GameAutoBuyManage GameAutoBuyManage = DALFactory.DataAccess.GameAutoBuyManage();
       /// <summary>
       /// CRM
       /// </summary>
       internal static readonly SQLServerImp.CRMManage CRMManager = DALFactory.DataAccess.CRMManage();

       /// <summary>
       /// 客服组
       /// </summary>
       internal static readonly IDAL.IManageGroupInfo CRMGroup = DALFactory.DataAccess.CRMGroupInfo();
       /// <summary>
       /// 售后订单管理
       /// </summary>
       internal static readonly IDAL.ICRMOrderInfoManage CRMOrderInfoManage = DALFactory.DataAccess.CRMOrderInfoManage();
       /// <summary>
       /// 代练数据
       /// </summary>
       internal static readonly SQLServerImp.PLRecordDataManage PLRecordDataManager = DALFactory.DataAccess.PLRecordDataManage();
       /// <summary>
       /// 账号设置
       /// </summary>
       internal static readonly SQLServerImp.AccountIndexManage AccountIndexManage = DALFactory.DataAccess.AccountIndexManage();
       /// <summary>
       /// 账号销售
       /// </summary>
       internal static readonly SQLServerImp.AccountRecordDataManage AccountRecordDataManage = DALFactory.DataAccess.AccountRecordDataManage();
       /// <summary>
       /// 金币预算控制
       /// </summary>
       internal static readonly SQLServerImp.GoldBudgetManage GoldBudgetManage = DALFactory.DataAccess.GoldBudgetManage();
       /// <summary>
       /// 代练预算控制
       /// </summary>
       internal static readonly SQLServerImp.PLBudgetManager PLBudgetManage = DALFactory.DataAccess.PLBudgetManage();
       /// <summary>
       /// CRM销售数据
       /// </summary>
       internal static readonly SQLServerImp.CRMSaleDataAnalysis CrmSaleDataAnalysis = DALFactory.DataAccess.CRMSaleDataAnalysis();
       //玩家状态
       internal static readonly SQLServerImp.PlayerStatusManage PlayerStatusManage = DALFactory.DataAccess.PlayerStatusManage();
       //账号查询
       internal static readonly SQLServerImp.SearchAccountManage SearchAccountManage = DALFactory.DataAccess.SearchAccountManage();
       //商家管理
       internal static readonly SQLServerImp.WebSiteGuestManage WebSiteGuestManage = DALFactory.DataAccess.WebSiteGuestManage();
       ///游戏广告位管理
       internal static readonly SQLServerImp.GameAdvertisingManage GameAdvertisingManage = DALFactory.DataAccess.GameAdvertisingManage();
       //邮件服务
       internal static readonly SQLServerImp.EmailServiceManage EmailService = DALFactory.DataAccess.EmailServiceManage();

       /// <summary>
       /// Field names here differ from their factory methods, for example PeerSiteService comes
       /// from PeerWebSiteManage and PeerSiteSaleService from PeerSiteSaleInfoManage, so trace a
       /// field by the factory method name to find the class behind it.
       /// </summary>
       internal static readonly SQLServerImp.PeerWebSiteManage PeerSiteService = DALFactory.DataAccess.PeerWebSiteManage();
       internal static readonly SQLServerImp.PeerSiteSaleInfoManage PeerSiteSaleService = DALFactory.DataAccess.PeerSiteSaleInfoManage();
       /// <summary>
       /// SaleGoldPriceSetService likewise comes from SaleGoldPriceSetManage rather than a method
       /// of the same name.
       /// </summary>
       internal static readonly SQLServerImp.SaleGoldPriceSet SaleGoldPriceSetService = DALFactory.DataAccess.SaleGoldPriceSetManage();
       internal static readonly SQLServerImp.PLCouponManage PLCouponManage = DALFactory.DataAccess.PLCouponManage();
       internal static readonly SQLServerImp.SalePriceConfigManage SalePriceConfigManage = DALFactory.DataAccess.SalePriceConfigManage();

       /// <summary>
       /// From here on the objects are created with new instead of through DALFactory.DataAccess,
       /// so they are always the concrete SQLServerImp types named here, and changing one means
       /// editing its constructor call in this line.
       /// </summary>
       internal static readonly SQLServerImp.SystemStatistics SystemStatistics = new SQLServerImp.SystemStatistics();

       /// <summary>
       /// Like the rest of this group, it is constructed during DAL type initialization, so an
       /// exception from its constructor surfaces as TypeInitializationException on first use of
       /// any DAL field.
       /// </summary>
       internal static readonly SQLServerImp.GoldSaleStockConfigManage GoldSaleStockConfigManage = new SQLServerImp.GoldSaleStockConfigManage();
       //CustomerManage 
       internal static readonly SQLServerImp.CustomerManage Customer = new SQLServerImp.CustomerManage();

       /// <summary>
       /// StorageHandle is separate from Storage above, which comes from SysStorageManage through
       /// the factory; the two are different classes.
       /// </summary>
       internal static readonly SQLServerImp.StorageHandleManage StorageHandle = new SQLServerImp.StorageHandleManage();

       ///玩家数据存储管理
        internal static readonly SQLServerImp.AccountPlayManage AccountPlayerManage = new SQLServerImp.AccountPlayManage();

        ///IP地址管理
        internal static readonly SQLServerImp.IPAddressManage IPManage = new SQLServerImp.IPAddressManage(); 
    }
}
