/*
 * Business-layer operations for sellable and rentable game accounts: adding, editing, deleting and
 * re-pricing accounts, searching them with filter hashtables, and managing property values,
 * rent-period prices, passwords, account-type entries, coupons, WoW records and site flags. Each
 * public static method checks its input, turns it into an entity or a Hashtable keyed by
 * Model.ARule constants, and passes it to DAL.AccountManage. It then maps the returned DataSet
 * rows into model or entity lists. The search methods share one convention: filters, page index,
 * page size and a PageCount slot go into one hashtable, and the data layer's total and DataSet are
 * read back from that same hashtable under PageCount and RESULT. Add, AddList, Edit, Delete and
 * the dictionary form of AccountStatusUpdate record an AccountOperationLog through
 * AccountOperationLogInsert, and only after their data write reports success.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using static BLL.DAL;
using Entity;
using Arguments;
using BLL.Sys;

namespace BLL.Account
{
    /// <summary>
    /// 帐号批次维护
    /// </summary>
    public class Account
    {
        #region 操作-添加/修改/删除

        /// <summary>
        /// 添加账户
        /// </summary>
        /// <param name="account">要添加的账户信息</param>
        /// <param name="operateuser">要添加的操作人</param>
        /// <returns></returns>
        public static bool Add(Entity.Account account, SysUser operateuser)
        {
            // A null account or one without a Guid is refused before any database work. The Guid
            // is also the value the log entry below is tied to.
            if (account == null || account.Guid == Guid.Empty)
            {
                return false;
            }
            // Stays empty when there is no operating user, so in that case the data layer receives
            // an empty operator code.
            string operateusercode = string.Empty;
            int recordcount = 0;
            // Duplicate check: the real ID, the displayed ID and a status of "1" are sent together
            // as filters, and any positive count from CheckAccount stops the add with false. For
            // example, if a matching account already exists, realCount comes back as 1 and nothing
            // is written.
            Dictionary<string, string> queryParams = new Dictionary<string, string>();
            queryParams.Add("RealID", account.RealID);
            queryParams.Add("ID", account.ID);
            queryParams.Add("Status", 1.ToString());
            int realCount = 0;
            realCount = AccountManage.CheckAccount(queryParams);
            if (realCount > 0)
            {
                return false;
            }
            else
            {
                // CreateInTime is stamped only when an operator is given. Adds with no operator
                // keep whatever CreateInTime the caller put on the entity. The stamp is UTC
                // shifted forward eight hours, not the server's local clock.
                if (operateuser != null)
                {
                    operateusercode = operateuser.Username;
                    account.CreateInTime = DateTime.UtcNow.AddHours(8.0);
                }
                // An account added directly in status 2 also gets CreateOutTime, stamped with the
                // same UTC-plus-eight clock.
                if (account.Status == 2)
                {
                    account.CreateOutTime = DateTime.UtcNow.AddHours(8.0);
                }
                // The log is written only after AccountEntityAdd reports success. A failed add
                // returns false and leaves no log.
                if (AccountManage.AccountEntityAdd(account, operateusercode))
                {
                    //添加操作日志
                    AccountOperationLog log = new AccountOperationLog();
                    log.Guid = Guid.NewGuid();
                    // The log's own timestamp uses local DateTime.Now, unlike the UTC-plus-eight
                    // stamps placed on the account above.
                    log.CreateTime = System.DateTime.Now;
                    log.AccountGuid = account.Guid;
                    // The log stores OperationType as the int value of the AccountOperationType
                    // member.
                    log.OperationType = (int)Arguments.Named.AccountOperationType.Add;
                    log.LogContent = "添加帐号 【帐号真实ID：" + account.RealID + "】";
                    // Without an operator, both user fields get one fixed label, so these entries
                    // can be told apart from operator-made ones.
                    if (operateuser != null)
                    {
                        // The log keeps the user code and the username in separate fields. The
                        // account itself received only the username, through operateusercode.
                        log.CreateUserCode = operateuser.UserCode;
                        log.CreateUserName = operateuser.Username;
                    }
                    else
                    {
                        log.CreateUserCode = "站点收购帐号";
                        log.CreateUserName = "站点收购帐号";
                    }

                    // The log insert's result is not checked. The method returns true once the
                    // account itself was added.
                    Account.AccountOperationLogInsert(log);

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 批量下架帐号（外部接口）
        /// </summary>
        /// <param name="accountRealIdList">帐号真实ID集合</param>
        /// <returns></returns>
        public static bool AccountStatusUpdate(List<string> accountRealIdList)
        {
            // A null or empty list returns false without calling the data layer. This batch status
            // change writes no operation log.
            if (accountRealIdList == null || accountRealIdList.Count <= 0)
            {
                return false;
            }
            return DAL.AccountManage.AccountStatusUpdate(accountRealIdList);
        }

        /// <summary>
        /// 批量添加账户
        /// </summary>
        /// <param name="list">要添加的账户信息集合</param>
        /// <param name="operateuser">要添加的操作人</param>
        /// <returns></returns>
        public static bool AddList(List<Entity.Account> list, SysUser operateuser)
        {
            // A null or empty list returns false before anything is written.
            if (list == null || list.Count <= 0)
            {
                return false;
            }
            // Gets the same value on every pass: the operator's Username, or empty when there is
            // no operator.
            string operateusercode = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                var account = list[i];
                if (operateuser != null)
                {
                    operateusercode = operateuser.Username;
                    // Batch rows are stamped with local DateTime.Now, whereas Add uses UTC plus
                    // eight hours. Without an operator, CreateInTime is left as the caller set it.
                    account.CreateInTime = DateTime.Now;
                }
            }
            // The whole list goes to the data layer in one call, so success or failure is reported
            // for the batch as a whole, not per account.
            if (AccountManage.AccountEntityAdd(list, operateusercode))
            {
                //添加操作日志
                AccountOperationLog log = new AccountOperationLog();
                log.Guid = Guid.NewGuid();
                log.CreateTime = System.DateTime.Now;
                // One summary entry covers the whole batch, so it carries Guid.Empty instead of
                // any single account's Guid.
                log.AccountGuid = Guid.Empty;
                log.OperationType = (int)Arguments.Named.AccountOperationType.Add;
                // The summary text holds only the batch size. A batch of 25 gives a content
                // containing 25 and no account IDs.
                log.LogContent = "批量同步外部" + list.Count + "个帐号";
                if (operateuser != null)
                {
                    log.CreateUserCode = operateuser.UserCode;
                    log.CreateUserName = operateuser.Username;
                }
                else
                {
                    // With no operator, the user fields are left empty, unlike Add, which writes a
                    // fixed label.
                    log.CreateUserCode = String.Empty;
                    log.CreateUserName = string.Empty;
                }

                Account.AccountOperationLogInsert(log);
                return true;
            }
            else
            {
                return false;
            }


        }

        /// <summary>
        /// 批量修改账户价格
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool BatchEditPrice(List<Model.AccountInfo> list)
        {
            // A null or empty list returns false. Otherwise the whole list goes to the data layer
            // in one call, and no operation log is written.
            if (list == null || list.Count <= 0)
            {
                return false;
            }
            else
            {
                return DAL.AccountManage.BatchEditAccountPrice(list);
            }
        }


        /// <summary>
        /// 修改账户基本信息
        /// </summary>
        /// <param name="account">要修改的账户信息</param>
        /// <param name="operateuser">要修改的操作人</param>
        /// <returns></returns>
        public static bool Edit(Entity.Account account, SysUser operateuser)
        {
            // The Guid picks the stored row that is compared against and updated, so an entity
            // without one is refused.
            if (account == null || account.Guid == Guid.Empty)
            {
                return false;
            }
            //检验账户真实ID与游戏帐号 不能重复
            int realCount = 0;
            // Uniqueness check for the real ID and the displayed ID, with the account's own Guid
            // sent as a third filter. Any positive count returns false before anything is changed.
            Dictionary<string, string> queryParams = new Dictionary<string, string>();
            queryParams.Add("RealID", account.RealID);
            queryParams.Add("ID", account.ID);
            queryParams.Add("Guid", account.Guid.ToString());
            realCount = AccountManage.CheckAccount(queryParams);
            if (realCount > 0)
            {

                return false;
            }
            else
            {
                //查出修改前的账户信息
                Model.AccountInfo accountOld = DAL.AccountManage.AccountSelect(account.Guid, false, false);
                // The stored version is loaded first because every log fragment below compares it
                // with the incoming entity. If no stored row is found, the edit is refused.
                if (accountOld == null || accountOld.Guid == Guid.Empty)
                {
                    return false;
                }
                // Only a move into status 2 triggers this extra update. Editing an account that
                // was already in status 2 leaves these fields alone.
                if (account.Status == 2 && accountOld.Status != 2)
                {
                    // This goes through a separate AccountUpdate before the main entity update. It
                    // sets CreateOutTime to an empty string, FromWhereTime to UTC plus eight
                    // hours, and the operator name when an operator is given.
                    Hashtable accountHash = new Hashtable();
                    accountHash.Add(Model.ARule.AccountInfo.CreateOutTime, string.Empty);
                    accountHash.Add(Model.ARule.AccountInfo.FromWhereTime, DateTime.UtcNow.AddHours(8.0));
                    if (operateuser != null)
                    {
                        accountHash.Add(Model.ARule.AccountInfo.OperationName, operateuser.Username);
                    }
                    bool checkResult = DAL.AccountManage.AccountUpdate(accountHash, account.Guid);
                }
                // Collects a readable change log with one fragment per field that differs between
                // the stored and the incoming account. Most fragments are joined without any
                // separator.
                StringBuilder logContent = new StringBuilder();
                logContent.Append("修改帐号：");
                string strOld = "";//帐号名称尚未改之前
                string strNew = "";//帐号名称改变之后值
                // Enum-typed fields are logged by casting the stored ints back to their
                // Arguments.Named enums, so the log shows member names. An int with no matching
                // member prints as the number.
                if (account.AccountFromType != accountOld.AccountFromType)
                {
                    logContent.Append(" 帐号来源类型:由" + ((Arguments.Named.AccountFromType)accountOld.AccountFromType).ToString() + "改为" + ((Arguments.Named.AccountFromType)account.AccountFromType).ToString());
                }
                if (accountOld.AccountIndex != account.AccountIndex)
                {
                    // Sort index changes are logged as plain numbers.
                    logContent.Append(" 排序号由" + accountOld.AccountIndex + "改为" + account.AccountIndex);
                }
                if (accountOld.AccountName != account.AccountName)
                {
                    // Empty names are shown as the placeholder 空 so a blank value is still visible
                    // in the log. The new-value placeholder carries a trailing space.
                    strOld = accountOld.AccountName == "" ? "空" : accountOld.AccountName;
                    strNew = account.AccountName == "" ? "空 " : account.AccountName;
                    logContent.Append(" 帐号名称由" + strOld + "改为" + strNew);
                }
                if (accountOld.AccountSaleType != account.AccountSaleType)
                {
                    // Sale type and account type are logged by enum name. These fragments start
                    // without a leading space, so they run straight on from the previous one.
                    logContent.Append ("销售类型由" + ((Arguments.Named.AccountSaleType)accountOld.AccountSaleType).ToString() + "改为" + ((Arguments.Named.AccountSaleType)account.AccountSaleType).ToString() );
                }
                if (accountOld.AccountType != account.AccountType)
                {
                    logContent.Append( "帐号类型由" + ((Arguments.Named.AccountType)accountOld.AccountType).ToString() + "改为" + ((Arguments.Named.AccountType)account.AccountType).ToString());
                }
                if (accountOld.ConversionTime != account.ConversionTime)
                {
                    // Conversion time, cost price and discount are written with their default
                    // ToString forms, so dates and decimals follow the server's current culture.
                    logContent.Append("可转日期由" + accountOld.ConversionTime + "改为" + account.ConversionTime);
                }
                if (accountOld.CostPrice != account.CostPrice)
                {
                    logContent.Append("追加成本由" + accountOld.CostPrice + "改为" + account.CostPrice);
                }
                // Trimmed comparison: a change that only adds or removes surrounding whitespace is
                // not logged.
                if (account.Remark.Trim() != accountOld.Remark.Trim())
                {
                    string remarkOld = "空";
                    string remarkNew = "空";
                    // IsNullOrEmpty is tested on the untrimmed value, so a whitespace-only remark
                    // is printed as is rather than as 空.
                    if (!string.IsNullOrEmpty(accountOld.Remark))
                        remarkOld = accountOld.Remark;
                    if (!string.IsNullOrEmpty(account.Remark))
                        remarkNew = account.Remark;
                    logContent.Append("备注由" + remarkOld + "改为" + remarkNew);
                }
                if (account.AccountDescription.Trim() != accountOld.AccountDescription.Trim())
                {
                    string descriptionOld = "空";
                    string descriptionNew = "空";
                    if (!string.IsNullOrEmpty(accountOld.AccountDescription))
                        descriptionOld = accountOld.AccountDescription;
                    if (!string.IsNullOrEmpty(account.AccountDescription))
                        descriptionNew = account.AccountDescription;
                    logContent.Append("帐号描述由" + descriptionOld + "改为" + descriptionNew);
                }
                // Integral is cast to int and then to the AccountIntegral enum, so the score is
                // logged by its enum name.
                if (account.Integral != accountOld.Integral)
                {
                    string IntegralOld = ((Arguments.Named.AccountIntegral)(int)accountOld.Integral).ToString();
                    string IntegralNew = ((Arguments.Named.AccountIntegral)(int)account.Integral).ToString();
                    logContent.Append("综合评分由" + IntegralOld + "改为" + IntegralNew);
                }
                // Uses the same trimmed comparison and 空 placeholder as the remark and
                // description, here for the image link.
                if (!accountOld.IamgeUrl.Trim().Equals(account.IamgeUrl.Trim()))
                {
                    string IamgeUrlOld = "空";
                    string IamgeUrlNew = "空";
                    if (!string.IsNullOrEmpty(accountOld.IamgeUrl))
                        IamgeUrlOld = accountOld.IamgeUrl;
                    if (!string.IsNullOrEmpty(account.IamgeUrl))
                        IamgeUrlNew = account.IamgeUrl;
                    logContent.Append("图片链接由" + IamgeUrlOld + "改为" + IamgeUrlNew);
                }
                if (account.Discount != accountOld.Discount)
                {
                    logContent.Append("折扣率由" + accountOld.Discount + "改为" + account.Discount);
                }
                // Displayed ID changes use 空 for a null or empty side.
                if (accountOld.ID != account.ID)
                {
                    string idOld = "空";
                    string idNew = "空";
                    if (!string.IsNullOrEmpty(accountOld.ID))
                        idOld = accountOld.ID;
                    if (!string.IsNullOrEmpty(account.ID))
                        idNew = account.ID;
                    logContent.Append("显示ID由" + idOld + "改为" + idNew);
                }
                // Country Guids are turned into their Chinese names by scanning the full list from
                // WebSite.CountryListGet, which is only fetched when the country actually changed.
                if (accountOld.CountryGuid != account.CountryGuid)
                {
                    IList<Model.CountryInfo> countrys = BLL.Sys.WebSite.CountryListGet();
                    string CountryGuidOld = "空";
                    string CountryGuidNew = "空";
                    foreach (Model.CountryInfo ountry in countrys)
                    {
                        if (CountryGuidOld != "空" && CountryGuidNew != "空")
                        {
                            break;
                        }
                        // A Guid that matches no country leaves 空 in the log. If only one of the
                        // two is found, the loop runs through the whole list.
                        if (ountry.Guid == accountOld.CountryGuid)
                            CountryGuidOld = ountry.CountryCNName;
                        if (ountry.Guid == account.CountryGuid)
                            CountryGuidNew = ountry.CountryCNName;

                    }
                    logContent.Append("帐号所属国家由" + CountryGuidOld + "改为" + CountryGuidNew);
                }
                // Only the fact of a site change is noted; the old and new sites are not named.
                if (accountOld.WebSiteGuid != account.WebSiteGuid)
                {
                    logContent.Append("修改了帐号所属网站信息");
                }
                // A server code is logged as game name plus server name, both looked up in
                // CacheManager lists. For example, a stored code ABC001 first matches a game whose
                // trimmed Code is ABC, then a server whose trimmed Code is ABC001, giving text of
                // the form game->server.
                if (accountOld.GameServerCode != account.GameServerCode)
                {
                    IList<Model.GameServerInfo> gameservers = BLL.CacheManager.GameServerList;

                    IList<Model.GameInfo> gameInfos = BLL.CacheManager.GameInfoList;

                    string gameServerCodeoldGameName = "空";
                    string gameServerCodeNewGameName = "空";
                    bool oldGameReceive = false;
                    bool newGameReceive = false;

                    // Both scans stop early only once the old and the new names have both been
                    // found. Otherwise they run over the whole cached list.
                    foreach (var item in gameInfos)
                    {
                        if (oldGameReceive && newGameReceive)
                        {
                            break;
                        }

                        // Substring(0, 3) takes the first three characters as the game code, so
                        // each GameServerCode must be at least three characters long.
                        if (item.Code.Trim().Equals(accountOld.GameServerCode.Substring(0, 3)))
                        {
                            gameServerCodeoldGameName = item.GameNameMain;
                            oldGameReceive = true;
                        }

                        if (item.Code.Trim().Equals(account.GameServerCode.Substring(0, 3)))
                        {
                            gameServerCodeNewGameName = item.GameNameMain;
                            newGameReceive = true;
                        }
                    }

                    // The found-flags are reset so the server scan can use the same early-exit
                    // test as the game scan.
                    oldGameReceive = false;
                    newGameReceive = false;

                    foreach (var item in gameservers)
                    {
                        if (oldGameReceive && newGameReceive)
                        {
                            break;
                        }

                        if (item.Code.Trim().Equals(accountOld.GameServerCode))
                        {
                            // The server name is appended to the game name found above. If no game
                            // matched, the text starts from 空.
                            gameServerCodeoldGameName += "->" + item.ServerNameOther;
                            oldGameReceive = true;
                        }

                        if (item.Code.Trim().Equals(account.GameServerCode))
                        {
                            gameServerCodeNewGameName += "->" + item.ServerNameOther;
                            newGameReceive = true;
                        }
                    }

                    logContent.Append("游戏服务器由" + gameServerCodeoldGameName + "改为" + gameServerCodeNewGameName);
                }
                // Every property value on the incoming entity is listed, whether or not it
                // changed, because the values are read from account, not from the stored row.
                IList<Model.AccountPropertyValue> oldProperties = account.Apvalues;
                foreach (Model.AccountPropertyValue item in oldProperties)
                {
                    logContent.Append("属性" + item.ConfigTypeName + "为" + item.Value);
                }
                // Password changes are logged without their values, and not at all when the new
                // status is 2.
                if (accountOld.Password != account.Password && account.Status != 2)
                {
                    strOld = accountOld.Password == "" ? "空" : accountOld.Password;
                    strNew = account.Password == "" ? "空 " : account.Password;
                    logContent.Append(" 帐号密码已修改");
                }
                if (accountOld.RealID != account.RealID)
                {
                    strOld = accountOld.RealID == "" ? "空" : accountOld.RealID;
                    strNew = account.RealID == "" ? "空 " : account.RealID;
                    logContent.Append(" 帐号真实ID由" + strOld + "改为" + strNew);
                }
                // Role level, sale price, purchase paid and purchase price are logged as raw
                // numbers.
                if (accountOld.RoleLevel != account.RoleLevel)
                {

                    logContent.Append("角色等级由" + accountOld.RoleLevel + "改为" + account.RoleLevel);
                }
                if (accountOld.RoleName != account.RoleName)
                {
                    strOld = accountOld.RoleName == "" ? "空" : accountOld.RoleName;
                    strNew = account.RoleName == "" ? "空 " : account.RoleName;
                    logContent.Append("角色名称由" + strOld + "改为" + strNew);
                }
                if (accountOld.SalePrice != account.SalePrice)
                {

                    logContent.Append("销售价格由" + accountOld.SalePrice + "改为" + account.SalePrice);
                }
                if (accountOld.SaleWhere != account.SaleWhere)
                {
                    strOld = accountOld.SaleWhere == (int)Arguments.Named.AccountWhere.Company ? "本公司" : ((Arguments.Named.AccountWhere)accountOld.SaleWhere).ToString();
                    strNew = account.SaleWhere == (int)Arguments.Named.AccountWhere.Other ? "其他" : ((Arguments.Named.AccountWhere)account.SaleWhere).ToString();
                    logContent.Append("售出公司由" + strOld + "改为" + strNew);
                }
                // Status changes are logged by AccountStatus enum name.
                if (accountOld.Status != account.Status)
                {

                    logContent.Append("帐号状态由" + ((Arguments.Named.AccountStatus)accountOld.Status).ToString() + "改为" + ((Arguments.Named.AccountStatus)account.Status).ToString());
                }
                if (accountOld.StockPay != account.StockPay)
                {

                    logContent.Append("采购已付由" + accountOld.StockPay + "改为" + account.StockPay);
                }
                if (accountOld.StockPrice != account.StockPrice)
                {

                    logContent.Append("采购价由" + accountOld.StockPrice + "改为" + account.StockPrice);
                }
                // The full incoming entity is saved only after the change text is built. The log
                // entry is written only if this update succeeds.
                if (DAL.AccountManage.AccountEntityUpdate(account, account.Guid))
                {
                    //添加操作日志
                    AccountOperationLog log = new AccountOperationLog();
                    log.Guid = Guid.NewGuid();
                    log.CreateTime = System.DateTime.Now;
                    // The log is tied to the stored row's Guid, which the lookup above matched to
                    // account.Guid.
                    log.AccountGuid = accountOld.Guid;
                    log.OperationType = (int)Arguments.Named.AccountOperationType.Modify;
                    if (string.IsNullOrEmpty(logContent.ToString()))
                        log.LogContent = "修改帐号 【帐号真实ID：" + account.RealID + "】";
                    else
                        log.LogContent = logContent.ToString();

                    // With no operator, both user fields are empty strings.
                    if (operateuser != null)
                    {
                        log.CreateUserCode = operateuser.UserCode;
                        log.CreateUserName = operateuser.Username;
                    }
                    else
                    {
                        log.CreateUserCode = string.Empty;
                        log.CreateUserName = string.Empty;
                    }

                    // As in Add, the log insert's result is ignored, and true is returned once the
                    // update itself succeeded.
                    Account.AccountOperationLogInsert(log);

                    return true;
                }
                else
                {
                    return false;
                }
                
            }




        }

        /// <summary>
        /// 批量删除账户
        /// </summary>
        /// <param name="accountList">删除的账户列表</param>
        /// <param name="operateuser">要删除的操作人</param>
        /// <returns></returns>
        public static bool Delete(List<Model.AccountInfo> accountList, SysUser operateuser)
        {
            // A null or empty list returns false without touching the database.
            if (accountList == null || accountList.Count <= 0)
            {
                return false;
            }
            else
            {
                // One pass builds two strings: a comma list of quoted Guids for the delete, and a
                // comma list of real IDs for the log remark. With two accounts they become
                // 'g1','g2' and r1,r2. The last item never gets a trailing comma.
                string guidList = string.Empty;
                string accountNewList = string.Empty;
                for (int i = 0; i < accountList.Count; i++)
                {
                    if (i == accountList.Count - 1)
                    {
                        guidList += "'" + accountList[i].Guid + "'";
                    }
                    else
                    {
                        guidList += "'" + accountList[i].Guid + "',";
                    }

                    if (i == accountList.Count - 1)
                    {
                        accountNewList += accountList[i].RealID;
                    }
                    else
                    {
                        accountNewList += accountList[i].RealID + ",";
                    }
                }
                // The Guids reach the data layer as one prebuilt string, not as separate values.
                if (DAL.AccountManage.AccountEntityDelete(guidList))
                {
                    //添加操作日志
                    AccountOperationLog log = new AccountOperationLog();
                    log.Guid = Guid.NewGuid();
                    log.CreateTime = System.DateTime.Now;
                    // One entry covers the whole batch, so no single account Guid is set.
                    log.AccountGuid = Guid.Empty;
                    log.OperationType = (int)Arguments.Named.AccountOperationType.Delete;
                    // LogContent records only the count.
                    log.LogContent = "批量删除" + accountList.Count + "个帐号";
                    if (operateuser != null)
                    {
                        log.CreateUserCode = operateuser.UserCode;
                        log.CreateUserName = operateuser.Username;
                    }
                    else
                    {
                        log.CreateUserCode = String.Empty;
                        log.CreateUserName = string.Empty;
                    }
                    //添加 备注
                    log.Remark = accountList.Count <= 10 ? accountNewList : string.Empty;
                    Account.AccountOperationLogInsert(log);

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 更改账户账期状态（仅供ws）
        /// </summary>
        /// <param name="id">账户真实ID</param>
        /// <param name="price">账户成本（官方拍卖价）</param>
        /// <param name="operateuser">要更改帐期的操作人</param>
        /// <returns>操作的结果 1，成功；0，失败；-1，没有找到此帐号；-2，存在多个相同的账户</returns>
        public static int PriceInPhase(string id, decimal price, SysUser operateuser)
        {
            // A missing ID, or a price of zero or less, returns 0, the same code as a failed
            // update.
            if (id == null || id == string.Empty || price <= 0)
            {
                return 0;
            }
            else
            {
                // The count from CheckRealId decides the outcome: more than one match gives -2,
                // none gives -1, and exactly one goes on to the price update. For example, a real
                // ID stored twice returns -2 without changing anything.
                int result = DAL.AccountManage.CheckRealId(id);
                if (result > 1)
                {
                    return -2;
                }
                if (result == 0)
                {
                    return -1;
                }
                if (result == 1)
                {
                    // The price update is keyed by the real ID, not by a Guid.
                    if (DAL.AccountManage.PriceInPhase(id, price))
                    {
                        return 1;
                    }
                }
                // Reached when the single-match update fails, or if the count is negative.
                return 0;
            }
        }


        #endregion

        #region 查询
        /// <summary>
        /// 根据账户guid查询帐号信息
        /// </summary>
        /// <param name="guid">帐号guid</param>
        public static Entity.Account AccountSelect(Guid guid)
        {
            // An empty Guid returns null without a query.
            if (guid == Guid.Empty)
            {
                return null;
            }
            else
            {
                Entity.Account account = DAL.AccountManage.AccountSelect(guid, true, false);
                return account;
            }
        }

        /// <summary>
        /// 账户列表查询（不带属性）
        /// </summary>
        /// <param name="query">查询参数</param>
        /// <param name="recordcount">返回的总记录数</param>
        /// <returns>账户列表</returns>
        public static List<Model.AccountInfo> AccountListSearch(AccountQuery query, out int recordcount)
        {
            // Each set query field becomes one Model.ARule key. A field at its unset value (-1, 0,
            // null, empty or DateTime.MinValue, depending on the field) is left out, so the data
            // layer receives only active filters.
            Hashtable hash = new Hashtable();
            // AccountType -1 means any type.
            if (query.AccountType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountType, query.AccountType);
            // A creation-time range is applied only when both ends are set. A start date alone is
            // ignored, and so is an end date alone.
            if (query.CreateInTimeStart != DateTime.MinValue && query.CreateInTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateInTimeStart, query.CreateInTimeStart); //添加CreateInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateInTimeEnd, query.CreateInTimeEnd);
            }
            if (query.CreateOutTimeStart != DateTime.MinValue && query.CreateOutTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeStart, query.CreateOutTimeStart); //添加SaleInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeEnd, query.CreateOutTimeEnd);
            }

            // The price range depends on EndPrice. A nonzero end adds both bounds, even when
            // StartPrice is 0. An end of 0 drops the filter whatever StartPrice is.
            if (query.EndPrice != 0)
            {
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionStart, query.StartPrice); //添加价格段
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionEnd, query.EndPrice); //添加价格段
            }
            if (!(query.GameCode == string.Empty || query.GameCode == null))
                hash.Add(Model.ARule.AccountInfo.GameAndServerCode, query.GameCode); //添加GameCode ，查询帐号游戏名称（GuidGameCode）
            // GameCode and GameServerCode share one key. The indexer is used here so that, when
            // both are given, the server code replaces the game code instead of Hashtable.Add
            // throwing on the duplicate key.
            if (!(query.GameServerCode == string.Empty || query.GameServerCode == null))
                hash[Model.ARule.AccountInfo.GameAndServerCode] = query.GameServerCode; //添加GameServerCode ，查询帐号游戏服务器名称（GuidGameServerCode）
            if (!(query.ID == string.Empty || query.ID == null))
                hash.Add(Model.ARule.AccountInfo.GameId, query.ID);
            if (query.Level != 0)
                hash.Add(Model.ARule.AccountInfo.RoleLevel, query.Level);
            if (!(query.OperateName == string.Empty || query.OperateName == null))
                hash.Add(Model.ARule.AccountInfo.OperationName, query.OperateName);
            if (query.PropertyList != null && query.PropertyList.Count > 0)
                hash.Add(Model.ARule.AccountInfo.PropertyList, query.PropertyList); //获取所有条件
            if (!(query.RoleName == string.Empty || query.RoleName == null))
                hash.Add(Model.ARule.AccountInfo.RoleName, query.RoleName);
            // Status and sale type are arrays, and an empty array is treated the same as no
            // filter.
            if (query.Status != null && query.Status.Length > 0)
                hash.Add(Model.ARule.AccountInfo.Status, query.Status);
            if (query.AccountSaleType != null && query.AccountSaleType.Length > 0)
                hash.Add(Model.ARule.AccountInfo.AccountSaleType, query.AccountSaleType);
            if (query.WebSiteGuid != null && query.WebSiteGuid != string.Empty)
                hash.Add(Model.ARule.AccountInfo.WobSiteId, query.WebSiteGuid);
            if (query.Description != null && query.Description != string.Empty)
                hash.Add(Model.ARule.AccountInfo.AccountDescription, query.Description);
            if (query.AccountFromType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountFromType, query.AccountFromType);
            // RealID is compared only against the empty string, so a null RealID still adds the
            // key, with a null value.
            if (query.RealID != string.Empty)
                hash.Add(Model.ARule.AccountInfo.RealId, query.RealID);
            // The level range works like the price range: a nonzero EndLevel adds both bounds.
            if (query.EndLevel != 0)
            {
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionStart, query.StartLevel); //添加角色等级区间
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionEnd, query.EndLevel); //添加角色等级区间
            }
            // SaleWhere is left out for both -1 and 0.
            if (query.SaleWhere != -1 && query.SaleWhere != 0)
                hash.Add(Model.ARule.AccountInfo.SainWhere, query.SaleWhere);
            if (query.Work != null && query.Work != string.Empty)
                hash.Add(Model.ARule.AccountInfo.RoleWork, query.Work);
            //查询条件 账户种族
            if (query.Race != null && query.Race != string.Empty)
                hash.Add(Model.ARule.AccountInfo.Race, query.Race);
            //查询条件 账户所属国家
            if (query.CountryGuid != System.Guid.Empty)
                hash.Add(Model.ARule.AccountInfo.Country, query.CountryGuid);
            //查询条件 客服所属工会
            if (!string.IsNullOrEmpty(query.UnionCode))
                hash.Add(Model.ARule.AccountInfo.UnionCode, query.UnionCode);
            // Paging values are always set. PageCount is seeded with 0 and read back after the
            // call, so the total is whatever the data layer leaves in that slot, or 0 if it writes
            // nothing.
            hash[Model.ARule.AccountInfo.PageIndex] = query.PageIndex;
            hash[Model.ARule.AccountInfo.PageSize] = query.PageSize;
            hash[Model.ARule.AccountInfo.PageCount] = 0;
            // Both flags are false here. With this call, only the first result table is read
            // below.
            AccountManage.AccountListSearch(hash, false, false);
            // The cast requires the PageCount slot to still hold a boxed int after the call.
            recordcount = (int)hash[Model.ARule.AccountInfo.PageCount];
            // The result set also comes back through the hashtable, under RESULT. A missing or
            // non-DataSet value gives null here.
            DataSet ds = hash[Model.ARule.AccountInfo.RESULT] as DataSet;

            // When there is no result table, the total is reset to 0 and null is returned, not an
            // empty list.
            if (ds == null || ds.Tables.Count <= 0)
            {
                recordcount = 0;
                return null;
            }

            List<Model.AccountInfo> list = new List<Model.AccountInfo>();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Model.AccountInfo account = new Model.AccountInfo(ds.Tables[0].Rows[i]);
                // Rows that map to an empty Guid are dropped, so the list can be shorter than the
                // first table's row count.
                if (account.Guid != Guid.Empty)
                    list.Add(account);
            }
            return list;
        }

        /// <summary>
        /// 账户列表查询（带属性）
        /// </summary>
        /// <param name="query">查询参数</param>
        /// <param name="recordcount">返回的总记录数</param>
        /// <returns>账户列表</returns>
        public static List<AccountEntity> AccountEntityListSearch(AccountQuery query, out int recordcount)
        {
            // Builds the same filter hashtable as AccountListSearch and runs the same search call.
            // Only the row mapping differs.
            Hashtable hash = new Hashtable();
            if (query.AccountType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountType, query.AccountType);
            if (query.CreateInTimeStart != DateTime.MinValue && query.CreateInTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateInTimeStart, query.CreateInTimeStart); //添加CreateInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateInTimeEnd, query.CreateInTimeEnd);
            }
            if (query.CreateOutTimeStart != DateTime.MinValue && query.CreateOutTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeStart, query.CreateOutTimeStart); //添加SaleInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeEnd, query.CreateOutTimeEnd);
            }

            if (query.EndPrice != 0)
            {
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionStart, query.StartPrice); //添加价格段
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionEnd, query.EndPrice); //添加价格段
            }
            if (!(query.GameCode == string.Empty || query.GameCode == null))
                hash.Add(Model.ARule.AccountInfo.GameAndServerCode, query.GameCode); //添加GameCode ，查询帐号游戏名称（GuidGameCode）
            if (!(query.GameServerCode == string.Empty || query.GameServerCode == null))
                hash[Model.ARule.AccountInfo.GameAndServerCode] = query.GameServerCode; //添加GameServerCode ，查询帐号游戏服务器名称（GuidGameServerCode）
            if (!(query.ID == string.Empty || query.ID == null))
                hash.Add(Model.ARule.AccountInfo.GameId, query.ID);
            if (query.Level != 0)
                hash.Add(Model.ARule.AccountInfo.RoleLevel, query.Level);
            if (!(query.OperateName == string.Empty || query.OperateName == null))
                hash.Add(Model.ARule.AccountInfo.OperationName, query.OperateName);
            if (query.PropertyList != null && query.PropertyList.Count > 0)
                hash.Add(Model.ARule.AccountInfo.PropertyList, query.PropertyList); //获取所有条件
            if (!(query.RoleName == string.Empty || query.RoleName == null))
                hash.Add(Model.ARule.AccountInfo.RoleName, query.RoleName);
            if (query.Status != null && query.Status.Length > 0)
                hash.Add(Model.ARule.AccountInfo.Status, query.Status);
            if (query.AccountSaleType != null && query.AccountSaleType.Length > 0)
                hash.Add(Model.ARule.AccountInfo.AccountSaleType, query.AccountSaleType);
            if (query.WebSiteGuid != null && query.WebSiteGuid != string.Empty)
                hash.Add(Model.ARule.AccountInfo.WobSiteId, query.WebSiteGuid);
            if (query.Description != null && query.Description != string.Empty)
                hash.Add(Model.ARule.AccountInfo.AccountDescription, query.Description);
            if (query.AccountFromType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountFromType, query.AccountFromType);
            if (query.RealID != string.Empty)
                hash.Add(Model.ARule.AccountInfo.RealId, query.RealID);
            if (query.EndLevel != 0)
            {
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionStart, query.StartLevel); //添加角色等级区间
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionEnd, query.EndLevel); //添加角色等级区间
            }
            if (query.SaleWhere != -1 && query.SaleWhere != 0)
                hash.Add(Model.ARule.AccountInfo.SainWhere, query.SaleWhere);
            if (query.Work != null && query.Work != string.Empty)
                hash.Add(Model.ARule.AccountInfo.RoleWork, query.Work);
            //查询条件 账户种族
            if (query.Race != null && query.Race != string.Empty)
                hash.Add(Model.ARule.AccountInfo.Race, query.Race);
            //查询条件 账户所属国家
            if (query.CountryGuid != System.Guid.Empty)
                hash.Add(Model.ARule.AccountInfo.Country, query.CountryGuid);
            //查询条件 客服所属工会
            if (!string.IsNullOrEmpty(query.UnionCode))
                hash.Add(Model.ARule.AccountInfo.UnionCode, query.UnionCode);
            hash[Model.ARule.AccountInfo.PageIndex] = query.PageIndex;
            hash[Model.ARule.AccountInfo.PageSize] = query.PageSize;
            hash[Model.ARule.AccountInfo.PageCount] = 0;
            AccountManage.AccountListSearch(hash, false, false);
            recordcount = (int)hash[Model.ARule.AccountInfo.PageCount];
            DataSet ds = hash[Model.ARule.AccountInfo.RESULT] as DataSet;

            if (ds == null || ds.Tables.Count <= 0)
            {
                recordcount = 0;
                return null;
            }

            List<AccountEntity> list = new List<AccountEntity>();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Each kept row is wrapped in an AccountEntity, and four extra columns are copied
                // by their exact names, spaces and hyphens included. The first table must carry
                // all four columns, or the DataRow indexer throws.
                Model.AccountInfo info = new Model.AccountInfo(ds.Tables[0].Rows[i]);
                if (info.Guid != Guid.Empty)
                {
                    AccountEntity entity = new AccountEntity(info);
                    entity.ArmoryLink = ds.Tables[0].Rows[i]["Armory link"].ToString();
                    entity.CDKEY = ds.Tables[0].Rows[i]["CD-KEY"].ToString();
                    entity.RegisterAddress = ds.Tables[0].Rows[i]["register address"].ToString();
                    entity.RidingSkill = ds.Tables[0].Rows[i]["Riding skill"].ToString();
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// 账户列表查询（不带属性） 【外部单情况下使用】
        /// </summary>
        /// <param name="query">查询参数</param>
        /// <param name="recordcount">返回的总数</param>
        /// <returns>账户列表</returns>
        public static List<Model.AccountInfo> AccountListSelect(AccountQuery query, out int recordcount)
        {
            // A reduced filter set for external orders: sale place, work, race, country and union
            // filters are not sent here.
            Hashtable hash = new Hashtable();
            if (query.AccountType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountType, query.AccountType);
            if (query.CreateInTimeStart != DateTime.MinValue && query.CreateInTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateInTimeStart, query.CreateInTimeStart); //添加CreateInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateInTimeEnd, query.CreateInTimeEnd);
            }
            if (query.CreateOutTimeStart != DateTime.MinValue && query.CreateOutTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeStart, query.CreateOutTimeStart); //添加SaleInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeEnd, query.CreateOutTimeEnd);
            }
            if (query.EndPrice != 0)
            {
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionStart, query.StartPrice); //添加价格段
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionEnd, query.EndPrice); //添加价格段
            }
            if (!(query.GameCode == string.Empty || query.GameCode == null))
                hash.Add(Model.ARule.AccountInfo.GameAndServerCode, query.GameCode); //添加GameCode ，查询帐号游戏名称（GuidGameCode）
            if (!(query.GameServerCode == string.Empty || query.GameServerCode == null))
                hash[Model.ARule.AccountInfo.GameAndServerCode] = query.GameServerCode; //添加GameServerCode ，查询帐号游戏服务器名称（GuidGameServerCode）
            if (!(query.ID == string.Empty || query.ID == null))
                hash.Add(Model.ARule.AccountInfo.GameId, query.ID);
            if (query.Level != 0)
                hash.Add(Model.ARule.AccountInfo.RoleLevel, query.Level);
            if (!(query.OperateName == string.Empty || query.OperateName == null))
                hash.Add(Model.ARule.AccountInfo.OperationName, query.OperateName);
            if (query.PropertyList != null && query.PropertyList.Count > 0)
                hash.Add(Model.ARule.AccountInfo.PropertyList, query.PropertyList); //获取所有条件
            if (!(query.RoleName == string.Empty || query.RoleName == null))
                hash.Add(Model.ARule.AccountInfo.RoleName, query.RoleName);
            if (query.Status != null && query.Status.Length > 0)
                hash.Add(Model.ARule.AccountInfo.Status, query.Status);
            if (query.AccountSaleType != null && query.AccountSaleType.Length > 0)
                hash.Add(Model.ARule.AccountInfo.AccountSaleType, query.AccountSaleType);
            if (query.WebSiteGuid != null && query.WebSiteGuid != string.Empty)
                hash.Add(Model.ARule.AccountInfo.WobSiteId, query.WebSiteGuid);
            if (query.Description != null && query.Description != string.Empty)
                hash.Add(Model.ARule.AccountInfo.AccountDescription, query.Description);
            if (query.AccountFromType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountFromType, query.AccountFromType);
            if (query.RealID != string.Empty)
                hash.Add(Model.ARule.AccountInfo.RealId, query.RealID);
            if (query.EndLevel != 0)
            {
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionStart, query.StartLevel); //添加角色等级区间
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionEnd, query.EndLevel); //添加角色等级区间
            }
            hash[Model.ARule.AccountInfo.PageIndex] = query.PageIndex;
            hash[Model.ARule.AccountInfo.PageSize] = query.PageSize;
            hash[Model.ARule.AccountInfo.PageCount] = 0;
            AccountManage.AccountListSearch(hash, false, false);
            // The total is read back from the PageCount slot the same way as in AccountListSearch.
            recordcount = (int)hash[Model.ARule.AccountInfo.PageCount];
            DataSet ds = hash[Model.ARule.AccountInfo.RESULT] as DataSet;

            if (ds == null || ds.Tables.Count <= 0)
            {
                recordcount = 0;
                return null;
            }

            List<Model.AccountInfo> list = new List<Model.AccountInfo>();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Model.AccountInfo account = new Model.AccountInfo(ds.Tables[0].Rows[i]);
                if (account.Guid != Guid.Empty)
                    list.Add(account);
            }
            return list;
        }

        /// <summary>
        /// 账户列表查询（带属性   注：暂时用不到）
        /// </summary>
        /// <param name="query">查询参数</param>
        /// <param name="recordcount">返回的总记录数</param>
        /// <returns>账户列表</returns>
        public static List<Entity.Account> AccountEntitySelect(AccountQuery query, out int recordcount)
        {
            // Differs from the plain list searches in three ways: the sale-type filter depends on
            // status, the search runs with its first flag set to true, and two result tables are
            // expected.
            Hashtable hash = new Hashtable();
            if (query.AccountType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountType, query.AccountType);
            if (query.CreateInTimeStart != DateTime.MinValue && query.CreateInTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateInTimeStart, query.CreateInTimeStart); //添加CreateInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateInTimeEnd, query.CreateInTimeEnd);
            }
            if (query.CreateOutTimeStart != DateTime.MinValue && query.CreateOutTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeStart, query.CreateOutTimeStart); //添加SaleInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeEnd, query.CreateOutTimeEnd);
            }

            if (query.EndPrice != 0)
            {
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionStart, query.StartPrice); //添加价格段
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionEnd, query.EndPrice); //添加价格段
            }
            if (!(query.GameCode == string.Empty || query.GameCode == null))
                hash.Add(Model.ARule.AccountInfo.GameAndServerCode, query.GameCode); //添加GameCode ，查询帐号游戏名称（GuidGameCode）
            if (!(query.GameServerCode == string.Empty || query.GameServerCode == null))
                hash[Model.ARule.AccountInfo.GameAndServerCode] = query.GameServerCode; //添加GameServerCode ，查询帐号游戏服务器名称（GuidGameServerCode）
            if (!(query.ID == string.Empty || query.ID == null))
                hash.Add(Model.ARule.AccountInfo.GameId, query.ID);
            if (query.Level != 0)
                hash.Add(Model.ARule.AccountInfo.RoleLevel, query.Level);
            if (!(query.OperateName == string.Empty || query.OperateName == null))
                hash.Add(Model.ARule.AccountInfo.OperationName, query.OperateName);
            if (query.PropertyList != null && query.PropertyList.Count > 0)
                hash.Add(Model.ARule.AccountInfo.PropertyList, query.PropertyList); //获取所有条件
            if (!(query.RoleName == string.Empty || query.RoleName == null))
                hash.Add(Model.ARule.AccountInfo.RoleName, query.RoleName);
            if (query.Status != null && query.Status.Length > 0)
            {
                hash.Add(Model.ARule.AccountInfo.Status, query.Status);
                // AccountSaleType is added only when the first entry of the Status array is 1. For
                // any other first status, or no status, sale type is not filtered.
                if (query.Status[0] == 1)
                {
                    if (query.AccountSaleType != null && query.AccountSaleType.Length > 0)
                        hash.Add(Model.ARule.AccountInfo.AccountSaleType, query.AccountSaleType);
                }
            }
            if (query.Description != null && query.Description != string.Empty)
                hash.Add(Model.ARule.AccountInfo.AccountDescription, query.Description);
            if (query.WebSiteGuid != null && query.WebSiteGuid != string.Empty)
                hash.Add(Model.ARule.AccountInfo.WobSiteId, query.WebSiteGuid);
            if (query.AccountFromType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountFromType, query.AccountFromType);
            if (query.EndLevel != 0)
            {
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionStart, query.StartLevel); //添加角色等级区间
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionEnd, query.EndLevel); //添加角色等级区间
            }
            if (query.SaleWhere != -1 && query.SaleWhere != 0)
                hash.Add(Model.ARule.AccountInfo.SainWhere, query.SaleWhere);

            hash[Model.ARule.AccountInfo.PageIndex] = query.PageIndex;
            hash[Model.ARule.AccountInfo.PageSize] = query.PageSize;
            hash[Model.ARule.AccountInfo.PageCount] = 0;
            // The first flag is true here, and the result must hold at least two tables: accounts
            // in the first and property values in the second.
            AccountManage.AccountListSearch(hash, true, false);
            recordcount = (int)hash[Model.ARule.AccountInfo.PageCount];
            DataSet ds = hash[Model.ARule.AccountInfo.RESULT] as DataSet;

            if (ds == null || ds.Tables.Count <= 1)
            {
                recordcount = 0;
                return null;
            }

            List<Entity.Account> list = new List<Entity.Account>();
            // All property values for the page are read once into one array, and each
            // Entity.Account constructor receives that whole array.
            Model.AccountPropertyValue[] pvs = Model.AccountPropertyValue.GetArray(ds.Tables[1]);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Entity.Account account = new Entity.Account(ds.Tables[0].Rows[i], pvs);
                if (account.Guid != Guid.Empty)
                    list.Add(account);
            }
            return list;
        }

        /// <summary>
        /// 账户列表查询带属性【之前的账户查询只供ws使用的，所以要将AccountEntitySelect这个函数改为查询page需要的方式使用】
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static List<Entity.Account> AccountEntitySelect(AccountQuery query)
        {
            // Page-facing variant. It leaves out the operator, time-out, real-ID, race, country
            // and union filters, uses Properties instead of PropertyList, adds sort order and
            // discount, and writes the total into query.RecordCount instead of an out parameter.
            Hashtable hash = new Hashtable();
            if (query.AccountType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountType, query.AccountType);
            if (query.EndPrice != 0)
            {
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionStart, query.StartPrice); //添加价格段
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionEnd, query.EndPrice); //添加价格段
            }
            if (!(query.GameCode == string.Empty || query.GameCode == null))
                hash.Add(Model.ARule.AccountInfo.GameAndServerCode, query.GameCode); //添加GameCode ，查询帐号游戏名称（GuidGameCode）
            if (!(query.GameServerCode == string.Empty || query.GameServerCode == null))
                hash[Model.ARule.AccountInfo.GameAndServerCode] = query.GameServerCode; //添加GameServerCode ，查询帐号游戏服务器名称（GuidGameServerCode）
            if (!(query.ID == string.Empty || query.ID == null))
                hash.Add(Model.ARule.AccountInfo.GameId, query.ID);
            if (query.Level != 0)
                hash.Add(Model.ARule.AccountInfo.RoleLevel, query.Level);
            if (query.Properties != null && query.Properties.Count > 0)
                hash.Add(Model.ARule.AccountInfo.Properties, query.Properties); //获取所有条件
            if (!(query.RoleName == string.Empty || query.RoleName == null))
                hash.Add(Model.ARule.AccountInfo.RoleName, query.RoleName);
            if (query.Status != null && query.Status.Length > 0)
            {
                hash.Add(Model.ARule.AccountInfo.Status, query.Status);
                if (query.Status[0] == 1)
                {
                    if (query.AccountSaleType != null && query.AccountSaleType.Length > 0)
                        hash.Add(Model.ARule.AccountInfo.AccountSaleType, query.AccountSaleType);
                }
            }
            if (query.Work != null && query.Work != string.Empty)
                hash.Add(Model.ARule.AccountInfo.RoleWork, query.Work);
            if (query.Description != null && query.Description != string.Empty)
                hash.Add(Model.ARule.AccountInfo.Description, query.Description);
            if (query.WebSiteGuid != null && query.WebSiteGuid != string.Empty)
                hash.Add(Model.ARule.AccountInfo.WobSiteId, query.WebSiteGuid);
            if (query.AccountFromType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountFromType, query.AccountFromType);
            if (query.EndLevel != 0)
            {
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionStart, query.StartLevel); //添加角色等级区间
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionEnd, query.EndLevel); //添加角色等级区间
            }
            if (query.SaleWhere != -1 && query.SaleWhere != 0)
                hash.Add(Model.ARule.AccountInfo.SainWhere, query.SaleWhere);
            if (query.SortBy != null && query.SortBy != string.Empty)
                hash.Add(Model.ARule.AccountInfo.SortBy, query.SortBy); //排序字段
            // Discount is added whenever it is not null, so an empty collection is still sent,
            // unlike in AccountEntitySearch.
            if (query.Discount != null)
                hash.Add(Model.ARule.AccountInfo.Discount, query.Discount);
            // Each creation-time bound is applied on its own once it is later than 1 January 1900,
            // so here a start without an end does filter.
            if (query.CreateInTimeStart > new DateTime(1900, 01, 01))
                hash.Add(Model.ARule.AccountInfo.CreateInTimeStart, query.CreateInTimeStart);
            if (query.CreateInTimeEnd > new DateTime(1900, 01, 01))
                hash.Add(Model.ARule.AccountInfo.CreateInTimeEnd, query.CreateInTimeEnd);
            // No PageCount slot is seeded for this overload of the data-layer search. The count is
            // read from the result below.
            hash[Model.ARule.AccountInfo.PageIndex] = query.PageIndex;
            hash[Model.ARule.AccountInfo.PageSize] = query.PageSize;
            AccountManage.AccountListSearch(hash);
            DataSet ds = hash[Model.ARule.AccountInfo.RESULT] as DataSet;

            if (ds == null || ds.Tables.Count <= 1)
            {
                query.RecordCount = 0;
                return null;
            }

            // The total comes from a RecordCount column in the first row of the first table. If
            // that column is absent, query.RecordCount keeps its previous value.
            if (ds.Tables[0].Columns.Contains("RecordCount"))
            {
                query.RecordCount = (int)ds.Tables[0].Rows[0]["RecordCount"];
            }



            List<Entity.Account> list = new List<Entity.Account>();
            // The table layout is shifted by one compared with the other searches: accounts come
            // from the second table and property values from the third.
            Model.AccountPropertyValue[] pvs = Model.AccountPropertyValue.GetArray(ds.Tables[2]);
            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                Entity.Account account = new Entity.Account(ds.Tables[1].Rows[i], pvs);
                if (account.Guid != Guid.Empty)
                    list.Add(account);
            }
            return list;
        }


        /// <summary>
        /// 账户列表查询（带属性  供导出账户时使用）
        /// </summary>
        /// <param name="query">查询参数</param>
        /// <param name="recordcount">返回的总记录数</param>
        /// <returns>账户列表</returns>   
        public static List<Entity.Account> AccountEntitySearch(AccountQuery query, out int recordcount)
        {
            // Export search. It uses the full filter set of AccountEntitySelect plus the
            // description text, the real ID and a discount list, and runs with the first flag set,
            // like AccountEntitySelect with an out parameter.
            Hashtable hash = new Hashtable();
            if (query.AccountType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountType, query.AccountType);
            if (query.CreateInTimeStart != DateTime.MinValue && query.CreateInTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateInTimeStart, query.CreateInTimeStart); //添加CreateInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateInTimeEnd, query.CreateInTimeEnd);
            }
            if (query.CreateOutTimeStart != DateTime.MinValue && query.CreateOutTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeStart, query.CreateOutTimeStart); //添加SaleInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeEnd, query.CreateOutTimeEnd);
            }

            if (query.EndPrice != 0)
            {
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionStart, query.StartPrice); //添加价格段
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionEnd, query.EndPrice); //添加价格段
            }
            if (!(query.GameCode == string.Empty || query.GameCode == null))
                hash.Add(Model.ARule.AccountInfo.GameAndServerCode, query.GameCode); //添加GameCode ，查询帐号游戏名称（GuidGameCode）
            if (!(query.GameServerCode == string.Empty || query.GameServerCode == null))
                hash[Model.ARule.AccountInfo.GameAndServerCode] = query.GameServerCode; //添加GameServerCode ，查询帐号游戏服务器名称（GuidGameServerCode）
            if (!(query.ID == string.Empty || query.ID == null))
                hash.Add(Model.ARule.AccountInfo.GameId, query.ID);
            if (query.Level != 0)
                hash.Add(Model.ARule.AccountInfo.RoleLevel, query.Level);
            if (!(query.OperateName == string.Empty || query.OperateName == null))
                hash.Add(Model.ARule.AccountInfo.OperationName, query.OperateName);
            if (query.PropertyList != null && query.PropertyList.Count > 0)
                hash.Add(Model.ARule.AccountInfo.PropertyList, query.PropertyList); //获取所有条件
            if (!(query.RoleName == string.Empty || query.RoleName == null))
                hash.Add(Model.ARule.AccountInfo.RoleName, query.RoleName);
            if (query.Status != null && query.Status.Length > 0)
            {
                hash.Add(Model.ARule.AccountInfo.Status, query.Status);
                if (query.Status[0] == 1)
                {
                    if (query.AccountSaleType != null && query.AccountSaleType.Length > 0)
                        hash.Add(Model.ARule.AccountInfo.AccountSaleType, query.AccountSaleType);
                }
            }
            if (query.Description != null && query.Description != string.Empty)
                hash.Add(Model.ARule.AccountInfo.AccountDescription, query.Description);
            if (query.WebSiteGuid != null && query.WebSiteGuid != string.Empty)
                hash.Add(Model.ARule.AccountInfo.WobSiteId, query.WebSiteGuid);
            if (query.AccountFromType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountFromType, query.AccountFromType);
            if (query.EndLevel != 0)
            {
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionStart, query.StartLevel); //添加角色等级区间
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionEnd, query.EndLevel); //添加角色等级区间
            }
            if (query.SaleWhere != -1 && query.SaleWhere != 0)
                hash.Add(Model.ARule.AccountInfo.SainWhere, query.SaleWhere);
            // AccountDesciption is sent under the Description key, separately from the Description
            // field sent under AccountDescription above.
            if (!string.IsNullOrEmpty(query.AccountDesciption))
            {
                hash.Add(Model.ARule.AccountInfo.Description, query.AccountDesciption);
            }
            // Here RealID is checked with IsNullOrEmpty, so a null value adds no key.
            if (!string.IsNullOrEmpty(query.RealID))
            {
                hash.Add(Model.ARule.AccountInfo.RealId, query.RealID);
            }
            hash[Model.ARule.AccountInfo.PageIndex] = query.PageIndex;
            hash[Model.ARule.AccountInfo.PageSize] = query.PageSize;
            hash[Model.ARule.AccountInfo.PageCount] = 0;
            // Discount values are sent only when the list has at least one entry, and they go
            // under the plural Discounts key.
            if (query.Discount != null && query.Discount.Count > 0)
            {
                hash[Model.ARule.AccountInfo.Discounts] = query.Discount;
            }
            AccountManage.AccountListSearch(hash, true, false);
            recordcount = (int)hash[Model.ARule.AccountInfo.PageCount];
            DataSet ds = hash[Model.ARule.AccountInfo.RESULT] as DataSet;

            if (ds == null || ds.Tables.Count <= 1)
            {
                recordcount = 0;
                return null;
            }

            List<Entity.Account> list = new List<Entity.Account>();
            // Property values come from the second table and accounts from the first.
            Model.AccountPropertyValue[] pvs = Model.AccountPropertyValue.GetArray(ds.Tables[1]);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Entity.Account account = new Entity.Account(ds.Tables[0].Rows[i], pvs);
                if (account.Guid != Guid.Empty)
                    list.Add(account);
            }
            return list;
        }

        /// <summary>
        /// 根据游戏编号查询账户真实ID列表
        /// </summary>
        /// <param name="gamecode">游戏编号</param>
        /// <returns>账户列表</returns>
        public static List<string> AccountIdSelect(string gamecode)
        {
            // Returns null when there is no result table. Otherwise only the first column of each
            // row is used.
            DataSet ds = AccountManage.AccountOutIdSelect(gamecode);
            if (ds == null || ds.Tables.Count <= 0)
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            List<string> list = new List<string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A DBNull first column becomes an empty string and is skipped, the same as an
                // empty value.
                string accountValue = dt.Rows[i][0] != DBNull.Value ? dt.Rows[i][0].ToString() : string.Empty;
                if (accountValue == string.Empty)
                {
                    continue;
                }
                else
                    list.Add(accountValue);
            }
            return list;
        }

        /// <summary>
        /// 根据游戏编号查询账户所有信息（不带属性）
        /// </summary>
        /// <param name="gamecode">游戏编号</param>
        /// <returns>账户列表</returns>
        public static List<Model.AccountInfo> AccountSelectWithTime(string gamecode)
        {
            // Returns null when there is no result table.
            DataSet ds = AccountManage.AccountOutSelectWithTime(gamecode);
            if (ds == null || ds.Tables.Count <= 0)
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            List<Model.AccountInfo> list = new List<Model.AccountInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Only ID and CreateInTime are filled on each AccountInfo; every other field keeps
                // its default.
                Model.AccountInfo info = new Model.AccountInfo();
                info.ID = dt.Rows[i]["ID"] + "";
                // CreateInTime is parsed from its string form, and a database null becomes
                // DateTime.MinValue.
                info.CreateInTime = (dt.Rows[i]["CreateInTime"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(dt.Rows[i]["CreateInTime"] + ""));
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 账户出租搜索
        /// </summary>
        /// <param name="query">搜索条件</param>
        /// <param name="recordcount">总数</param>
        /// <returns></returns>
        public static List<Entity.Account> AccountRentSelect(Arguments.AccountQuery query, out int recordcount)
        {

            // Rent search with fewer filters than the export search: sale type, source type, sale
            // place, real ID and discounts are not sent.
            Hashtable hash = new Hashtable();
            if (query.AccountType != -1)
                hash.Add(Model.ARule.AccountInfo.AccountType, query.AccountType);
            if (query.CreateInTimeStart != DateTime.MinValue && query.CreateInTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateInTimeStart, query.CreateInTimeStart); //添加CreateInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateInTimeEnd, query.CreateInTimeEnd);
            }
            if (query.CreateOutTimeStart != DateTime.MinValue && query.CreateOutTimeEnd != DateTime.MinValue)
            {
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeStart, query.CreateOutTimeStart); //添加SaleInTime字符
                hash.Add(Model.ARule.AccountInfo.CreateOutTimeEnd, query.CreateOutTimeEnd);
            }

            if (query.EndPrice != 0)
            {
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionStart, query.StartPrice); //添加价格段
                hash.Add(Model.ARule.AccountInfo.SalePriceRegionEnd, query.EndPrice); //添加价格段
            }
            if (!(query.GameCode == string.Empty || query.GameCode == null))
                hash.Add(Model.ARule.AccountInfo.GameAndServerCode, query.GameCode); //添加GameCode ，查询帐号游戏名称（GuidGameCode）
            if (!(query.GameServerCode == string.Empty || query.GameServerCode == null))
                hash[Model.ARule.AccountInfo.GameAndServerCode] = query.GameServerCode; //添加GameServerCode ，查询帐号游戏服务器名称（GuidGameServerCode）
            if (!(query.ID == string.Empty || query.ID == null))
                hash.Add(Model.ARule.AccountInfo.GameId, query.ID);
            if (query.Level != 0)
                hash.Add(Model.ARule.AccountInfo.RoleLevel, query.Level);
            if (!(query.OperateName == string.Empty || query.OperateName == null))
                hash.Add(Model.ARule.AccountInfo.OperationName, query.OperateName);
            if (query.PropertyList != null && query.PropertyList.Count > 0)
                hash.Add(Model.ARule.AccountInfo.PropertyList, query.PropertyList); //获取所有条件
            if (!(query.RoleName == string.Empty || query.RoleName == null))
                hash.Add(Model.ARule.AccountInfo.RoleName, query.RoleName);
            if (query.Status != null && query.Status.Length > 0)
                hash.Add(Model.ARule.AccountInfo.Status, query.Status);
            if (query.Description != null && query.Description != string.Empty)
                hash.Add(Model.ARule.AccountInfo.AccountDescription, query.Description);
            if (query.WebSiteGuid != null && query.WebSiteGuid != string.Empty)
                hash.Add(Model.ARule.AccountInfo.WobSiteId, query.WebSiteGuid);
            if (query.EndLevel != 0)
            {
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionStart, query.StartLevel); //添加角色等级区间
                hash.Add(Model.ARule.AccountInfo.RoleLevelRegionEnd, query.EndLevel); //添加角色等级区间
            }
            hash[Model.ARule.AccountInfo.PageIndex] = query.PageIndex;
            hash[Model.ARule.AccountInfo.PageSize] = query.PageSize;
            hash[Model.ARule.AccountInfo.PageCount] = 0;
            // Both flags are true, and the result must hold at least three tables: accounts,
            // property values, then rent prices.
            AccountManage.AccountListSearch(hash, true, true);
            recordcount = (int)hash[Model.ARule.AccountInfo.PageCount];
            DataSet ds = hash[Model.ARule.AccountInfo.RESULT] as DataSet;

            if (ds == null || ds.Tables.Count <= 2)
            {
                recordcount = 0;
                return null;
            }

            List<Entity.Account> list = new List<Entity.Account>();
            Model.AccountPropertyValue[] pvs = Model.AccountPropertyValue.GetArray(ds.Tables[1]);
            Model.AccountRentPriceInfo[] rentPrices = Model.AccountRentPriceInfo.GetArray(ds.Tables[2]);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Each account is built from its row plus the full property and rent-price arrays.
                Entity.Account account = new Entity.Account(ds.Tables[0].Rows[i], pvs, rentPrices);
                if (account.Guid != Guid.Empty)
                    list.Add(account);
            }
            return list;
        }

        /// <summary>
        /// 根据账户GUID查询 账户属性列表
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static IList<Model.AccountPropertyValue> PropertyListSelect(System.Guid guid)
        {
            // An empty Guid returns null without a query, and so does a result with no tables.
            if (guid == System.Guid.Empty)
            {
                return null;
            }
            DataSet ds = AccountManage.AccountPropertyValueListSelect(guid);
            if (ds == null || ds.Tables.Count <= 0)
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            IList<Model.AccountPropertyValue> list = new List<Model.AccountPropertyValue>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.AccountPropertyValue item = new Model.AccountPropertyValue();
                // Rows whose property Guid is null or empty are skipped.
                Guid accountGuid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                if (accountGuid == Guid.Empty)
                {
                    continue;
                }
                else
                    item.Guid = accountGuid;
                // A row is kept only when its AccountGuid equals the requested Guid, so rows for
                // other accounts are dropped here even if the query returned them.
                Guid operateGuid = dt.Rows[i]["AccountGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["AccountGuid"] : Guid.Empty;
                if (operateGuid == Guid.Empty || operateGuid != guid)
                {
                    continue;
                }
                item.AccountGuid = operateGuid;
                item.ConfigTypeName = dt.Rows[i]["ConfigTypeName"] != DBNull.Value ? dt.Rows[i]["ConfigTypeName"].ToString() : string.Empty;
                item.Value = dt.Rows[i]["Value"] != DBNull.Value ? dt.Rows[i]["Value"].ToString() : string.Empty;
                // Type is unboxed directly to int, so the column must come back as an int. A null
                // becomes 0.
                item.Type = dt.Rows[i]["Type"] != DBNull.Value ? (int)dt.Rows[i]["Type"] : 0;
                item.ImageName = dt.Rows[i]["ImageName"] != DBNull.Value ? dt.Rows[i]["ImageName"].ToString() : string.Empty;
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// 根据账户GUID和属性查询属性列表
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static List<Model.AccountPropertyValue> PropertyListSelect(System.Guid guid, Arguments.Named.AccountConfigType type)
        {
            // An empty Guid or a result with no tables returns null.
            if (guid == System.Guid.Empty)
            {
                return null;
            }
            DataSet ds = AccountManage.AccountPropertyValueListSelect(guid, (int)type);
            if (ds == null || ds.Tables.Count <= 0)
            {
                return null;
            }
            // GetArray maps the first table. Entries for other accounts are then dropped by
            // comparing AccountGuid.
            Model.AccountPropertyValue[] info = Model.AccountPropertyValue.GetArray(ds.Tables[0]);

            List<Model.AccountPropertyValue> list = new List<Model.AccountPropertyValue>();

            foreach (Model.AccountPropertyValue item in info)
            {
                if (item.AccountGuid == guid)
                    list.Add(item);
            }

            return list;
        }

        #endregion

        #region 账户属性编辑

        /// <summary>
        /// 添加或编辑账户属性
        /// </summary>
        /// <param name="plist">属性集合</param>
        /// <param name="accountguid">账户的GUID</param>
        /// <returns></returns>
        public static bool PropertyEdit(IList<Model.AccountPropertyValue> plist, Guid accountguid)
        {
            return false;
        }

        /// <summary>
        /// 删除账户某个属性
        /// </summary>
        /// <param name="guid">属性GUID</param>
        /// <param name="accountguid">账户的GUID</param>
        /// <returns></returns>
        public static bool PropertyDelete(Guid guid, Guid accountguid)
        {
            // Only the property Guid is checked and sent, so the delete is by property Guid alone.
            if (guid == System.Guid.Empty)
            {
                return false;
            }

            return DAL.AccountManage.AccountPropertyValueDelete(guid);
        }


        #endregion

        #region 账户倒卖价格（出租时间段价格）


        /// <summary>
        /// 添加或编辑账户时间段价格
        /// </summary>
        /// <param name="list">时间段价格集合</param>
        /// <returns></returns>
        public static bool AccountRentSet(IList<Model.AccountRentPriceInfo> list)
        {
            // Every entry is saved under the first item's AccountGuid, so the list has to belong
            // to a single account.
            if (list == null || list.Count <= 0)
            {
                return false;
            }

            return DAL.AccountManage.AccountRentSet(list, list[0].AccountGuid);
        }

        /// <summary>
        /// 获取此账户的时价格间段信息
        /// </summary>
        /// <param name="accountguid">账户GUID</param>
        /// <returns></returns>
        public static List<Model.AccountRentPriceInfo> AccountRentGet(Guid accountguid)
        {
            // An empty Guid or a result with no tables returns null. Otherwise the first table is
            // converted with GetArray.
            if (accountguid == System.Guid.Empty)
            {
                return null;
            }

            DataSet ds = AccountManage.AccountRentGet(accountguid);
            if (ds == null || ds.Tables.Count <= 0)
            {
                return null;
            }

            return new List<Model.AccountRentPriceInfo>(Model.AccountRentPriceInfo.GetArray(ds.Tables[0]));
        }

        #endregion

        #region 账户密码


        /// <summary>
        /// 设置账户密码
        /// </summary>
        /// <param name="pwd">实体</param>
        /// <returns></returns>
        public static bool AccountPwdSet(Entity.AccountPwd pwd)
        {
            // An empty account Guid returns false.
            if (pwd.AccountGuid == System.Guid.Empty)
            {
                return false;
            }
            // Loads the stored account. Passwords can be set only while its status is 0; any other
            // status, or no stored account, returns false.
            Entity.Account account = DAL.AccountManage.AccountSelect(pwd.AccountGuid, false, false);
            if (account == null)
            {
                return false;
            }
            if (account.Status != 0)
            {
                return false;
            }

            // Builds the full replacement property list: stored values, with password-type values
            // swapped for the new ones, plus any new values that have no stored counterpart.
            List<Model.AccountPropertyValue> dbvalue = new List<Model.AccountPropertyValue>();
            // Stored properties are read straight from the data layer here, not through
            // PropertyListSelect, so rows are not filtered by AccountGuid before the merge.
            DataSet ds = AccountManage.AccountPropertyValueListSelect(pwd.AccountGuid);
            List<Model.AccountPropertyValue> priv = pwd.ValueList;

            // New values are indexed by ConfigTypeName. If two share a name, the first one wins
            // and the others are dropped. A null ValueList leaves the index empty.
            Dictionary<string, Model.AccountPropertyValue> pdir = new Dictionary<string, Model.AccountPropertyValue>();
            for (int i = 0; priv != null && i < priv.Count; i++)
            {
                if (!pdir.ContainsKey(priv[i].ConfigTypeName))
                    pdir.Add(priv[i].ConfigTypeName, priv[i]);
            }

            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable data = ds.Tables[0];
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    Model.AccountPropertyValue value = new Model.AccountPropertyValue(ds.Tables[0].Rows[i]);
                    // Stored rows that map to an empty Guid are left out of the rebuilt list.
                    if (value.Guid == Guid.Empty)
                    {
                        continue;
                    }
                    // Bitwise test: a property counts as a password field when its Type has the 密码
                    // flag set, even if other flag bits are set too.
                    if ((value.Type & (int)Arguments.Named.AccountConfigType.密码) == (int)Arguments.Named.AccountConfigType.密码)
                    {
                        if (pdir.ContainsKey(value.ConfigTypeName))
                        {
                            Model.AccountPropertyValue pnew = pdir[value.ConfigTypeName];
                            value.Value = pnew.Value;
                            // Each entry is removed once used, so whatever stays in pdir
                            // afterwards is a new value with no stored row.
                            pdir.Remove(value.ConfigTypeName);
                        }
                        else
                        {
                            //解密后再存
                            value.Value = Common.DESDeCode(value.Value, Common.Key);
                        }
                    }

                    // Properties without the password flag are carried over unchanged.
                    dbvalue.Add(value);
                }
            }
            // Leftover new values are appended. For example, submitting names A and B when only A
            // is stored replaces A's value and appends B.
            if (pdir != null && pdir.Count > 0)   //多出来的数据
            {
                foreach (string _key in pdir.Keys)
                {
                    dbvalue.Add(pdir[_key]);
                }
            }

            // The account name is replaced with pwd.Account, and the property list is replaced
            // wholesale before a single AccountEntityUpdate. No operation log is written for this
            // change.
            account.AccountName = pwd.Account;
            account.Apvalues = dbvalue.ToArray();

            return DAL.AccountManage.AccountEntityUpdate(account, account.Guid);
        }
        #endregion
        #region 查询2
        /// <summary>
        /// 元棵推荐或热卖判断函数
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static List<Entity.AccountType> AccountTypeInfo(AccountQuery query)
        {
            // Sends up to two filters, web-site mark and game code, and maps each row of the first
            // result table by column position, not by name.
            List<AccountType> list = new List<AccountType>();
            Hashtable hash = new Hashtable();

            if (query.WebSiteMark != string.Empty && query.WebSiteMark != null)
                hash.Add(Model.ARule.AccountSaleOrderInfo.WebSiteMark, query.WebSiteMark);
            if (query.GameCode != string.Empty && query.GameCode != null)
                hash.Add(Model.ARule.AccountSaleOrderInfo.GameCode, query.GameCode);

            // The result is used without a check, so the data layer must return at least one
            // table.
            DataSet ds = DAL.AccountManage.SelectAccountType(hash);

            DataTable dt = ds.Tables[0];

            AccountType aType = new AccountType();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                aType = new AccountType();
                // Fixed column order: 0 Guid, 1 name, 2 text, 3 hot flag, 4 count, 5 and 6 level
                // range, 7 and 8 price range, 9 hot image URL, 10 site, 11 game code. Columns 4 to
                // 8 are parsed from their string form, so a null or non-numeric value throws.
                aType.Guid = (Guid)dt.Rows[i][0];
                aType.Name = dt.Rows[i][1].ToString();
                aType.Text = dt.Rows[i][2].ToString();
                aType.Ishot = dt.Rows[i][3].ToString();
                aType.Num = int.Parse(dt.Rows[i][4].ToString());
                aType.StartLevel = int.Parse(dt.Rows[i][5].ToString());
                aType.EndLevel = int.Parse(dt.Rows[i][6].ToString());
                aType.StartPrice = decimal.Parse(dt.Rows[i][7].ToString());
                aType.EndPrice = decimal.Parse(dt.Rows[i][8].ToString());
                aType.HotImageUrl = dt.Rows[i][9].ToString();
                aType.WebSite = dt.Rows[i][10].ToString();
                aType.GameCode = dt.Rows[i][11].ToString();
                list.Add(aType);
            }

            return list;
        }
        #endregion

        #region 浏览

        #region 添加

        /// <summary>
        /// 添加一个元棵类型
        /// </summary>
        /// <param name="accountType"></param>
        /// <returns></returns>
        public static bool AccountTypeInsert(AccountType accountType)
        {
            int result = 0;
            // Any nonzero result from the data layer counts as success, and 0 gives false.
            result = AccountManage.AccountTypeInsert(accountType);

            if (result != 0) return true;
            return false;
        }
        #endregion

        #region 删除

        /// <summary>
        /// 删除一个元棵类型
        /// </summary>
        /// <param name="accountType"></param>
        /// <returns></returns>
        public static bool AccountTypeDelete(AccountType accountType)
        {
            int result = 0;
            // Same rule as the insert: a nonzero result means success.
            result = AccountManage.AccountTypeDelete(accountType);

            if (result != 0) return true;
            return false;
        }
        #endregion

        #region 修改

        /// <summary>
        /// 修改一个元棵类型
        /// </summary>
        /// <param name="accountType"></param>
        /// <returns></returns>
        public static bool AccountTypeUpdate(AccountType accountType)
        {
            int result = 0;
            // Same rule as the insert: a nonzero result means success.
            result = AccountManage.AccountTypeUpdate(accountType);

            if (result != 0) return true;
            return false;
        }
        #endregion

        #endregion

        #region 日志
        /// <summary>
        /// 添加操作日志
        /// </summary>
        /// <param name="log">日志</param>
        /// <returns></returns>
        public static bool AccountOperationLogInsert(Entity.AccountOperationLog log)
        {
            // Every operation log written in this class passes through here. A null log returns
            // false without a database call.
            if (log == null)
            {
                return false;
            }
            return DAL.AccountManage.AccountOperationLogInsert(log);
        }

        /// <summary>
        /// 查询操作日志
        /// </summary>
        /// <param name="argLog">日志查询参数</param>
        /// <returns></returns>
        public static List<Entity.AccountOperationLog> AccountOperationLogSelect(Arguments.AccountOpserationLog argLog)
        {
            // A null argument returns null, whereas a query with no matches returns an empty list.
            if (argLog == null)
            {
                return null;
            }
            else
            {
                List<Entity.AccountOperationLog> _list = new List<AccountOperationLog>();
                Entity.AccountOperationLog info = null;
                Hashtable _ht = new Hashtable();
                // Each set field adds one filter. Guid.Empty, DateTime.MinValue, 0 and null or
                // empty strings all mean not filtered.
                if (argLog.Guid != Guid.Empty) _ht.Add(Model.ARule.AccountOperationLog.Guid, argLog.Guid);
                if (argLog.AccountGuid != Guid.Empty) _ht.Add(Model.ARule.AccountOperationLog.AccountGuid, argLog.AccountGuid);
                if (argLog.BeginTime != DateTime.MinValue) _ht.Add(Model.ARule.AccountOperationLog.StartTime, argLog.BeginTime);
                if (argLog.EndTime != DateTime.MinValue) _ht.Add(Model.ARule.AccountOperationLog.EndTime, argLog.EndTime);
                if (argLog.OperationType != 0) _ht.Add(Model.ARule.AccountOperationLog.OperationType, argLog.OperationType);
                if (argLog.CreateUserCode != null && argLog.CreateUserCode != string.Empty) _ht.Add(Model.ARule.AccountOperationLog.CreateUserCode, argLog.CreateUserCode);
                if (argLog.CreateUserName != null && argLog.CreateUserName != string.Empty) _ht.Add(Model.ARule.AccountOperationLog.CreateUserName, argLog.CreateUserName);
                DataSet _ds = AccountManage.AccountOperationLogSelect(_ht);
                DataTable _dt = null;
                if (_ds != null && _ds.Tables.Count > 0) _dt = _ds.Tables[0];
                // The loop condition also covers a result with no table, which leaves the list
                // empty.
                for (int i = 0; _dt != null && i < _dt.Rows.Count; i++)
                {
                    info = new AccountOperationLog();
                    info.Guid = _dt.Rows[i]["Guid"] == DBNull.Value ? Guid.Empty : (Guid)_dt.Rows[i]["Guid"];
                    info.AccountGuid = _dt.Rows[i]["AccountGuid"] == DBNull.Value ? Guid.Empty : (Guid)_dt.Rows[i]["AccountGuid"];
                    info.CreateTime = _dt.Rows[i]["CreateTime"] == DBNull.Value ? DateTime.MinValue : (DateTime)_dt.Rows[i]["CreateTime"];
                    // OperationType is parsed from its string form, so any numeric column type is
                    // accepted.
                    info.OperationType = _dt.Rows[i]["OperationType"] == DBNull.Value ? 0 : int.Parse(_dt.Rows[i]["OperationType"].ToString());
                    info.CreateUserCode = _dt.Rows[i]["CreateUserCode"] == DBNull.Value ? string.Empty : _dt.Rows[i]["CreateUserCode"].ToString();
                    info.CreateUserName = _dt.Rows[i]["CreateUserName"] == DBNull.Value ? string.Empty : _dt.Rows[i]["CreateUserName"].ToString();
                    info.LogContent = _dt.Rows[i]["LogContent"] == DBNull.Value ? string.Empty : _dt.Rows[i]["LogContent"].ToString();
                    _list.Add(info);
                }
                return _list;
            }
        }
        #endregion

        #region 分站与主站发布帐户与订单查询
        /// <summary>
        /// 查询出站点没有交易的帐号及其源帐号发布日期
        /// </summary>
        /// <param name="datas"> </param>
        /// <returns></returns>
        public static DataTable AccountWithOutOrder(Dictionary<String,Object> datas)
        {
            // Pass-through: the dictionary goes to the data layer unchanged, and its table is
            // returned as is.
            return DAL.AccountManage.AccountWithOutOrder(datas);
        }

        #endregion

        #region 优惠券

        /// <summary>
        /// Lists coupons matching the set fields of argCoupon. A null argument sends no filters, so
        /// every row the data layer returns is listed.
        /// </summary>
        public static List<AccountCouponInfo> AccountCouponSelect(AccountCouponQuery argCoupon)
        {
            List<AccountCouponInfo> _list = new List<AccountCouponInfo>();
            AccountCouponInfo _info = null;
            Hashtable _ht = new Hashtable();
            if(argCoupon != null)
            {
                if (argCoupon.Guid != Guid.Empty) _ht.Add(Model.ARule.AccountCoupon.Guid,argCoupon.Guid);
                if (argCoupon.CouponCode != string.Empty && argCoupon.CouponCode != null ) _ht.Add(Model.ARule.AccountCoupon.CouponCode, argCoupon.CouponCode);
                // CouponPercent 0 and CouponStatus -1 mean not filtered.
                if (argCoupon.CouponPercent != 0 ) _ht.Add(Model.ARule.AccountCoupon.CouponPercent, argCoupon.CouponPercent);
                if (argCoupon.CouponTimeStart != DateTime.MinValue) _ht.Add(Model.ARule.AccountCoupon.CouponTimeStart, argCoupon.CouponTimeStart);
                if (argCoupon.CouponTimeEnd != DateTime.MinValue) _ht.Add(Model.ARule.AccountCoupon.CouponTimeEnd, argCoupon.CouponTimeEnd);
                if (argCoupon.WebSiteMark != string.Empty && argCoupon.WebSiteMark != null) _ht.Add(Model.ARule.AccountCoupon.WebSiteMark, argCoupon.WebSiteMark);
                if (argCoupon.CouponStatus != -1) _ht.Add(Model.ARule.AccountCoupon.CouponStatus, argCoupon.CouponStatus);
                if (argCoupon.GameCode != string.Empty && argCoupon.GameCode !=null) _ht.Add(Model.ARule.AccountCoupon.GameCode, argCoupon.GameCode);
                
            }
            // The query runs even when argCoupon is null, with an empty hashtable.
            DataSet ds = AccountManage.SelectAccountCoupon(_ht);
            DataTable dt = null;
            if(ds != null && ds.Tables.Count>0)dt = ds.Tables[0];
            if(dt != null)
            {
                for(int a = 0;a<dt.Rows.Count;a++)
                {
                    _info = new AccountCouponInfo();
                    _info.Guid = dt.Rows[a]["Guid"] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[a]["Guid"];
                    _info.CouponCode = dt.Rows[a]["CouponCode"] == DBNull.Value ? string.Empty : dt.Rows[a]["CouponCode"].ToString();
                    // When the column is null, CouponEnable and CouponStatus default to -1 and
                    // CouponPercent to 0. CouponPercent is unboxed as decimal, so that column must
                    // be decimal.
                    _info.CouponEnable = dt.Rows[a]["CouponEnable"] == DBNull.Value ? -1 : (int)dt.Rows[a]["CouponEnable"];
                    _info.CouponPercent = dt.Rows[a]["CouponPercent"] == DBNull.Value ? 0 : (decimal)dt.Rows[a]["CouponPercent"];
                    _info.CouponStatus = dt.Rows[a]["CouponStatus"] == DBNull.Value ? -1 : (int)dt.Rows[a]["CouponStatus"];
                    _info.CreateTime = dt.Rows[a]["CreateTime"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[a]["CreateTime"];
                    _info.CouponTimeEnd = dt.Rows[a]["CouponTimeEnd"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[a]["CouponTimeEnd"];
                    _info.CouponTimeStart = dt.Rows[a]["CouponTimeStart"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[a]["CouponTimeStart"];
                    _info.Used = dt.Rows[a]["Used"] == DBNull.Value ? false : (bool)dt.Rows[a]["Used"];
                    _info.WebSiteMark = dt.Rows[a]["WebSiteMark"] == DBNull.Value ? string.Empty : dt.Rows[a]["WebSiteMark"].ToString();
                    _info.GameCode = dt.Rows[a]["GameCode"] == DBNull.Value ? string.Empty : dt.Rows[a]["GameCode"].ToString();
                    // RateType is parsed from its string form, and a null becomes -1.
                    _info.RateType = dt.Rows[a]["RateType"] == DBNull.Value ? -1 : int.Parse(dt.Rows[a]["RateType"].ToString());
                _list.Add(_info);
                }
            }
            return _list;
        }

        /// <summary>
        /// Uses the same filters as AccountCouponSelect, but a coupon is returned only when exactly
        /// one row comes back. Zero rows, several rows or a null argument all return null.
        /// </summary>
        public static AccountCouponInfo AccountCouponInfo(AccountCouponQuery argCoupon)
        {
            AccountCouponInfo _info = null;
            Hashtable _ht = new Hashtable();
            if (argCoupon != null)
            {
                if (argCoupon.Guid != Guid.Empty) _ht.Add(Model.ARule.AccountCoupon.Guid, argCoupon.Guid);
                if (argCoupon.CouponCode != string.Empty && argCoupon.CouponCode != null) _ht.Add(Model.ARule.AccountCoupon.CouponCode, argCoupon.CouponCode);
                if (argCoupon.CouponPercent != 0) _ht.Add(Model.ARule.AccountCoupon.CouponPercent, argCoupon.CouponPercent);
                if (argCoupon.CouponTimeStart != DateTime.MinValue) _ht.Add(Model.ARule.AccountCoupon.CouponTimeStart, argCoupon.CouponTimeStart);
                if (argCoupon.CouponTimeEnd != DateTime.MinValue) _ht.Add(Model.ARule.AccountCoupon.CouponTimeEnd, argCoupon.CouponTimeEnd);
                if (argCoupon.WebSiteMark != string.Empty && argCoupon.WebSiteMark != null) _ht.Add(Model.ARule.AccountCoupon.WebSiteMark, argCoupon.WebSiteMark);
                if (argCoupon.CouponStatus != -1) _ht.Add(Model.ARule.AccountCoupon.CouponStatus, argCoupon.CouponStatus);
                if (argCoupon.GameCode != string.Empty && argCoupon.GameCode != null) _ht.Add(Model.ARule.AccountCoupon.GameCode, argCoupon.GameCode);
                DataSet ds = AccountManage.SelectAccountCoupon(_ht);
                DataTable dt = null;
                if (ds != null && ds.Tables.Count > 0) dt = ds.Tables[0];
                if (dt != null && dt.Rows.Count == 1)
                {
                    _info = new AccountCouponInfo();
                    _info.Guid = dt.Rows[0]["Guid"] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[0]["Guid"];
                    _info.CouponCode = dt.Rows[0]["CouponCode"] == DBNull.Value ? string.Empty : dt.Rows[0]["CouponCode"].ToString();
                    _info.CouponEnable = dt.Rows[0]["CouponEnable"] == DBNull.Value ? -1 : (int)dt.Rows[0]["CouponEnable"];
                    _info.CouponPercent = dt.Rows[0]["CouponPercent"] == DBNull.Value ? 0 : (decimal)dt.Rows[0]["CouponPercent"];
                    _info.CouponStatus = dt.Rows[0]["CouponStatus"] == DBNull.Value ? -1 : (int)dt.Rows[0]["CouponStatus"];
                    _info.CreateTime = dt.Rows[0]["CreateTime"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[0]["CreateTime"];
                    _info.CouponTimeEnd = dt.Rows[0]["CouponTimeEnd"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[0]["CouponTimeEnd"];
                    _info.CouponTimeStart = dt.Rows[0]["CouponTimeStart"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[0]["CouponTimeStart"];
                    _info.Used = dt.Rows[0]["Used"] == DBNull.Value ? false : (bool)dt.Rows[0]["Used"];
                    _info.WebSiteMark = dt.Rows[0]["WebSiteMark"] == DBNull.Value ? string.Empty : dt.Rows[0]["WebSiteMark"].ToString();
                    _info.GameCode = dt.Rows[0]["GameCode"] == DBNull.Value ? string.Empty : dt.Rows[0]["GameCode"].ToString();
                    _info.RateType = dt.Rows[0]["RateType"] == DBNull.Value ? -1 : int.Parse(dt.Rows[0]["RateType"].ToString());
                    return _info;
                }
            }
            return null;
        }

        /// <summary>
        /// 分站取得优惠券
        /// </summary>
        /// <param name="argCoupon"></param>
        /// <returns></returns>
        public static AccountCouponInfo AccountSiteCouponInfo(AccountCouponQuery argCoupon)
        {
            // Like AccountCouponInfo, but queries through SelectAccountSiteCoupon. Again, only a
            // single matching row is returned.
            AccountCouponInfo _info = null;
            Hashtable _ht = new Hashtable();
            if (argCoupon != null)
            {
                if (argCoupon.Guid != Guid.Empty) _ht.Add(Model.ARule.AccountCoupon.Guid, argCoupon.Guid);
                if (argCoupon.CouponCode != string.Empty && argCoupon.CouponCode != null) _ht.Add(Model.ARule.AccountCoupon.CouponCode, argCoupon.CouponCode);
                if (argCoupon.CouponPercent != 0) _ht.Add(Model.ARule.AccountCoupon.CouponPercent, argCoupon.CouponPercent);
                if (argCoupon.CouponTimeStart != DateTime.MinValue) _ht.Add(Model.ARule.AccountCoupon.CouponTimeStart, argCoupon.CouponTimeStart);
                if (argCoupon.CouponTimeEnd != DateTime.MinValue) _ht.Add(Model.ARule.AccountCoupon.CouponTimeEnd, argCoupon.CouponTimeEnd);
                if (argCoupon.WebSiteMark != string.Empty && argCoupon.WebSiteMark != null) _ht.Add(Model.ARule.AccountCoupon.WebSiteMark, argCoupon.WebSiteMark);
                if (argCoupon.CouponStatus != -1) _ht.Add(Model.ARule.AccountCoupon.CouponStatus, argCoupon.CouponStatus);
                if (argCoupon.GameCode != string.Empty && argCoupon.GameCode != null) _ht.Add(Model.ARule.AccountCoupon.GameCode, argCoupon.GameCode);
                DataSet ds = AccountManage.SelectAccountSiteCoupon(_ht);
                DataTable dt = null;
                if (ds != null && ds.Tables.Count > 0) dt = ds.Tables[0];
                if (dt != null && dt.Rows.Count == 1)
                {
                    _info = new AccountCouponInfo();
                    _info.Guid = dt.Rows[0]["Guid"] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[0]["Guid"];
                    _info.CouponCode = dt.Rows[0]["CouponCode"] == DBNull.Value ? string.Empty : dt.Rows[0]["CouponCode"].ToString();
                    _info.CouponEnable = dt.Rows[0]["CouponEnable"] == DBNull.Value ? -1 : (int)dt.Rows[0]["CouponEnable"];
                    _info.CouponPercent = dt.Rows[0]["CouponPercent"] == DBNull.Value ? 0 : (decimal)dt.Rows[0]["CouponPercent"];
                    _info.CouponStatus = dt.Rows[0]["CouponStatus"] == DBNull.Value ? -1 : (int)dt.Rows[0]["CouponStatus"];
                    _info.CreateTime = dt.Rows[0]["CreateTime"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[0]["CreateTime"];
                    _info.CouponTimeEnd = dt.Rows[0]["CouponTimeEnd"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[0]["CouponTimeEnd"];
                    _info.CouponTimeStart = dt.Rows[0]["CouponTimeStart"] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[0]["CouponTimeStart"];
                    _info.Used = dt.Rows[0]["Used"] == DBNull.Value ? false : (bool)dt.Rows[0]["Used"];
                    _info.WebSiteMark = dt.Rows[0]["WebSiteMark"] == DBNull.Value ? string.Empty : dt.Rows[0]["WebSiteMark"].ToString();
                    _info.GameCode = dt.Rows[0]["GameCode"] == DBNull.Value ? string.Empty : dt.Rows[0]["GameCode"].ToString();
                    _info.RateType = dt.Rows[0]["RateType"] == DBNull.Value ? -1 : int.Parse(dt.Rows[0]["RateType"].ToString());
                    return _info;
                }
            }
            return null;
        }

        public static bool AccountCouponInsert(List<AccountCouponInfo> couponInfo)
        {
            // Null guard only. The list is passed on whole, so an empty list still reaches the
            // data layer.
            if (couponInfo == null) return false;
            return AccountManage.InsertAccountCoupon(couponInfo);
        }

        public static bool AccountCouponUpdate(AccountCouponInfo couponInfo)
        {
            // Null guard only; the coupon is passed on unchanged.
            if (couponInfo == null) return false;
            return AccountManage.UpdateAccountCoupon(couponInfo);
        }

        public static bool AccountCouponDelete(AccountCouponInfo couponInfo)
        {
            // Null guard only; the coupon is passed on unchanged.
            if (couponInfo == null) return false;
            return AccountManage.DeleteAccountCoupon(couponInfo);
        }
        #endregion
        /// <summary>
        /// 检测是否是帐号分站
        /// </summary>
        /// <returns></returns>
        public static bool CheckIsAccountSite(string guid)
        {
           // Pass-through to the data layer, with the Guid given as a string.
           return DAL.AccountManage.CheckIsAccountSite(guid);
        }

        /// <summary>
        /// 更改系统设置为帐号站
        /// </summary>
        /// <param name="boo"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool UpdateSetAccountSite(bool boo, string guid)
        {
            // Pass-through: the flag and the Guid string go to the data layer unchanged.
            return DAL.AccountManage.UpdateSetAccountSite(boo, guid);
        }

        #region 魔兽世界账户模型

        #region 添加
        /// <summary>
        /// 添加魔兽世界帐号
        /// </summary>
        /// <param name="_info">实体</param>
        /// <returns></returns>
        public static bool WOWAccountAdd(Model.WOWAccountInfo _info)
        {
            // A null record or one without a Guid is refused.
            if (_info == null || _info.Guid == Guid.Empty) return false;
            else return AccountManage.WOWAccountInfoAdd(_info);
        }
        #endregion

        #region 修改

        /// <summary>
        /// 修改魔兽世界的基本参数
        /// </summary>
        /// <param name="_info">实体</param>
        /// <returns></returns>
        public static bool WOWAccountEdit(Model.WOWAccountInfo _info)
        {
            // Same guard as the add: a null record or an empty Guid returns false.
            if (_info == null || _info.Guid == Guid.Empty) return false;
            else return AccountManage.WOWAccountInfoEdit(_info);
        }

        #endregion

        #region 删除
        /// <summary>
        /// 根据唯一编号删除魔兽世界的账户
        /// </summary>
        /// <param name="_guid">唯一编号</param>
        /// <returns></returns>
        public static bool WOWAccountDelete(Guid _guid)
        {
            // An empty Guid returns false without a call.
            if (_guid == Guid.Empty) return false;
            else return AccountManage.WOWAccountInfoDelete(_guid);
        }
        #endregion

        #endregion

        #region 接口 修改账户状态

        public static bool AccountStatusUpdate(Dictionary<String, Object> _dic)
        {
            // Status update by real ID. The dictionary must contain both the RealId and Status
            // keys, or false is returned.
            if (_dic == null || _dic.Count == 0 || !_dic.ContainsKey("RealId") || !_dic.ContainsKey("Status")) return false;
            else
            {
                string realid = string.Empty;
                int status = 0;
                realid = _dic["RealId"].ToString();
                // Status is unboxed with a direct cast, so it must be stored as a boxed int. A
                // long or a string in the dictionary throws InvalidCastException.
                status = (int)_dic["Status"];
                bool result = AccountManage.AccountStatusUpdate(realid, status);
                if(result)
                {
                    // After a successful update, the account is looked up again by real ID through
                    // AccountEntitySearch so the log can be tied to its Guid.
                    AccountQuery query = new AccountQuery();
                    query.RealID = realid;
                    int _recordCount=0;
                    List<Entity.Account> ws= AccountEntitySearch(query, out _recordCount);
                    // If the lookup finds nothing, no log is written, but the method still returns
                    // the update's true.
                    if(ws != null && ws.Count>0)
                    {
                        AccountOperationLog log = new AccountOperationLog ();
                        log.Guid= Guid.NewGuid ();
                        log.CreateTime = System.DateTime.Now;
                        // When several accounts share the real ID, the first match is used.
                        log.AccountGuid= ws[0].Guid ;
                        log.OperationType = (int)Arguments.Named.AccountOperationType.Modify;
                        log.LogContent = "接口下架帐号";
                        log.CreateUserCode = "接口下架帐号";
                        log.CreateUserName = "接口下架帐号";

                        Account.AccountOperationLogInsert(log);
                    }
                }
                return result;
            }
            
        }
        #endregion
        #region 方法

        /// <summary>
        /// All members are static, so this constructor creates an instance that holds no state.
        /// </summary>
        public Account()
		{}
        #endregion
    }
}
