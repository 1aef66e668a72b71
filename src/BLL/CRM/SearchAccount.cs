/*
 * Wraps the search-account data layer behind static methods for accounts and their per-server
 * entries. Account adds and updates take a SearchAccountEntity, rejected when its Guid is empty or
 * its GameServerList holds more than ten items. SearchAccountList turns the query arguments into a
 * member-keyed condition table. The list methods map DataTable rows into SearchAccountInfo or
 * AccountServerEntity objects with DBNull defaults and return null instead of an empty list.
 * GetAccountDetails reads the account first and then its server list, joining both into one
 * entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Model;


namespace BLL.CRM
{
    /// <summary>
    /// CRM´å²Ã²éäBÕË¸¹Ù
    /// </summary>
    public class SearchAccount
    {
        //´å²Ã²éäBÕË
        /// <summary>
        /// CRM´å²Ã²éäBÕË
        /// </summary>
        /// <param name="entity">Entity.SearchAccountEntity ÀàÐÍ</param>
        /// <returns>boolÖµ£¬true·µ»ØÕý³££¬false·µ»Ø´íÎó</returns>
        public static bool AddAccountInfo(Entity.SearchAccountEntity entity)
        {
            // The entity is cast to SearchAccountInfo to read its Guid; GameServerList must not be
            // null and may hold at most ten items, so eleven servers make the add return false.
            if (entity==null||((SearchAccountInfo)entity).Guid==System.Guid.Empty||entity.GameServerList.Count>10)
                return false;
            return DAL.SearchAccountManage.AddAccountInfo(entity);
        }
        
        //批量添加“查帳”号信息
        /// <summary>
        /// CRM批量添加查帳号信息
        /// </summary>
        /// <param name="accountInfo">IList accountInfo 列表</param>
        /// <returns>bool值，true返回正常，false返回错误</returns>
        public static bool AddAccountInfoList(IList<SearchAccountInfo> accountInfo)
        {
            // A null or empty list returns false; individual items are not validated here.
            if(accountInfo==null ||accountInfo.Count<=0) return false;
            return DAL.SearchAccountManage.AddAccountInfoList(accountInfo);
        }

        //¸üÐÂ´å²Ã²éäBÕË
        /// <summary>
        /// CRM¸üÐÂ´å²Ã²éäBÕË
        /// </summary>
        /// <param name="entity">Entity.SearchAccountEntity ÊµÌå</param>
        /// <returns>bool£¬Õý³£·µ»Øtrue£¬Òì³£·µ»Øfalse</returns>
        public static bool UpdateAccountInfo(Entity.SearchAccountEntity entity)
        {
            // Same rules as AddAccountInfo: non-null entity, non-empty Guid and at most ten
            // servers, or false is returned without calling Update.
            if (entity == null || ((SearchAccountInfo)entity).Guid == System.Guid.Empty || entity.GameServerList.Count > 10)
            {
                return false;
            }
            else
            {
                return DAL.SearchAccountManage.Update(entity);
            }
        }

        //É¾³ý´å²Ã²éäBÕË
        /// <summary>
        /// CRMÉ¾³ý´å²Ã²éäBÕË
        /// </summary>
        /// <param name="accountguid">System.Guid accountguid</param>
        /// <returns>bool£¬Õý³£·µ»Øtrue£¬Òì³£·µ»Øfalse</returns>
        public static bool DeleteAccountInfo(System.Guid accountguid)
        {
            // An empty account key returns false before any delete.
            if (accountguid == System.Guid.Empty)
                return false;
            return DAL.SearchAccountManage.DeleteAccountInfo(accountguid);
        }

        //condition²éäBÕË
        /// <summary>
        /// CRMcondition²éäBÕË
        /// </summary>
        /// <param name="args">Arguments.SearchAccountQuery ²éÑ¯´«ÈëÌõ¼þ</param>
        /// <returns>IList£¬Õý³£·µ»Ø¶ÔÏó¼¯ºÏ£¬²éÑ¯Ê§°Ü·µ»Økong</returns>
        public static IList<SearchAccountInfo> SearchAccountList(Arguments.SearchAccountQuery args)
        {
            // Null arguments give null; non-null arguments with no criteria set still query with
            // an empty condition table.
            if (args == null)
                return null;
            // Each criterion is added only when set, keyed by a SearchAccountInfo.Member value, so
            // the table holds between zero and four entries.
            Hashtable ht = new Hashtable();
            //°²È«²éÑ¯Ìõ¼þ´«Èëhashtable
            if (args.Guid != System.Guid.Empty)
                ht.Add(SearchAccountInfo.Member.Guid, args.Guid);
            if (!string.IsNullOrEmpty(args.AccountName))
                ht.Add(SearchAccountInfo.Member.AccountName, args.AccountName);
            if (!string.IsNullOrEmpty(args.GameServerCode))
                ht.Add(SearchAccountInfo.Member.GameServerCode, args.GameServerCode);
            // -1 means no status filter; any other value, including 0, is added, so AccountStatus
            // 0 filters on status 0.
            if (args.AccountStatus!=-1)
                ht.Add(SearchAccountInfo.Member.AccountStatus, args.AccountStatus);
            //²éÑ¯
            DataTable dt = DAL.SearchAccountManage.SearchAccountInfo(ht);
            //¶ÔÏó×ª»»
            if (dt == null || dt.Rows.Count == 0)
                return null;
            // AccountStatus and StatusCount are unboxed with an int cast, so those columns must
            // hold int values or an InvalidCastException is thrown; a DBNull becomes 0.
            IList<SearchAccountInfo> entitys = new List<SearchAccountInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SearchAccountInfo info = new SearchAccountInfo();
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["Guid"] : System.Guid.Empty;
                info.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : string.Empty;
                info.AccountPassWord = dt.Rows[i]["AccountPassWord"] != DBNull.Value ? dt.Rows[i]["AccountPassWord"].ToString() : string.Empty;
                info.AccountStatus = dt.Rows[i]["AccountStatus"] != DBNull.Value ? (int)dt.Rows[i]["AccountStatus"] : 0;
                info.StatusCount  = dt.Rows[i]["StatusCount"] != DBNull.Value ? (int)dt.Rows[i]["StatusCount"] : 0;
                entitys.Add(info);
            }
            return entitys;
        }

        //»ñÈ¡´å²Ã²éäËµ¸¹Ù
        /// <summary>
        /// CRM»ñÈ¡´å²Ã²éäËµ¸¹Ù
        /// </summary>
        /// <param name="accountguid">System.Guid accountguid</param>
        /// <returns>IList£¬Õý³£·µ»Ø¶ÔÏó¼¯ºÏ£¬²éÑ¯Ê§°Ü·µ»ØNull</returns>
        public static Entity.SearchAccountEntity GetAccountDetails(System.Guid accountguid)
        {
            // An empty key returns null before either lookup.
            if (accountguid == System.Guid.Empty)
                return null;
            //»ñÈ¡´å²Ã²éäÐÅÏ¢
            SearchAccountInfo info = DAL.SearchAccountManage.GetAccountInfo(accountguid);
            // A missing account stops here, so the server list is only read for an account that
            // exists.
            if (info == null) return null;
            //»ñÈ¡·þÎñÆ÷±àºÅÁÐ±í
            IList<ServerCodeAccount> serverCodeAccounts = DAL.SearchAccountManage.GetAccountServerInfo(accountguid);
            // A null server list is replaced by an empty one, so the entity built next always
            // receives a list.
            if (serverCodeAccounts == null)
                serverCodeAccounts = new List<ServerCodeAccount>();

            //½A¬f°e¹ïÀRÅé
            Entity.SearchAccountEntity entity = new Entity.SearchAccountEntity(info, serverCodeAccounts);
            return entity;
        }
        /// <summary>
        /// CRM»ñÈ¡´å²Ã²éäËµ¸¹Ùä›±í
        /// </summary>
        public static IList<SearchAccountInfo> GetAccountList()
        {
            // Loads every account with no filter and maps rows exactly as SearchAccountList does,
            // including null for an empty result.
            DataTable dt = DAL.SearchAccountManage.GetAccountList();
            if (dt == null || dt.Rows.Count == 0)
                return null;
            IList<SearchAccountInfo> entitys = new List<SearchAccountInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SearchAccountInfo info = new SearchAccountInfo();
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["Guid"] : System.Guid.Empty;
                info.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : string.Empty;
                info.AccountPassWord = dt.Rows[i]["AccountPassWord"] != DBNull.Value ? dt.Rows[i]["AccountPassWord"].ToString() : string.Empty;
                info.AccountStatus = dt.Rows[i]["AccountStatus"] != DBNull.Value ? (int)dt.Rows[i]["AccountStatus"] : 0;
                info.StatusCount = dt.Rows[i]["StatusCount"] != DBNull.Value ? (int)dt.Rows[i]["StatusCount"] : 0;
                entitys.Add(info);
            }
            return entitys;
        }

        //Ìí¼Ó´å²Ã²éäÕË»§µÄ·þÎñÆ÷ÐÅÏ¢
        /// <summary>
        /// ÊÂÎñÇ°ÌæCRM
        /// Ìí¼Ó´å²Ã²éäÕË»§µÄ·þÎñÆ÷ÐÅÏ¢
        /// </summary>
        /// <param name="info">Model.ServerCodeAccount info</param>
        /// <returns>bool£¬Õý³£true£¬Òì³£false</returns>
        public static bool AddAccountServer(Model.ServerCodeAccount info)
        {
            // Only the server entry's own Guid is checked; SearchAccountGuid and GameServerCode
            // are passed through unchecked.
            if (info == null || info.Guid == System.Guid.Empty) return false;
            return DAL.SearchAccountManage.AddAccountServer(info);
        }

        //¸üÐÂ´å²Ã²éäÕË»§µÄ·þÎñÆ÷ÐÅÏ¢
        /// <summary>
        /// ÊÂÎñÇ°ÌæCRM
        /// ¸üÐÂ´å²Ã²éäÕË»§µÄ·þÎñÆ÷ÐÅÏ¢
        /// </summary>
        /// <param name="info">Model.ServerCodeAccount info</param>
        /// <returns>bool£¬Õý³£true£¬Òì³£false</returns>
        public static bool UpdateAccountServer(Model.ServerCodeAccount info)
        {
            // Same check as AddAccountServer before the update call.
            if (info == null || info.Guid == System.Guid.Empty) return false;
            return DAL.SearchAccountManage.UpdateAccountServer(info);
        }

        //É¾³ý´å²Ã²éäÕË»§µÄ·þÎñÆ÷ÐÅÏ¢
        /// <summary>
        /// ÊÂÎñÇ°ÌæCRM
        /// É¾³ý´å²Ã²éäÕË»§µÄ·þÎñÆ÷ÐÅÏ¢
        /// </summary>
        /// <param name="guid">System.Guid guid´å²Ã²éäÕË»§Ö÷code</param>
        /// <returns>bool£¬Õý³£true£¬Òì³£false</returns>
        public static bool DeleteAccountServer(System.Guid guid)
        {
            // An empty key returns false without a delete.
            if (guid == System.Guid.Empty) return false;
            return DAL.SearchAccountManage.DeleteAccountServer(guid);
        }

        //²éÑ¯·þÎñÆ÷ÐÅÏ¢
        /// <summary>
        /// ÊÂÎñÇ°ÌæCRM
        /// condition²éÑ¯´å²Ã Ëµ¸¹Ù
        /// </summary>
        /// <param name="args">Arguments.AccountServerQuery args</param>
        /// <returns>IList<Entity.AccountServerEntity> Õý³£·µ»Ø¶ÔÏó¼¯ºÏ£¬Òì³£»òÕß²éÑ¯Ê§°Ü·µ»Ø¿Õ</returns>
        public static IList<Entity.AccountServerEntity> SearchAccountServerList(Arguments.AccountServerQuery args)
        {
            // Null arguments give null; the arguments are handed to the data layer whole rather
            // than turned into a condition table.
            if (args == null)
                return null;
            DataTable dt = DAL.SearchAccountManage.SearchAccountServerList(args);
            if (dt == null || dt.Rows.Count == 0)
                return null;
            IList<Entity.AccountServerEntity> entitys = new List<Entity.AccountServerEntity>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // AccountName and AccountPassWord are set on the entity, while GameServerCode,
                // Guid and SearchAccountGuid are assigned through the ServerCodeAccount cast; the
                // Guid columns must hold Guid values.
                Entity.AccountServerEntity info = new Entity.AccountServerEntity();
                info.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : string.Empty;
                info.AccountPassWord = dt.Rows[i]["AccountPassWord"] != DBNull.Value ? dt.Rows[i]["AccountPassWord"].ToString() : string.Empty;
                ((ServerCodeAccount)info).GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                ((ServerCodeAccount)info).Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["Guid"] : System.Guid.Empty;
                ((ServerCodeAccount)info).SearchAccountGuid = dt.Rows[i]["SearchAccountGuid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["SearchAccountGuid"] : System.Guid.Empty;
                entitys.Add(info);
            }
            return entitys;
        }

        //»ñÈ¡ÐÅÏ¢
        /// <summary>
        /// ÊÂÎñÇ°ÌæCRM
        /// »ñÈ¡´å²Ã²éäÕË»§·þÎñÆ÷ÐÅÏ¢
        /// </summary>
        /// <param name="guid">System.Guid guid</param>
        /// <returns>Model.ServerCodeAccount£¬Õý³£·µ»Ø£¬Òì³£·µ»Ønull</returns>
        public static Model.ServerCodeAccount GetAccountServerInfo(System.Guid guid)
        {
            // An empty key returns null; otherwise the lookup goes to GetServerInfo in the data
            // layer.
            if (guid == System.Guid.Empty) return null;
            return DAL.SearchAccountManage.GetServerInfo(guid);
        }

        //ÊÂÎñÇ°ÌæWOWSTOCK PRO  ÐÞ¸ÄÕË»§×´Ì¬
        /// <summary>
        /// ÊÂÎñÇ°ÌæWOWSTOCK PRO
        /// ÐÞ¸ÄÕË»§×´Ì¬
        /// </summary>
        /// <param name="ht">System.Collections.Hashtable ht</param>
        /// <returns>bool£¬Õý³£·µ»Øtrue Òì³£·µ»Øfalse</returns>
        public static bool SetAccountStatus(System.Collections.Hashtable ht)
        {
            // A null or empty table returns false; its keys and values are not checked here.
            if (ht == null || ht.Count == 0) return false;
            else
                return DAL.SearchAccountManage.SetAccountStatus(ht);
        }

        /// <summary>
        /// µÃµ½·þÎñÆ÷ºÍÕËºÅÏÂÀíÓÉÐÅÏ¢
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static Dictionary<string, object> SearchServerAndAccountSearch(Dictionary<string, object> dic)
        {
            // The dictionary is passed through with no null check, and the data layer's result is
            // returned unchanged.
            return DAL.SearchAccountManage.SearchServerAndAccountSearch(dic);
        }
        /// <summary>
        /// Íø¹¬ÏÂÑ§·þÎñÆ÷ÐÅÏ¢
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool AddServerInfo(IList<ServerCodeAccount> list)
        {
            // The list is passed through as is, with no null or empty check, unlike
            // AddAccountInfoList.
            return DAL.SearchAccountManage.AddServerInfo(list);
        }
    }
}
