/*
 * RoomInfo wraps DealerInfoManage for dealer records. Add first builds a hashtable of the dealer's
 * non-empty identifying fields and asks UserValidate whether any clash with existing dealers, and
 * only inserts when the answer is "0", returning a message string in every case. Select copies
 * rows of the first result table into DealerInfo objects with defaults for DBNull, then disposes
 * the table and dataset. Delete, Edit and GetStockCollect pass their arguments through and return
 * the data layer's result.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using Model;
using static BLL.DAL;

namespace BLL.Sys
{
    //经销商管理API
    /// <summary>
    /// 经销商管理API
    /// </summary>
    public class RoomInfo
    {
        // 添加方法
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="args">Model.DealerInfo</param>
        /// <returns>string</returns>
        public static string Add(Model.DealerInfo args)
        {
            // A null dealer returns an empty string rather than one of the messages below.
            if (args == null)
                return "";

            // Only fields that are non-null and non-empty are added, so blank fields are never
            // checked for duplicates.
            Hashtable ht = new Hashtable();

            if (args.Username != null && args.Username != string.Empty)
                ht.Add(ARule.DealerInfo.Username, args.Username);
            if (args.Fullname != null && args.Fullname != string.Empty)
                ht.Add(ARule.DealerInfo.Fullname, args.Fullname);
            if (args.Email != null && args.Email != string.Empty)
                ht.Add(ARule.DealerInfo.Email, args.Email);
            if (args.AccountCode != null && args.AccountCode != string.Empty)
                ht.Add(ARule.DealerInfo.AccountCode, args.AccountCode);
            if (args.MSNQQ != null && args.MSNQQ != string.Empty)
                ht.Add(ARule.DealerInfo.MSNQQ, args.MSNQQ);
            if (args.LinkMan != null && args.LinkMan != string.Empty)
                ht.Add(ARule.DealerInfo.LinkMan, args.LinkMan);

            // UserValidate must return a non-null string; "0" means no clash, and any other value
            // is quoted into the failure message, e.g. "abc" gives "保存失败,'abc'已经存在！".
            string clash = DealerInfoManage.UserValidate(ht);

            if (clash.Equals("0"))
            {
                // The insert receives the whole DealerInfo, not the hashtable used for validation.
                if (DealerInfoManage.Add(args))
                {
                    return "增加成功！！";
                }
                else
                    return "保存失败！！";
            }
            else
                return "保存失败,'" + clash + "'已经存在！";
        }

        // 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="guid">Guid</param>
        /// <returns>bool</returns>
        public static bool Delete(Guid guid)
        {
            // Passes the Guid straight through; no empty-Guid check is made here.
            return DealerInfoManage.Delete(guid);
        }

        // 编辑
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="ht">Hashtable</param>
        /// <returns>bool</returns>
        public static bool Edit(Hashtable ht)
        {
            // The hashtable holds the edited fields and is passed through unchanged.
            return DealerInfoManage.Edit(ht);
        }

        // 查询
        /// <summary>
        /// 查询Search
        /// </summary>
        /// <param name="ht">Hashtable</param>
        /// <returns>IList(Model.DealerInfo)</returns>
        public static IList<Model.DealerInfo> Select(Hashtable ht)
        {
            IList<DealerInfo> list = new List<DealerInfo>();

            // The dataset must be non-null and contain at least one table; only Tables[0] is read,
            // and an empty table gives an empty list.
            DataSet ds = DealerInfoManage.Select(ht);

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DealerInfo item = new DealerInfo();
                // DBNull falls back to Guid.Empty, "", DateTime.MinValue or 0; the (Guid), (int)
                // and (DateTime) casts are unboxing conversions, so each column must hold exactly
                // that type.
                item.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                item.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                item.Username = dt.Rows[i]["Username"] != DBNull.Value ? dt.Rows[i]["Username"].ToString() : "";
                item.Password = dt.Rows[i]["Password"] != DBNull.Value ? dt.Rows[i]["Password"].ToString() : "";
                item.Fullname = dt.Rows[i]["Fullname"] != DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                // The column is looked up by the name spelled exactly as here; a name the table
                // lacks makes the DataRow indexer throw ArgumentException.
                item.lastLogiinIp = dt.Rows[i]["lastLogiinIp"] != DBNull.Value ? dt.Rows[i]["lastLogiinIp"].ToString() : "";
                item.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                item.lastLoginTime = dt.Rows[i]["lastLoginTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["lastLoginTime"] : DateTime.MinValue;
                // Status, LoginCount, UserType and Integral are all unboxed as int, so each of
                // these columns must hold a 32-bit integer.
                item.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                item.UserLevel = dt.Rows[i]["UserLevel"] != DBNull.Value ? dt.Rows[i]["UserLevel"].ToString() : "";
                item.LoginCount = dt.Rows[i]["LoginCount"] != DBNull.Value ? (int)dt.Rows[i]["LoginCount"] : 0;
                item.UserType = dt.Rows[i]["UserType"] != DBNull.Value ? (int)dt.Rows[i]["UserType"] : 0;
                item.Integral = dt.Rows[i]["Integral"] != DBNull.Value ? (int)dt.Rows[i]["Integral"] : 0;
                item.FeastDay = dt.Rows[i]["FeastDay"] != DBNull.Value ? (DateTime)dt.Rows[i]["FeastDay"] : DateTime.MinValue;
                item.BirthdayTime = dt.Rows[i]["BirthdayTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["BirthdayTime"] : DateTime.MinValue;
                item.LinkMan = dt.Rows[i]["LinkMan"] != DBNull.Value ? dt.Rows[i]["LinkMan"].ToString() : "";
                item.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                item.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                item.MSNQQ = dt.Rows[i]["MSNQQ"] != DBNull.Value ? dt.Rows[i]["MSNQQ"].ToString() : "";
                item.ZipCode = dt.Rows[i]["ZipCode"] != DBNull.Value ? dt.Rows[i]["ZipCode"].ToString() : "";
                item.Province = dt.Rows[i]["Province"] != DBNull.Value ? dt.Rows[i]["Province"].ToString() : "";
                item.City = dt.Rows[i]["City"] != DBNull.Value ? dt.Rows[i]["City"].ToString() : "";
                item.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                item.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : "";
                item.AccountBand = dt.Rows[i]["AccountBand"] != DBNull.Value ? dt.Rows[i]["AccountBand"].ToString() : "";
                item.AccountCode = dt.Rows[i]["AccountCode"] != DBNull.Value ? dt.Rows[i]["AccountCode"].ToString() : "";
                item.CommanyName = dt.Rows[i]["CommanyName"] != DBNull.Value ? dt.Rows[i]["CommanyName"].ToString() : "";
                item.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                item.Address = dt.Rows[i]["Address"] != DBNull.Value ? dt.Rows[i]["Address"].ToString() : "";
                item.Booker = dt.Rows[i]["Booker"] != DBNull.Value ? dt.Rows[i]["Booker"].ToString() : "";
                item.Country = dt.Rows[i]["Country"] != DBNull.Value ? dt.Rows[i]["Country"].ToString() : "";


                list.Add(item);
            }
            // Values have already been copied into the DealerInfo objects, so the table and
            // dataset can be disposed before the list is returned.
            dt.Dispose();
            ds.Dispose();
            return list;
        }


        /// <summary>
        /// 获取指定经销商的每日产品出售信息集
        /// </summary> 
        public static DataTable GetStockCollect(Dictionary<string, object> d)
        {
            // Returns the data layer's table unchanged; the dictionary carries the query
            // arguments.
            return DealerInfoManage.GetStockCollect(d);
        }
    }
}
