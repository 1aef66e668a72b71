/*
 * Runs a background worker that takes order Guids from a queue and decides whether each order
 * passes a chain of automatic checks, reporting true or false to subscribers of CheckComplete.
 * Init must run before AddCheck, because it creates the queue AddCheck locks on and starts the
 * DoCheck thread. For each order, isAutoCheck rejects at the first failed test: browser language
 * and IP, order code format, purchase history by email, email confirmation and referrer, a
 * per-game rule chosen by the first three characters of GameServerCode, and finally a user city
 * against a phone lookup. Any exception also counts as a rejection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Entity;
using System.Threading;
using System.Text.RegularExpressions;

namespace BLL.Gold.Sale
{
    public class AutoCheck
    {
        private static string formUrl = null;
        public static string FormUrl
        {
            get { return AutoCheck.formUrl; }
            set { AutoCheck.formUrl = value; }
        }
        /// <summary>
        /// Set to true by Init and exposed read-only through Running.
        /// </summary>
        static bool running = false;
        /// <summary>
        /// Null until Init runs. A call to AddCheck before that throws ArgumentNullException,
        /// because lock cannot take null.
        /// </summary>
        static Queue<Guid> queue = null;
        static Thread thread = null;
        internal delegate void CheckCallback(Guid orderguid, bool isok);
        /// <summary>
        /// Holds the full order loaded for the order being checked. It is overwritten on every
        /// isAutoCheck call and read by the email test in the same call.
        /// </summary>
        static Entity.GoldSaleOrder OrderDetail = null;
        private static CheckCallback f;
        /// <summary>
        /// The add and remove accessors are marked Synchronized, so for this static member they
        /// lock on the type while they combine or remove delegates in f.
        /// </summary>
        internal static event CheckCallback CheckComplete
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                f = (CheckCallback)Delegate.Combine(f, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                f = (CheckCallback)Delegate.Remove(f, value);
            }
        }
        internal static bool Running
        {
            get
            {
                return running;
            }
        }

        /// <summary>
        /// Each call creates a new queue, replacing any earlier one and its pending Guids, and
        /// starts a new worker thread running DoCheck.
        /// </summary>
        public static void Init()
        {
            running = true;
            queue = new Queue<Guid>();
            thread = new Thread(new ThreadStart(DoCheck));
            thread.Start();
        }

        /// <summary>
        /// Aborts the worker, drops queued Guids and clears every CheckComplete subscriber, so even
        /// after a new Init nothing is reported until handlers subscribe again.
        /// </summary>
        public static void Stop()
        {
            if (thread != null)
            {
                thread.Abort();
                thread = null;
            }
            if (queue != null)
                queue.Clear();
            if (f != null)
                f = null;
        }

        /// <summary>
        /// Runs only when an AutoCheck instance is collected, and then tears down the shared static
        /// state the same way Stop does.
        /// </summary>
        ~AutoCheck()
        {
            if (thread != null)
            {
                thread.Abort();
                thread = null;
            }
            if (queue != null)
                queue.Clear();
            if (f != null)
                f = null;
        }

        /// <summary>
        /// Guid.Empty can be queued, but DoCheck treats it as an empty queue and skips it, so it is
        /// never checked.
        /// </summary>
        internal static void AddCheck(Guid orderguid)
        {
            lock (queue)
            {
                queue.Enqueue(orderguid);
            }
        }

        /// <summary>
        /// Polls forever. The Guid is taken under the lock, but the checks run outside it, so
        /// AddCheck is not blocked during database work. Each pass sleeps 10 ms, whether or not it
        /// found work, so at most about 100 orders are handled per second.
        /// </summary>
        private static void DoCheck()
        {
            while (true)
            {
                Guid orderguid = Guid.Empty;
                lock (queue)
                {
                    if (queue.Count > 0)
                        orderguid = queue.Dequeue();
                }
                if (orderguid == Guid.Empty)
                {
                    Thread.Sleep(10);
                    continue;
                }
                // With no subscriber the dequeued order is dropped without being checked or
                // reported.
                if (f != null)
                {
                    if (isAutoCheck(orderguid))
                        f(orderguid, true);
                    else
                        f(orderguid, false);
                }
                Thread.Sleep(10);
                continue;
            }
        }

        /// <summary>
        /// 是否可自动验证订单
        /// </summary>
        /// <param name="m_Guid"></param>
        /// <returns></returns>
        private static bool isAutoCheck(Guid m_Guid)
        {
            // Every exception, such as a null field, a short string or a failed query, ends in
            // false, so a failed check looks like a normal rejection to subscribers.
            try
            {
                Model.ViewSaleHistoryOrder autoCheckOrders = new Model.ViewSaleHistoryOrder();
                autoCheckOrders = SQLServerImp.SaleOrderOperation.Value.SelectAutoCheckInfo(m_Guid);
                #region 邮件检查
                // The full order is loaded before the empty check, so it is fetched even for
                // orders rejected right after.
                OrderDetail = Order.Value.GetOrder(m_Guid);
                #endregion

                // A view with Guid.Empty is taken to mean that no order matched m_Guid.
                if (autoCheckOrders.Guid == Guid.Empty)  //判断实体是否为空
                {
                    return false;  // 实体为空，不验证
                }

                // Filters run from the order's own fields first. Each returns false at once, so
                // the history, user and phone lookups below run only for orders that passed the
                // earlier ones.
                if (!isCanAutoCheck(autoCheckOrders.BrowserLanguage, autoCheckOrders.CreateIP)) //判断语言和IP地址是否存在以下情况 PT-BR\RU\HU\AR-EG还有ZH
                {
                    return false; // 存在，不验证
                }

                // The order Code must be 19 characters and match the layout checked in
                // CheckSaleCode.
                if (!CheckSaleCode(autoCheckOrders.Code))
                {
                    return false;
                }

                // dt is the buyer's history found by email. Its row count later selects the
                // single-order rules (exactly one row) or the repeat rules inside each per-game
                // check.
                DataTable dt = SQLServerImp.SaleOrderOperation.Value.SelectAutoChecking(autoCheckOrders.Email);//查用户历史记录

                if (dt.Rows.Count == 0) //如果没有历史记录
                {
                    return false; //不验证该单据
                }

                #region 邮件检查
                // Needs a confirmed payment email and a referrer containing the word google or
                // yahoo; see isGoogleOrYahooUrlAndPriceEmailChecked.
                if (!isGoogleOrYahooUrlAndPriceEmailChecked(OrderDetail))
                {
                    return false;
                }
                #endregion

                // The user record feeds both the per-game rules and the final city test. If it is
                // null, the first field access throws and the catch returns false.
                Model.UserWebInfo userinfo = getUserInfo(autoCheckOrders.Email);  //获取用户信息

                bool iscancheck = false;  //定义是否通过验证变量,并设为FALSE

                //根据游戏代码一级不同条件判断该单据是否可以自动验证
                switch (autoCheckOrders.GameServerCode.Substring(0, 3))
                {
                    // The switch takes the first three characters, so "013,001,127" gives "013". A
                    // GameServerCode shorter than three characters throws and ends in false. Codes
                    // "001" and "043" share CheckFFXI, "014" and "033" share CheckMS, and eleven
                    // codes go to CheckOther.
                    case "013":
                        iscancheck = CheckMfwow(autoCheckOrders, dt, userinfo);
                        break;
                    case "019":
                        iscancheck = CheckOfwow(autoCheckOrders, dt, userinfo);
                        break;
                    case "001":
                        iscancheck = CheckFFXI(autoCheckOrders, dt, userinfo);
                        break;
                    case "043":  //该游戏代码和FFXI是一样的
                        iscancheck = CheckFFXI(autoCheckOrders, dt, userinfo);
                        break;
                    case "009":
                        iscancheck = CheckEQ1(autoCheckOrders, dt, userinfo);
                        break;
                    case "002":
                        iscancheck = CheckEQ2(autoCheckOrders, dt, userinfo);
                        break;
                    case "014":
                        iscancheck = CheckMS(autoCheckOrders, dt, userinfo);
                        break;
                    case "033": //MS2有两个代码，但是对应的IP一样
                        iscancheck = CheckMS(autoCheckOrders, dt, userinfo);
                        break;
                    case "003":
                        iscancheck = CheckEVE(autoCheckOrders, dt, userinfo);
                        break;
                    case "020":
                        iscancheck = CheckSR(autoCheckOrders, dt, userinfo);
                        break;
                    case "010":
                        iscancheck = CheckRS(autoCheckOrders, dt, userinfo);
                        break;
                    case "012":
                        iscancheck = CheckL2(autoCheckOrders, dt, userinfo);
                        break;
                    case "007":
                        iscancheck = CheckGW(autoCheckOrders, dt, userinfo);
                        break;
                    case "004":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "011":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "028":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "005":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "021":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "015":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "008":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "030":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "034":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "027":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    case "016":
                        iscancheck = CheckOther(autoCheckOrders, dt, userinfo);
                        break;
                    // Any game code not listed above is never auto-checked.
                    default:
                        return false;
                }

                if (!iscancheck)  // 如果通过验证变量是否
                {
                    return false; // 返回否
                }

                // Last gate: the user's city (trimmed, lower-cased) must equal the city parsed
                // from the phone lookup.
                string cityuser = userinfo.City.Trim().ToLower();  //获取用户设定的城市
                // Only the user's city is trimmed on both ends; the city parsed from the lookup is
                // lower-cased but not trimmed, so extra spaces there make the cities differ.
                string orderPhone = autoCheckOrders.PhoneOne.Trim();  //获取用户电话答案
                // The lookup text is split by getTelCity. Text without a ':' or a following "\r\n"
                // throws, which the catch turns into false.
                string strTel = TelLocatorQuery.QueryTel(orderPhone);  //获取电话函所
                string cityTel = getTelCity(strTel).ToLower();     // 获取电话函所所在城市
                if (cityuser != cityTel)  //如果城市和电话函所不符合
                {
                    return false;      // 返回否
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// CheckMfwow
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckMfwow(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                if (m.SaleTotalValue > 1500) //Manfan：MW$1500， OF：OW$1000交易金额
                {
                    return false;
                }
                if (m.GameServerCode == "013,001,127" || m.GameServerCode == "013,001,128" || m.GameServerCode == "013,001,113" || m.GameServerCode == "013,002,114")
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                // The amount is Price times OrderRate, compared with 200 times the stored "USA"
                // rate. For example, Price 100 with OrderRate 1.5 gives 150; with a rate of 1.2
                // the limit is 240, so the order passes.
                if (m.Price * m.OrderRate > 200 * getMoneyRate("USA")) //订单金额N,都可以，V小于200才可以验证
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                // Together with the next test, this passes only when a status-4 row falls between
                // 7 and 133 days ago. For example, a row 30 days old passes, while a row 3 days
                // old is rejected.
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckOfwow
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckOfwow(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                if (m.SaleTotalValue > 1000)
                {
                    return false;
                }
                if (m.GameServerCode == "013,001,127" || m.GameServerCode == "013,001,128" || m.GameServerCode == "013,001,113" || m.GameServerCode == "013,002,114")
                {
                    return false;
                }
                if (u.Country == string.Empty || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (u.Country == "USA")
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                //订单金额N,都可以，V小于200才可以验证
                if (m.Price * m.OrderRate > 200 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckFFXI
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckFFXI(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                if (m.SaleTotalValue > 1)
                {
                    return false;
                }
                // Substring(0, 2) throws on an IP shorter than two characters, which isAutoCheck
                // turns into false.
                if (m.GameServerCode == "001,002" || m.GameServerCode == "001,009" || m.CreateIP.Substring(0, 2) == "71" || m.CreateIP.Substring(0, 2) == "68")//通过该地址来判断下单用户来源不可自动验证
                {
                    return false;
                }
                if (u.Country == string.Empty || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                //订单金额N,都可以，V小于200才可以验证
                if (m.Price * m.OrderRate > 200 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckEQ1
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckEQ1(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                //订单金额N=< USD50 小于50可以验证
                if (m.Price * m.OrderRate > 50 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                //订单金额N> USD 80 不能验证
                if (m.Price * m.OrderRate > 80 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckEQ2
        /// </summary>
        /// <returns></returns>
        private static bool CheckEQ2(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                if (m.Price * m.OrderRate > 80 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                if (m.Price * m.OrderRate > 100 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckMS
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckMS(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                //这俩游戏服需要注意审核
                if (m.GameServerCode == "014,006" || m.GameServerCode == "014,003" && (m.CreateIP.Substring(0, 2) == "72" || m.CreateIP.Substring(0, 2) == "71" || m.CreateIP.Substring(0, 2) == "68"))
                {
                    return false;
                }
                //订单 USD 30以下可以自动验证
                if (m.Price * m.OrderRate > 30 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                if (m.Price * m.OrderRate > 50 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckEVE
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckEVE(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                //通过该地址来判断下单用户来源需要注意
                if (m.CreateIP.Substring(0, 2) == "68" || m.CreateIP.Substring(0, 2) == "69" || m.CreateIP.Substring(0, 2) == "70" || m.CreateIP.Substring(0, 2) == "71" || m.CreateIP.Substring(0, 3) == "172")
                {
                    return false;
                }
                if (m.Price * m.OrderRate > 30 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                if (m.Price * m.OrderRate > 50 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckSR
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckSR(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1) //普通用户
            {
                //这个GAMECODE需要注意，该地址段的IP用户需要注意
                if (m.GameServerCode == "020,009" || m.CreateIP.Substring(0, 3) == "172" || m.CreateIP.Substring(0, 3) == "201" || m.CreateIP.Substring(0, 2) == "24")
                {
                    return false;
                }
                //订单< USD 20
                if (m.Price * m.OrderRate > 20 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                if (m.Price * m.OrderRate > 50 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckRS
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckRS(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                if (m.CreateIP.Substring(0, 2) == "24" || m.CreateIP.Substring(0, 3) == "172" || m.CreateIP.Substring(0, 2) == "71" || m.CreateIP.Substring(0, 2) == "70" || m.CreateIP.Substring(0, 2) == "69")
                {
                    return false;
                }
                if (m.Price * m.OrderRate > 30 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                if (m.Price * m.OrderRate > 50 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckL2
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckL2(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                if (m.GameServerCode == "012,001" || m.GameServerCode == "012,008" || m.GameServerCode == "012,005" || m.GameServerCode == "012,010")
                {
                    return false;
                }
                if (m.CreateIP.Substring(0, 2) == "71" || m.CreateIP.Substring(0, 2) == "24" || m.CreateIP.Substring(0, 2) == "82" || m.CreateIP.Substring(0, 3) == "172")
                {
                    return false;
                }
                if (m.Price * m.OrderRate > 30 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                //订单低于 USD 80
                if (m.Price * m.OrderRate > 80 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckGW
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckGW(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                //从该地址段下单需要注意
                if (m.CreateIP.Substring(0, 2) == "24" || m.CreateIP.Substring(0, 2) == "66" || m.CreateIP.Substring(0, 2) == "68" || m.CreateIP.Substring(0, 2) == "71")
                {
                    return false;
                }
                //订单来自客户属于中等，订单低于 USD 30
                if (m.Price * m.OrderRate > 30 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country != "USA" || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                //订单来自客户属于中等以上，订单低于 USD 100
                if (m.Price * m.OrderRate > 100 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// CheckOther
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="m"></param>
        /// <param name="u"></param>
        /// <returns></returns>
        private static bool CheckOther(Model.ViewSaleHistoryOrder m, DataTable dt, Model.UserWebInfo u)
        {
            if (dt.Rows.Count == 1)
            {
                if (m.Price * m.OrderRate > 30 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (u.Country == string.Empty || u.City == string.Empty || u.ZipCode == string.Empty)
                {
                    return false;
                }
                if (m.SaleTotalPrice != m.Price)
                {
                    return false;
                }
            }
            else
            {
                if (m.Price * m.OrderRate > 50 * getMoneyRate("USA"))
                {
                    return false;
                }
                if (isNoCheatSale(dt))
                {
                    return false;
                }
                if (!isDateBuyGold(-133, dt))
                {
                    return false;
                }
                if (isDateBuyGold(-7, dt))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断客户端语言,IP
        /// </summary>
        /// <param name="strIE"></param>
        /// <param name="strIP"></param>
        /// <returns></returns>
        private static bool isCanAutoCheck(string strIE, string strIP)
        {
            strIE = strIE.Trim();
            strIP = strIP.Trim();
            if (strIE == string.Empty || strIP == string.Empty) //判断用户的语言和IP地址是否为空
            {
                return false;
            }
            else if (strIE == "PT-BR" || strIE == "RU" || strIE == "HU" || strIE == "AR-EG" || strIE == "ZH")
            {
                return false;
            }
            else
            {
                if (strIP.Substring(0, 3) == "172")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="strEmail"></param>
        /// <returns></returns>
        private static Model.UserWebInfo getUserInfo(string strEmail)
        {
            // The user is found by the order's email, the same key used for the history query.
            return DAL.SaleGameUser.SelectUserInfoFromEmail(strEmail);
        }

        /// <summary>
        /// CheckSaleCode
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool CheckSaleCode(string data)
        {
            // The length test comes first. The pattern itself spans 18 characters: "20" and two
            // digits, a month 01 to 12, a day 01 to 31, an hour 00 to 24, then a digit 0 to 5 with
            // two more digits, and then five digits. It has no end anchor, so the 19th character
            // is only counted by the length test.
            if (data.Length != 19)
            {
                return false;
            }
            Regex r = new Regex(@"^20[0-9]{2}([0][1-9]|[1][0-2])([0][1-9]|[1-2][0-9]|[3][0-1])([0-1][0-9]|[2][0-4])[0-5][0-9]{2}\d{5}");
            return r.IsMatch(data);
        }
        /// <summary>
        /// 得到汇率
        /// </summary>
        /// <param name="RateName"></param>
        /// <returns></returns>
        private static decimal getMoneyRate(string RateName)
        {
            // The rate is read from the database on every call, so each amount test makes its own
            // query. A null result throws at the property read.
            Model.SystemMoneyRate sm = new Model.SystemMoneyRate();
            sm = DAL.Saleanalyse.SelectSystemMoneyRate(RateName);
            return sm.MoneyRate;
        }

        /// <summary>
        /// isNoCheatSale
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static bool isNoCheatSale(DataTable dt)
        {
            //检查CHEAT状态
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                // Status must be stored as Int32 for this unboxing cast to work. The scan covers
                // every row, including row 0, and stops at the first status of -7 or lower.
                int status = (int)dt.Rows[i]["Status"];
                if (status <= -7)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// isDateBuyGold
        /// </summary>
        /// <param name="SumDays"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static bool isDateBuyGold(int SumDays, DataTable dt)
        {
            // With a negative SumDays the window runs from that many days ago up to now; for
            // example, -7 covers the last seven days.
            DateTime sDate = DateTime.Now.AddDays(SumDays);
            DateTime eDate = DateTime.Now;
            // The loop starts at index 1, so row 0 of the history never counts toward the status-4
            // test.
            for (int i = 1; i <= dt.Rows.Count - 1; i++)  //最少应当存在2条或以上记录
            {
                DateTime dtime = (DateTime)dt.Rows[i]["CreateTime"];
                int status = (int)dt.Rows[i]["Status"];
                if (dtime >= sDate && dtime <= eDate && status == 4)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// getTelCity
        /// </summary>
        /// <param name="strWord"></param>
        /// <returns></returns>
        private static string getTelCity(string strWord)
        {
            string[] strSplit = null;
            char[] splitWord = { ':' };
            string strWords = strWord;
            // For example, "A:Abc\r\nB:Def" splits into "A", "Abc\r\nB" and "Def". Segment 1 is
            // cut at "\r\n", giving "Abc". Text without a ':' throws at index 1, and text without
            // "\r\n" after it throws in Substring because IndexOf returns -1.
            strSplit = strWords.Split(splitWord);
            string strTel = strSplit[1].ToString();
            int ctWord = strTel.IndexOf("\r\n");
            return strTel.Substring(0, ctWord);
        }

        #region 邮件匹配
        /// <summary>
        /// 检查是否来自google或yahoo搜索关键词下单用户和邮箱确认过
        /// </summary>
        /// <param name="OrderDetail">订单详情</param>
        /// <returns>true:来自google或yahoo搜索关键词下单用户和邮箱确认过/false:其他情况</returns>
        private static bool isGoogleOrYahooUrlAndPriceEmailChecked(Entity.GoldSaleOrder OrderDetail)
        {
            string ForUrl = OrderDetail.FromUrl;  //获取购买用户客户段URL地址
            Model.PaymentPaypal PayMent = OrderDetail.PaymentInfo;  //获取收款信息
            bool emailChecked = false;  //设定邮件变量

            // Any PriceEmailChecked value above 0 counts as confirmed.
            emailChecked = PayMent.PriceEmailChecked > 0 ? true : false; //获得邮件是否经过确认过。1<邮箱确认过;0邮件没有确定过

            if (!emailChecked)  //邮件是否经过确认过，没有返回
            {
                return false;
            }
            else
            {
                ForUrl = ForUrl.ToLower(); //转小写

                Match yahoo = Regex.Match(ForUrl, @"\byahoo\b");
                Match google = Regex.Match(ForUrl, @"\bgoogle\b");

                if (google.Success || yahoo.Success)      //获取用户来自google或yahoo的搜索链接关键词
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 检查是否用户输入的电话和实际电话相同
        /// </summary>
        /// <param name="OrderDetail">订单详情对象</param>
        /// <returns>true:是/false:不是</returns>
        private static bool isFoneFinder(Entity.GoldSaleOrder OrderDetail)
        {
            Model.PaymentPaypal PayMent = OrderDetail.PaymentInfo;  // 获取客户邮件变量

            string outCountry = PayMent.PriceCountry;  //获取塞席尔所在国家
            string outPhone = TelLocatorQuery.QueryTel(PayMent.PricePhone);  //获取塞席尔归属地

            // Returns true when the lookup result appears as a whole word inside PriceCountry. The
            // lookup text is joined into the pattern as it is, without escaping.
            Match vailFoundPhone = Regex.Match(outCountry, @"\b" + outPhone + @"\b");

            if (vailFoundPhone.Success) return true;
            else return false;
        }
        #endregion
    }
}
