/*
 * Hands out data-access objects: each method builds a new SQLServerImp instance and returns it,
 * with no caching and no state kept between calls, so two calls give two separate objects. Most
 * methods return the concrete class, and a few return it through an IDAL interface, so their
 * callers see only that interface's members. Method names mostly repeat the class they build;
 * where they differ, the return type shows what is built. The methods can be called in any order.
 */
using IDAL;
using SQLServerImp;

namespace DALFactory
{
    /// <summary>
    /// Static, so it is never instantiated; each member is a parameterless factory whose only work
    /// is the constructor call it makes.
    /// </summary>
    public static class DataAccess
    {
        public static AccountIndexManage AccountIndexManage()
        {
            return new AccountIndexManage();
        }

        public static AccountManage AccountManage()
        {
            return new AccountManage();
        }

        public static AccountRecordDataManage AccountRecordDataManage()
        {
            return new AccountRecordDataManage();
        }

        /// <summary>
        /// Named B2BManage, but it builds SaleB2BManage and returns it as that concrete class.
        /// </summary>
        public static SaleB2BManage B2BManage()
        {
            return new SaleB2BManage();
        }

        /// <summary>
        /// Typed as the IDAL interface IManageGroupInfo while the object built is ManageGroupInfo;
        /// the method name CRMGroupInfo matches neither.
        /// </summary>
        public static IManageGroupInfo CRMGroupInfo()
        {
            return new ManageGroupInfo();
        }

        public static CRMManage CRMManage()
        {
            return new CRMManage();
        }

        /// <summary>
        /// Returns CRMOrderInfoManage through ICRMOrderInfoManage, so calling code depends only on
        /// that interface.
        /// </summary>
        public static ICRMOrderInfoManage CRMOrderInfoManage()
        {
            return new CRMOrderInfoManage();
        }

        public static CRMSaleDataAnalysis CRMSaleDataAnalysis()
        {
            return new CRMSaleDataAnalysis();
        }

        /// <summary>
        /// CreateMission and CreateReport carry a Create prefix, unlike the rest; the classes built
        /// are Mission and Report.
        /// </summary>
        public static Mission CreateMission()
        {
            return new Mission();
        }

        /// <summary>
        /// The return type names the class with its SQLServerImp namespace, and the object built by
        /// the bare name Report must be of that type for this return to compile.
        /// </summary>
        public static SQLServerImp.Report CreateReport()
        {
            return new Report();
        }

        public static DealerInfoManage DealerInfoManage()
        {
            return new DealerInfoManage();
        }

        public static EmailServiceManage EmailServiceManage()
        {
            return new EmailServiceManage();
        }

        public static GameAdvertisingManage GameAdvertisingManage()
        {
            return new GameAdvertisingManage();
        }

        public static GameAutoBuyManage GameAutoBuyManage()
        {
            return new GameAutoBuyManage();
        }

        public static GoldBudgetManage GoldBudgetManage()
        {
            return new GoldBudgetManage();
        }

        public static ItemSaleManage ItemSaleManage()
        {
            return new ItemSaleManage();
        }

        /// <summary>
        /// Named PLBudgetManage, but the class built is PLBudgetManager, with a final r.
        /// </summary>
        public static PLBudgetManager PLBudgetManage()
        {
            return new PLBudgetManager();
        }

        public static PLCouponManage PLCouponManage()
        {
            return new PLCouponManage();
        }

        public static PLGameUserSaleManage PLGameUserSaleManage()
        {
            return new PLGameUserSaleManage();
        }

        public static PLOperationLog PLOperationLog()
        {
            return new PLOperationLog();
        }

        public static PLProductManage PLProductManage()
        {
            return new PLProductManage();
        }

        public static PLRecordDataManage PLRecordDataManage()
        {
            return new PLRecordDataManage();
        }

        /// <summary>
        /// Interface-typed: callers get IPLWebSiteManage, not the concrete PLWebSiteManage.
        /// </summary>
        public static IPLWebSiteManage PLWebSiteManage()
        {
            return new PLWebSiteManage();
        }

        /// <summary>
        /// Also interface-typed: callers get IPLWorkRoomManage, not PLWorkRoomManage.
        /// </summary>
        public static IPLWorkRoomManage PLWorkRoomManage()
        {
            return new PLWorkRoomManage();
        }

        public static PeerSiteSaleInfoManage PeerSiteSaleInfoManage()
        {
            return new PeerSiteSaleInfoManage();
        }

        public static PeerWebSiteManage PeerWebSiteManage()
        {
            return new PeerWebSiteManage();
        }

        public static PlayerStatusManage PlayerStatusManage()
        {
            return new PlayerStatusManage();
        }

        public static SaleDataAnalyse SaleDataAnalyse()
        {
            return new SaleDataAnalyse();
        }

        public static SaleGameUserManage SaleGameUserManage()
        {
            return new SaleGameUserManage();
        }

        /// <summary>
        /// Named with Manage but builds SQLServerImp.SaleGoldPriceSet; the qualified return type
        /// keeps it distinct from Model.SaleGoldPriceSet, a different class with the same simple
        /// name.
        /// </summary>
        public static SQLServerImp.SaleGoldPriceSet SaleGoldPriceSetManage()
        {
            return new SaleGoldPriceSet();
        }

        public static SalePriceConfigManage SalePriceConfigManage()
        {
            return new SalePriceConfigManage();
        }

        public static SaleProductPriceSet SaleProductPriceSet()
        {
            return new SaleProductPriceSet();
        }

        public static SaleWebsiteManage SaleWebsiteManage()
        {
            return new SaleWebsiteManage();
        }

        public static SearchAccountManage SearchAccountManage()
        {
            return new SearchAccountManage();
        }

        public static StockChannelManage StockChannelManage()
        {
            return new StockChannelManage();
        }

        public static StockDataAnalyse StockDataAnalyse()
        {
            return new StockDataAnalyse();
        }

        public static StockOrderManage StockOrderManage()
        {
            return new StockOrderManage();
        }

        public static StockProductManage StockProductManage()
        {
            return new StockProductManage();
        }

        public static StockVictualerManage StockVictualerManage()
        {
            return new StockVictualerManage();
        }

        /// <summary>
        /// The lower-case c follows the IStockchannelBackManage interface it returns;
        /// StockChannelManage above is a separate factory.
        /// </summary>
        public static IStockchannelBackManage StockchannelBackManage()
        {
            return new StockchannelBackManage();
        }

        public static SysGameAndServer SysGameAndServer()
        {
            return new SysGameAndServer();
        }

        public static SysOperateLogInfo SysOperateLogInfo()
        {
            return new SysOperateLogInfo();
        }

        public static SysStorageManage SysStorageManage()
        {
            return new SysStorageManage();
        }

        public static SysWebsiteBaseSet SysWebsiteBaseSet()
        {
            return new SysWebsiteBaseSet();
        }

        public static SystemBaseSet SystemBaseSet()
        {
            return new SystemBaseSet();
        }

        public static SystemEmailManage SystemEmailManage()
        {
            return new SystemEmailManage();
        }

        public static SystemUserManage SystemUserManage()
        {
            return new SystemUserManage();
        }

        public static WebSiteGuestManage WebSiteGuestManage()
        {
            return new WebSiteGuestManage();
        }

        public static WorkRoomManage WorkRoomManage()
        {
            return new WorkRoomManage();
        }
    }
}
