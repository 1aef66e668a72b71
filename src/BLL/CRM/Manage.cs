/*
 * Wraps the CRM data layer for manage records and their day-off records behind static methods that
 * check input first and return false or null before any data call when a required Guid, string or
 * list is missing. Update builds a column map holding only the fields the caller supplied, while
 * Add and Delete pass the record or key straight through. GetList and SearchDayOfManage turn
 * DataTable rows into model objects, replacing DBNull with fixed defaults. GetList also looks up
 * each row's group name and appends it to Remark. No state is held between calls, so the methods
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using Model;
using DALFactory;
using IDAL;
using Arguments;
using Entity;
using Arguments.CRM;

namespace BLL.CRM
{
	/// <summary>
	/// ¹¤¡¡ ¡¡¡¡ÄÜ: ÒµÎñÂß¼­ÀàManage
	/// </summary>
	public class Manage
	{
        //Ð²¹ÜÀï
        /// <summary>
        /// CRM Ð²¹ÜÀï
        /// </summary>
        /// <param name="info">Model.ManageInfo ÊµÌå¶ÔÏó</param>
        /// <returns>bool£¬Õý³£·µ»Øtrue£¬Òì³£·µ»Øfalse</returns>
        public static bool Add(ManageInfo info)
        {
            // Both the record key and ManageGuid must be set; either one empty rejects the add
            // without touching the data layer.
            if (info == null || info.Guid == System.Guid.Empty || info.ManageGuid == System.Guid.Empty) return false;
            // CreateTime is always stamped here with local server time, so any value the caller
            // put in it is overwritten.
            info.CreateTime = DateTime.Now;
            return DAL.CRMManager.ManageInfoAdd(info);
        }

        //¸üÐÂ¹ÜÀï
        /// <summary>
        /// CRM¸üÐÂ¹ÜÀï
        /// </summary>
        /// <param name="info">Model.ManageInfo ÊµÌå¶ÔÏó</param>
        /// <returns>bool£¬Õý³£·µ»Øtrue£¬Òì³£·µ»Øfalse</returns>
        public static bool Update(Model.ManageInfo info)
        {
            // Same guard as Add: both Guid and ManageGuid must be non-empty before an update is
            // attempted.
            if (info == null || info.Guid == System.Guid.Empty || info.ManageGuid == System.Guid.Empty) return false;
            
            // The map holds only the columns to write; a null field is left out, so
            // ManageInfoUpdate receives just the fields the caller set, while an empty string is
            // still sent for every field except ManageName.
            Hashtable ht = new Hashtable();
            if(info.Aim!=null)ht.Add(Model.ARule.ManageInfo.Aim, info.Aim);
            if(info.Email!=null)ht.Add(Model.ARule.ManageInfo.Email,info.Email);
            if(info.FaceBook!=null)ht.Add(Model.ARule.ManageInfo.FaceBook, info.FaceBook);
            if(info.Gtalk != null)ht.Add(Model.ARule.ManageInfo.Gtalk, info.Gtalk);
            // ManageName alone is also skipped when empty, so it cannot be blanked through this
            // method.
            if(info.ManageName!=null&&info.ManageName!=string.Empty)ht.Add(Model.ARule.ManageInfo.ManageName,info.ManageName);
            // The guard at the top already rejects an empty ManageGuid, so this entry is always
            // present in the map.
            if(info.ManageGuid!=System.Guid.Empty)ht.Add(Model.ARule.ManageInfo.ManageGuid,info.ManageGuid);
            if(info.MSN!=null)ht.Add(Model.ARule.ManageInfo.MSN,info.MSN);
            if(info.MySpace!=null)ht.Add(Model.ARule.ManageInfo.MySpace,info.MySpace);
            if (info.Remark != null) ht.Add(Model.ARule.ManageInfo.Remark, info.Remark);
            if(info.Yahoo!=null)ht.Add(Model.ARule.ManageInfo.Yahoo,info.Yahoo);
            if (info.Coupon != null) ht.Add(Model.ARule.ManageInfo.Coupon, info.Coupon);
            // An empty GroupGuid is never put in the map, so this path only ever writes a real
            // group key.
            if (info.GroupGuid != System.Guid.Empty) ht.Add(Model.ARule.ManageInfo.GroupGuid, info.GroupGuid);
            // The record key goes in as its own argument and is not part of the column map.
            return DAL.CRMManager.ManageInfoUpdate(ht, info.Guid);
        }

        //É¾³ý¹ÜÀï
        /// <summary>
        /// CRM É¾³ý¹ÜÀï
        /// </summary>
        /// <param name="guid">System.Guid guid</param>
        /// <returns>bool£¬Õý³£·µ»Øtrue£¬Òì³£·µ»Øfalse</returns>
        public static bool Delete(System.Guid guid)
        {
            if (guid == System.Guid.Empty) return false;
            return DAL.CRMManager.ManageInfoDelete(guid);
        }

        //»ñÈ¡¹ÜÀíÐÅÏ¢ GUID ºÍ ½»Ò×¹ÜÀíÕ˺Å
        /// <summary>
        /// CRM ÐÂÔö½»Ò×¹ÜÀíÕËºÅ
        /// ·µ»Ø¹ÜÀíÐÅÏ¢
        /// </summary>
        /// <param name="ht">System.Collections.Hashtable ht,ht[SysUserInfo½»Ò×¹ÜÀíÔ±Ö÷¼üGUID],
        /// ht[¹ÜÀíÔ±Ö÷¼üGUID]ÓÐÒ»¸ö²»Îª¿ÕÊ±½øÐÐ²éÑ¯</param>
        /// <returns>Model.ManageInfo£¬Õý³£·µ»Ø£¬Òì³£·µ»Ønull</returns>
        public static Model.ManageInfo GetInfo(System.Collections.Hashtable ht)
        {
            // A null or empty condition table returns null without a lookup.
            if(ht==null||ht.Keys.Count<=0) return null;
            System.Guid tradesysuserguid = System.Guid.Empty;
            System.Guid manageguid = System.Guid.Empty;
            // Each key is cast to Model.ARule.ManageInfo by the foreach; a key of any other type
            // throws InvalidCastException, and keys other than Guid and ManageGuid are ignored.
            foreach (Model.ARule.ManageInfo key in ht.Keys)
            {
                // The value goes through ToString and the Guid constructor, so either a Guid or
                // its string form is accepted; a string that does not parse throws
                // FormatException.
                if (key == Model.ARule.ManageInfo.Guid)
                    tradesysuserguid = new Guid(ht[Model.ARule.ManageInfo.Guid].ToString());
                if (key == Model.ARule.ManageInfo.ManageGuid)
                    manageguid = new Guid(ht[Model.ARule.ManageInfo.ManageGuid].ToString());
            }
            // Either key alone is enough: for a table holding only ManageGuid, ManageInfoGet is
            // called with an empty first Guid and the given manage Guid.
            if (tradesysuserguid == System.Guid.Empty && manageguid == System.Guid.Empty)
                return null;
            return DAL.CRMManager.ManageInfoGet(tradesysuserguid, manageguid);
        }

        //»ñÈ¡ÁÐ±í
        /// <summary>
        /// CRM »ñÈ¡ÁÐ±í
        /// </summary>
        /// <returns>IList,Õý³£·µ»Ø¶ÔÏó¼¯ºÏ£¬Òì³£·µ»Ønull</returns>
        public static IList<ManageInfo> GetList()
        {
            System.Data.DataSet ds = DAL.CRMManager.ManageInfoList();
            // No dataset, no table or no rows all give null rather than an empty list, so callers
            // must check for null.
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) return null;
            IList<ManageInfo> list = new List<ManageInfo>();
            DataTable  dt=ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ManageInfo temp = new ManageInfo();
                // Guid and ManageGuid are cast directly, so those columns must hold Guid values;
                // groupguid below goes through ToString and the Guid constructor instead, which
                // also accepts a string column.
                temp.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["Guid"] : System.Guid.Empty;
                temp.Aim = dt.Rows[i]["Aim"] != DBNull.Value ? dt.Rows[i]["Aim"].ToString() : string.Empty;
                temp.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : string.Empty;
                temp.FaceBook = dt.Rows[i]["FaceBook"] != DBNull.Value ? dt.Rows[i]["FaceBook"].ToString() : string.Empty;
                temp.Gtalk = dt.Rows[i]["Gtalk"] != DBNull.Value ? dt.Rows[i]["Gtalk"].ToString() : string.Empty;
                temp.ManageName = dt.Rows[i]["ManageName"] != DBNull.Value ? dt.Rows[i]["ManageName"].ToString() : string.Empty;
                temp.MSN = dt.Rows[i]["MSN"] != DBNull.Value ? dt.Rows[i]["MSN"].ToString() : string.Empty;
                temp.MySpace = dt.Rows[i]["MySpace"] != DBNull.Value ? dt.Rows[i]["MySpace"].ToString() : string.Empty;
                temp.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                temp.Yahoo = dt.Rows[i]["Yahoo"] != DBNull.Value ? dt.Rows[i]["Yahoo"].ToString() : string.Empty;
                temp.ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["ManageGuid"] : System.Guid.Empty;
                // A missing CreateTime becomes DateTime.MinValue, and missing text columns become
                // empty strings, not null.
                temp.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                temp.Coupon = dt.Rows[i]["Coupon"] != DBNull.Value ? dt.Rows[i]["Coupon"].ToString() : string.Empty;
                temp.GroupGuid = dt.Rows[i]["groupguid"] != DBNull.Value ? new Guid(dt.Rows[i]["groupguid"].ToString()) : System.Guid.Empty;
                // One group name lookup is made per row, including rows whose GroupGuid is empty.
                string groupname = DAL.CRMManager.GetGroupNameByGuid(temp.GroupGuid);
                if (groupname != null && groupname != "")
                {
                    // The group name is appended to Remark after a separator character; a Remark
                    // of "vip" with group "A" becomes "vip", the separator, then "A", and an empty
                    // Remark leaves just the separator followed by the name.
                    temp.Remark = temp.Remark + "¤" + groupname;
                }
                list.Add(temp);
            }
            return list;
        }


        /// <summary>
        /// The condition table goes to the data layer as is, with no null or empty check.
        /// </summary>
        public static List<ManageInfo> GetManageInfoList(Hashtable where)
        {
            return DAL.CRMManager.GetManageInfoList(where);
        }

        /// <summary>
        /// ÊÂÎñÇ°ÌæCRM
        /// ÐÂÔö¶©µ¥£¬ÓÐ¹ÜÀí¹ÜÀíÕË»§µÄExecl£¬¹ÜÀíÕËºÅ²»´æÔÚ£¬Ìí¼Ó¹ÜÀíÕËºÅ£¬·µ»Ø¹ÜÀíÕËºÅ
        /// </summary>
        /// <param name="query">Arguments.CRM.PlayerQueryArgs query</param>
        /// <returns>Model.ManageInfo£¬Õý³£·µ²úÉúÕý³£Êý¾Ý£¬Òì³£·µ»Ønull</returns>
        public static Model.ManageInfo CRMOrderManageGet(PlayerQueryArgs query)
        {
            // The query object itself must not be null; at least one of Email, PaypalEmail or a
            // non-empty OrderGuid is required, otherwise null is returned without a lookup.
            if (string.IsNullOrEmpty(query.Email) && string.IsNullOrEmpty(query.PaypalEmail) && query.OrderGuid == System.Guid.Empty) return null;
            return DAL.CRMManager.CRMManageGet(query);
        }

        //admin µÃµ½¸÷Ö°Ô±ÐÝÏ¢ÏÂÕË±í
        /// <summary>
        /// adminµÃµ½¸÷Ö°Ô±ÐÝÏ¢ÏÂÕË±í
        /// </summary>
        /// <param name="managelist">Model.DayOfManageInfo ReportId=0:ÐÝÏ¢£¨²»×÷ÓÃ£©ReportId=2:¹Ò±¾£¨²»¿É½»Ò×£©ReportId=3:ÏÂÕË£¨²»¿É½»Ò×£©</param>
        /// <returns>bool£¬Õý³£true, Òì³£false</returns>
        public static bool DayOfManageAdd(IList<DayOfManageInfo> managelist)
        {
            // A null or empty list returns false; the items themselves are not checked here.
            if (managelist == null || managelist.Count == 0) return false;
            return DAL.CRMManager.DayOfManageAdd(managelist);
        }

        //admin ÐÞ¸ÄÐÝÏ¢ÏÂÕË
        /// <summary>
        /// adminÐÞ¸ÄÐÝÏ¢ÏÂÕË
        /// </summary>
        /// <param name="info">Model.DayOfManageInfo info</param>
        /// <returns>bool£¬Õý³£true£¬Òì³£false</returns>
        public static bool DayOfManageUpdate(DayOfManageInfo info)
        {
            // Only the record key is checked; the rest of the record goes to the data layer
            // unchanged.
            if (info == null || info.Guid == System.Guid.Empty) return false;
            return DAL.CRMManager.DayOfManageUpdate(info);
        }

        //admin É¾³ýÐÝÏ¢ÏÂÕË
        /// <summary>
        /// AdminÐÞ¸Ä¹ÜÀíÕËºÅÐÝÏ¢
        /// </summary>
        /// <param name="guid">System.Guid guid</param>
        /// <returns>bool£¬Õý³£true£¬Òì³£false</returns>
        public static bool DayOfManageDelete(System.Guid guid)
        {
            // An empty key is rejected before the delete call.
            if (guid == System.Guid.Empty) return false;
            return DAL.CRMManager.DayOfManageDelete(guid);
        }

        //»ñÈ¡ÐÝÏ¢ÏÂÕËÐÅÏ¢
        /// <summary>
        /// CRM»ñÈ¡ÐÝÏ¢ÏÂÕËÐÅÏ¢
        /// </summary>
        /// <param name="guid">System.Guid guid</param>
        /// <returns>Model.DayOfManageInfo£¬Õý³£·µ»Ø¶ÔÏó£¬Òì³£·µ»Ønull</returns>
        public static Entity.DayOfManageEntity GetDayOfManageInfo(System.Guid guid)
        {
            // An empty key returns null without a lookup.
            if (guid == System.Guid.Empty) return null;
            return DAL.CRMManager.GetDayOfMangeInfo(guid);
        }
        
        //condition²éÑ¯ÐÝÏ¢ÏÂÕËÐÅÏ¢
        /// <summary>
        /// condition²éÑ¯ÐÝÏ¢ÏÂÕËÐÅÏ¢
        /// </summary>
        /// <param name="query">Arguments.DayOfManage.DayOfManageQuery query</param>
        /// <returns>Model.DayOfManageInfo£¬Õý³£·µ»Ø¶ÔÏó£¬Òì³£·µ»Ønull</returns>
        public static IList<Entity.DayOfManageEntity> SearchDayOfManage(DayOfManageQuery query)
        {
            // The range must be strictly increasing: an EndTime equal to or before StartTime
            // returns null without querying, and a null query throws NullReferenceException here.
            if (query.EndTime <= query.StartTime)
                return null;
            DataTable dt = DAL.CRMManager.SearchDayOfManage(query);
            // An empty result gives null, not an empty list.
            if (dt == null || dt.Rows.Count==0) return null;
            IList<Entity.DayOfManageEntity> entitys = new List<Entity.DayOfManageEntity>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Guid, ManageGuid, StartTime and EndTime are assigned through the DayOfManageInfo
                // cast, while ManageName is set on the entity itself; missing times fall back to a
                // fixed constructed date rather than DateTime.MinValue as in GetList.
                Entity.DayOfManageEntity info = new Entity.DayOfManageEntity();
                ((DayOfManageInfo)info).Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["Guid"] : System.Guid.Empty;
                ((DayOfManageInfo)info).ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (System.Guid)dt.Rows[i]["ManageGuid"] : System.Guid.Empty;
                info.ManageName = dt.Rows[i]["ManageName"] != DBNull.Value ? dt.Rows[i]["ManageName"].ToString() : string.Empty;
                ((DayOfManageInfo)info).StartTime = dt.Rows[i]["StartTime"] != DBNull.Value ? (System.DateTime)dt.Rows[i]["StartTime"] : new DateTime(1990, 1, 1);
                ((DayOfManageInfo)info).EndTime = dt.Rows[i]["EndTime"] != DBNull.Value ? (System.DateTime)dt.Rows[i]["EndTime"] : new DateTime(1990, 1, 1);
                entitys.Add(info);
            }
            return entitys;
        }

        //»ñÈ¡manageinfoÐÅÏ¢
        /// <summary>
        /// CRM»ñÈ¡manageÐÅÏ¢
        /// </summary>
        /// <param name="email">string emai</param>
        /// <returns>Model.ManageInfo£¬Õý³£·µ»Ø¶ÔÏó£¬Òì³£·µ»Ønull</returns>
        public static Model.ManageInfo GetCrmManageByEmail(string email)
        {
            // A null or empty email returns null without a lookup.
            if (string.IsNullOrEmpty(email)) return null;
            return DAL.CRMManager.GetCRMOrderManage(email);
        }
    }
}
