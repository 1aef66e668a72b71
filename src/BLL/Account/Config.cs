/*
 * Static business-layer operations for feature-item configurations (AccountGameConfig) and the
 * properties attached to them (AccountProperty), each passing through to DAL.AccountManage. Edits
 * build a Hashtable of column keys from the ARule aliases and send it with the row Guid. List
 * queries build a Hashtable filter, get a DataSet back and copy each row into a model field by
 * field. EntitySelect pairs a configuration with its property list inside Entity.AccountConfig.
 * The class holds no state, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using Model;
using static Arguments.Named;
using ARule = Model.ARule.AccountGameConfig;
using APPConfig = Model.ARule.AccountProperty;
using PropertyArray = System.Collections.Generic.IList<Model.AccountProperty>;
using ConfigArray = System.Collections.Generic.IList<Model.AccountGameConfig>;
using EntityArray = System.Collections.Generic.IList<Entity.AccountConfig>;

namespace BLL.Account
{
    /// <summary>
    /// 功能项配置管理
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 功能项配置 - 新增
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public static bool EntityAdd(Entity.AccountConfig config)
        {
           // Passes the entity straight to the DAL with no null or Guid check, and returns the
           // DAL's result.
           return  DAL.AccountManage.AccountGameConfigEntityAdd(config);
        }

        /// <summary>
        /// 功能项配置 - 更新
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public static bool EntityUpdate(Entity.AccountConfig config)
        {
           // Like EntityAdd, this is a plain pass-through with no validation here.
           return DAL.AccountManage.AccountGameConfigEntityUpdate(config); 
        }

        /// <summary>
        /// 添加 - 提交
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public static bool ConfigAdd(AccountGameConfig config)
        {
            // A null model or an unassigned Guid is rejected before the DAL is called, so callers
            // must set Guid themselves before adding.
            if (config == null || config.Guid == Guid.Empty)
            {
                return false;
            }

            bool result = DAL.AccountManage.AccountGameConfigAdd(config);
            return result;
        }

        /// <summary>
        /// 修改 - 提交
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public static bool ConfigEdit(AccountGameConfig config)
        {
            if (config == null || config.Guid == Guid.Empty)
            {
                return false;
            }
            // Only these fields are handed to the update. String fields equal to string.Empty are
            // left out, but a null string is not equal to string.Empty, so it is added with a null
            // value. Potence, TypeIndex, ShowType and Type are always added, so a zero is sent as
            // zero.
            Hashtable ht = new Hashtable();
            if ((string)config.GameCode != string.Empty) ht.Add(ARule.GameCode,config.GameCode);
            if ((string)config.Name != string.Empty) ht.Add(ARule.Name, config.Name);
            ht.Add(ARule.Potence, config.Potence);
            if ((string)config.TypeName != string.Empty) ht.Add(ARule.TypeName, config.TypeName);
            ht.Add(ARule.TypeIndex, config.TypeIndex);
            ht.Add(ARule.ShowType, config.ShowType);
            ht.Add(ARule.Type, config.Type);
            if ((string)config.WebSiteGuid != string.Empty) ht.Add(ARule.WebSiteGuid, config.WebSiteGuid);

            // The row is addressed by config.Guid, which is passed separately and is not part of
            // the field table.
            bool result = DAL.AccountManage.AccountGameConfigUpdate(ht,config.Guid);
            return result;
        }


        /// <summary>
        /// 删除 - 提交
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool ConfigDelete(Guid guid)
        {
            // An empty Guid returns false without touching the database.
            if (guid == Guid.Empty)
            {
                return false;
            }
            // The row is loaded first, so a Guid with no stored configuration returns false. The
            // delete then receives the loaded model rather than the bare Guid.
            AccountGameConfig config = DAL.AccountManage.AccountGameConfigSelect(guid);
            if (config == null || config.Guid == Guid.Empty)
            {
                return false;
            }
            bool result = DAL.AccountManage.AccountGameConfigDelete(config);
            return result;
        }

        /// <summary>
        /// 功能项 - 查询列表
        /// </summary>
        /// <param name="gamecode"></param>
        /// <param name="type"></param>
        /// <param name="websiteguid"></param>
        /// <returns></returns>
        public static EntityArray EntitySelect(string gamecode, int type, string websiteguid)
        {
            // Each filter is optional. An empty gamecode is skipped, type -1 means no type filter,
            // and a null or empty websiteguid is skipped. For example, ("", -1, null) sends an
            // empty filter table.
            EntityArray list = new System.Collections.Generic.List<Entity.AccountConfig>();
            Hashtable ht = new Hashtable();
            if (!string.IsNullOrEmpty(gamecode)) ht.Add(ARule.GameCode,gamecode);
            if (type != -1) ht.Add(ARule.Type,type);
            if (websiteguid != null && websiteguid != string.Empty) ht.Add(ARule.WebSiteGuid, websiteguid);
            DataSet ds = DAL.AccountManage.AccountGameConfigListSelect(ht);
            // A null DataSet gives null, but a DataSet with no tables gives an empty list, so
            // callers must handle both results.
            if (ds == null)
            {
                return null;
            }
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    AccountGameConfig config = new AccountGameConfig();
                    // Guid and int columns are unboxed directly, so they must come back as Guid
                    // and Int32. Any other numeric column type would throw InvalidCastException.
                    config.Guid = dr["Guid"] != DBNull.Value ? (Guid)dr["Guid"] : Guid.Empty;
                    config.GameCode = dr["GameCode"] != DBNull.Value ? dr["GameCode"].ToString() : string.Empty;
                    config.Name = dr["Name"] != DBNull.Value ? dr["Name"].ToString() : string.Empty;
                    // A DBNull int column skips the assignment and keeps the model's default
                    // value.
                    if (dr["Potence"] != DBNull.Value) config.Potence = (int)dr["Potence"];
                    if (dr["ShowType"] != DBNull.Value) config.ShowType = (int)dr["ShowType"];
                    if (dr["Type"] != DBNull.Value) config.Type = (int)dr["Type"];
                    if (dr["TypeIndex"] != DBNull.Value) config.TypeIndex = (int)dr["TypeIndex"];
                    config.TypeName = dr["TypeName"] != DBNull.Value ? dr["TypeName"].ToString() : string.Empty;
                    config.WebSiteGuid = dr["WebSiteGuid"] != DBNull.Value ? dr["WebSiteGuid"].ToString() : string.Empty;
                    IList<AccountProperty> plist = new System.Collections.Generic.List<AccountProperty>();
                    // Properties are fetched only for the three ShowType values 连续带图标文字, 标题带图标文字
                    // and 图标. This costs one extra DAL query per matching row, and all other show
                    // types get an empty list.
                    if (config.ShowType == (int)Model.ARule.AccountGameConfig.ShowType_Enum.连续带图标文字 ||
                        config.ShowType == (int)Model.ARule.AccountGameConfig.ShowType_Enum.标题带图标文字 ||
                        config.ShowType == (int)Model.ARule.AccountGameConfig.ShowType_Enum.图标)
                    {
                        plist =  PropertyListSelect(config.Guid);
                    }
                    // Each row is wrapped together with its property list, which may be empty.
                    Entity.AccountConfig info = new Entity.AccountConfig(config,plist);
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取 - 返回实体
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static Entity.AccountConfig EntitySelect(Guid guid)
        {
            // An empty Guid or a missing configuration both return null rather than an empty
            // entity.
            if (guid == Guid.Empty)
            {
                return null; 
            }
            AccountGameConfig config = DAL.AccountManage.AccountGameConfigSelect(guid);
            if (config == null || config.Guid == Guid.Empty)
            {
                return null;
            }
            // Unlike the list overload, this loads properties whatever the ShowType.
            DataSet ds =  DAL.AccountManage.AccountPropertyListSelect(config.Guid);
            IList<AccountProperty> properties = new System.Collections.Generic.List<AccountProperty>();
            // When ds is null, dt stays an empty DataTable, so the loop runs zero times and the
            // entity gets an empty property list.
            DataTable dt = new DataTable();
            if (ds != null)
                dt = ds.Tables[0];
            for (int i = 0; dt.Rows != null && i < dt.Rows.Count; i++)
            {
                AccountProperty item = new AccountProperty();
                // Here DBNull becomes Guid.Empty or string.Empty, whereas PropertyListSelect(Guid)
                // leaves the model defaults untouched.
                item.AccountGameConfigGuid = dt.Rows[i]["AccountGameConfigGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["AccountGameConfigGuid"] : Guid.Empty;
                item.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                item.ImageName = dt.Rows[i]["ImageName"] != DBNull.Value ? dt.Rows[i]["ImageName"].ToString() : string.Empty;
                item.Value = dt.Rows[i]["Value"] != DBNull.Value ? dt.Rows[i]["Value"].ToString() : string.Empty;
                properties.Add(item);
            }
            return new Entity.AccountConfig(config, properties);
        }


        /// <summary>
        /// 提交 - 列表查询 
        /// </summary>
        /// <returns></returns>
        public static ConfigArray ConfigListSelect(string gameCode)
        {
            // gameCode must not be null, because QuoteCodeList calls Split on it. It may hold
            // several comma-separated codes.
            ConfigArray list = new System.Collections.Generic.List<AccountGameConfig>();
            Hashtable ht = new Hashtable();
            // The GameCode filter value is the quoted list string from QuoteCodeList, not the raw
            // input. For example, "A1, B2" becomes "'A1','B2'".
            ht.Add(ARule.GameCode, QuoteCodeList(gameCode));
            DataSet ds = DAL.AccountManage.AccountGameConfigListSelect(ht);
            // Null and empty results are kept apart, as in the other list queries.
            if (ds == null)
            {
                return null;
            }
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    AccountGameConfig item = new AccountGameConfig();
                    // Same row mapping as EntitySelect, but no properties are loaded.
                    item.Guid = dr["Guid"] != DBNull.Value ? (Guid)dr["Guid"] : Guid.Empty;
                    item.GameCode = dr["GameCode"] != DBNull.Value ? dr["GameCode"].ToString() : string.Empty;
                    item.Name = dr["Name"] != DBNull.Value ? dr["Name"].ToString() : string.Empty;
                    if (dr["Potence"] != DBNull.Value) item.Potence = (int)dr["Potence"];
                    if (dr["ShowType"] != DBNull.Value) item.ShowType = (int)dr["ShowType"];
                    if (dr["Type"] != DBNull.Value) item.Type = (int)dr["Type"];
                    if (dr["TypeIndex"] != DBNull.Value) item.TypeIndex = (int)dr["TypeIndex"];
                    item.TypeName = dr["TypeName"] != DBNull.Value ? dr["TypeName"].ToString() : string.Empty;
                    item.WebSiteGuid = dr["WebSiteGuid"] != DBNull.Value ? dr["WebSiteGuid"].ToString() : string.Empty;
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Turns a comma-separated code list into single-quoted items joined by commas without
        /// spaces. Each part is trimmed, one surrounding pair of quotes is stripped and inner
        /// quotes are doubled. Example: "A1, 'B2',C'3" becomes "'A1','B2','C''3'". An empty string
        /// gives a single empty item, "''".
        /// </summary>
        private static string QuoteCodeList(string gameCode)
        {
            string[] parts = gameCode.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                string code = parts[i].Trim();
                // Only a part of two or more characters that both starts and ends with a quote is
                // unwrapped. "''" becomes empty, while a lone "'" is kept and later doubled,
                // giving "''''".
                if (code.Length >= 2 && code[0] == '\'' && code[code.Length - 1] == '\'')
                    code = code.Substring(1, code.Length - 2);
                // Doubling embedded single quotes keeps each code inside its own quoted item.
                parts[i] = "'" + code.Replace("'", "''") + "'";
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// 功能项 - 查询列表
        /// </summary>
        /// <param name="gamecode"></param>
        /// <param name="type"></param>
        /// <param name="websiteguid"></param>
        /// <returns></returns>
        public static ConfigArray ConfigListSelect(string gameCode, AccountConfigType type, string websiteguid)
        {
            ConfigArray list = new System.Collections.Generic.List<AccountGameConfig>();
            Hashtable ht = new Hashtable();
            if (!string.IsNullOrEmpty(gameCode)) ht.Add(ARule.GameCode, gameCode);
            // The type filter is always applied here. Unlike the int overload of EntitySelect,
            // there is no value that means "any type".
            ht.Add(ARule.Type, (int)type);
            if (!string.IsNullOrEmpty(websiteguid)) ht.Add(ARule.WebSiteGuid, websiteguid);
            DataSet ds = DAL.AccountManage.AccountGameConfigListSelect(ht);
            // Null DataSet gives null, and no tables gives an empty list.
            if (ds == null)
            {
                return null;
            }
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    AccountGameConfig item = new AccountGameConfig();
                    item.Guid = dr["Guid"] != DBNull.Value ? (Guid)dr["Guid"] : Guid.Empty;
                    item.GameCode = dr["GameCode"] != DBNull.Value ? dr["GameCode"].ToString() : string.Empty;
                    item.Name = dr["Name"] != DBNull.Value ? dr["Name"].ToString() : string.Empty;
                    if (dr["Potence"] != DBNull.Value) item.Potence = (int)dr["Potence"];
                    if (dr["ShowType"] != DBNull.Value) item.ShowType = (int)dr["ShowType"];
                    if (dr["Type"] != DBNull.Value) item.Type = (int)dr["Type"];
                    if (dr["TypeIndex"] != DBNull.Value) item.TypeIndex = (int)dr["TypeIndex"];
                    item.TypeName = dr["TypeName"] != DBNull.Value ? dr["TypeName"].ToString() : string.Empty;
                    item.WebSiteGuid = dr["WebSiteGuid"] != DBNull.Value ? dr["WebSiteGuid"].ToString() : string.Empty;

                    // Only configuration fields are filled; no property list is attached.
                    list.Add(item);
                }
            }

            return list;
        }
        

        /// <summary>
        /// 属性添加 - 提交
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static bool PropertyAdd(AccountProperty property)
        {
            // A pass-through with no validation of the property.
            bool result =  DAL.AccountManage.AccountPropertyAdd(property);
            return result;

        }

        /// <summary>
        /// 属性修改 - 提交
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static bool PropertyEdit(AccountProperty property)
        {
            // property must not be null, because its Guid is read straight away. An empty Guid
            // returns false before any DAL call.
            if (property.Guid == Guid.Empty)
            { 
               return false;  
            }
            Hashtable ht = new Hashtable();
            // An empty parent Guid and string.Empty strings are left out. A null ImageName or
            // Value passes the check and is added as null. Keys come from APPConfig, the alias for
            // Model.ARule.AccountProperty.
            if (property.AccountGameConfigGuid != Guid.Empty) ht.Add(APPConfig.GameCfgGuid,property.AccountGameConfigGuid);
            if ((string)property.ImageName != string.Empty) ht.Add(APPConfig.ImageName, property.ImageName);
            if ((string)property.Value != string.Empty) ht.Add(APPConfig.Value, property.Value);
            bool result = DAL.AccountManage.AccountPropertyUpdate(ht,property.Guid);
            return result;
        }

        /// <summary>
        /// 属性 - 删除
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool PropertyDelete(Guid guid)
        {

            // No empty-Guid check is made; the Guid goes straight to the DAL.
            bool result = DAL.AccountManage.AccountPropertyDelete(guid);
            return result;
        }

        /// <summary>
        /// 属性 - 获取
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static AccountProperty PropertySelect(Guid guid)
        {
            // An empty Guid returns null without a DAL call.
            if (guid == Guid.Empty)
                return null;
            return DAL.AccountManage.AccountPropertySelect(guid);
        }

        /// <summary>
        /// 属性列表 - 查询
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static PropertyArray PropertyListSelect(Guid guid)
        {
            // Always returns a list, empty when the DataSet is null or has no tables. EntitySelect
            // uses this for icon show types.
            PropertyArray list = new System.Collections.Generic.List<AccountProperty>();
            DataSet ds = DAL.AccountManage.AccountPropertyListSelect(guid);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    AccountProperty item = new AccountProperty();
                    // A DBNull column leaves the model's default value instead of setting
                    // Guid.Empty or string.Empty.
                    if (dr["AccountGameConfigGuid"] != DBNull.Value) item.AccountGameConfigGuid = (Guid)dr["AccountGameConfigGuid"];
                    if (dr["Guid"] != DBNull.Value) item.Guid = (Guid)dr["Guid"];
                    if (dr["ImageName"] != DBNull.Value) item.ImageName = dr["ImageName"].ToString();
                    if (dr["Value"] != DBNull.Value) item.Value = dr["Value"].ToString();
                    
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// 属性列表 - 查询
        /// </summary>
        /// <returns></returns>
        public static PropertyArray PropertyListSelect(string gamecode)
        {
            // A null or empty game code, or a game code with no stored configuration, returns null
            // rather than an empty list.
            if (string.IsNullOrEmpty(gamecode))
            {
                return null;
            }
            // The configuration is found by game code through a DAL overload, and its Guid is then
            // used to load the properties.
            Model.AccountGameConfig config = DAL.AccountManage.AccountGameConfigSelect(gamecode);
            if (config == null || config.Guid == Guid.Empty)
            {
                return null;
            }
            DataSet ds = DAL.AccountManage.AccountPropertyListSelect(config.Guid);
            IList<AccountProperty> properties = new System.Collections.Generic.List<AccountProperty>();
            // If ds is null, the empty DataTable makes the loop run zero times, so an empty list
            // is returned.
            DataTable dt = new DataTable();
            if (ds != null)
                dt = ds.Tables[0];
            for (int i = 0; dt.Rows != null && i < dt.Rows.Count; i++)
            {
                AccountProperty item = new AccountProperty();
                // Same DBNull-to-empty mapping as EntitySelect(Guid).
                item.AccountGameConfigGuid = dt.Rows[i]["AccountGameConfigGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["AccountGameConfigGuid"] : Guid.Empty;
                item.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                item.ImageName = dt.Rows[i]["ImageName"] != DBNull.Value ? dt.Rows[i]["ImageName"].ToString() : string.Empty;
                item.Value = dt.Rows[i]["Value"] != DBNull.Value ? dt.Rows[i]["Value"].ToString() : string.Empty;
                properties.Add(item);
            }
            
            return properties;
        }
    }
}
