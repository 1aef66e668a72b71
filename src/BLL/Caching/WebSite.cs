/*
 * Holds an in-memory table of website records keyed by Guid, filled once from the database when
 * the object is built. After that the table changes only through Insert, Update, Remove and
 * RemoveAll, which work on memory alone and never write to the database. Each of these returns a
 * bool that reports whether the key test passed. Dispose clears the table and drops it, so it must
 * be the last call made on an instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DALFactory;
using System.Data;

namespace BLL.Caching
{
    /// <summary>
    /// 网站管理缓存
    /// </summary>
    internal sealed class WebSite
    {
        /// <summary>
        /// Maps each website Guid to its WebSiteInfo. The Synchronized wrapper locks each single
        /// read or write made from several threads.
        /// </summary>
        private Hashtable cache;

        #region 初始
        
        /// <summary>
        /// 初始化
        /// </summary>
        internal WebSite()
        {

            //用于缓存
            cache = System.Collections.Hashtable.Synchronized(new Hashtable());


            // An empty parameter table is passed, so this query carries no filter.
            Hashtable parameter = new Hashtable();
            DataSet ds = DAL.SysWebsiteBase.SelectWebSiteInfoList(parameter);

            //检测检索结果数
            if (ds == null || ds.Tables.Count <= 0)
                return;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.WebSiteInfo m_WebSiteInfo = new Model.WebSiteInfo();
                // A null Guid column becomes Guid.Empty, so all such rows share one key and only
                // the first of them is kept.
                m_WebSiteInfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                
                //去掉重复记录
                if (cache.ContainsKey(m_WebSiteInfo.Guid))
                    continue;

                m_WebSiteInfo.GuidManage = dt.Rows[i]["GuidManage"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidManage"] : Guid.Empty;
                m_WebSiteInfo.SiteDomain = dt.Rows[i]["SiteDomain"] != DBNull.Value ? dt.Rows[i]["SiteDomain"].ToString() : "";
                m_WebSiteInfo.SiteMark = dt.Rows[i]["SiteMark"] != DBNull.Value ? dt.Rows[i]["SiteMark"].ToString() : "";
                m_WebSiteInfo.SiteMoney = dt.Rows[i]["SiteMoney"] != DBNull.Value ? dt.Rows[i]["SiteMoney"].ToString() : "";
                m_WebSiteInfo.SiteName = dt.Rows[i]["SiteName"] != DBNull.Value ? dt.Rows[i]["SiteName"].ToString() : "";
                m_WebSiteInfo.SiteStatus = dt.Rows[i]["SiteStatus"] != DBNull.Value ? (int)dt.Rows[i]["SiteStatus"] : 0;
                m_WebSiteInfo.SiteType = dt.Rows[i]["SiteType"] != DBNull.Value ? (int)dt.Rows[i]["SiteType"] : 0;
                // Hashtable.Add throws on a duplicate key, and the ContainsKey test above prevents
                // that. The first row read for a Guid wins.
                cache.Add(m_WebSiteInfo.Guid, m_WebSiteInfo);
            }
            dt.Dispose();
            ds.Dispose();
           
        } 
        #endregion

        #region 方法
        
        /// <summary>
        /// 获取网站列表
        /// </summary>
        /// <returns></returns>
        internal IList<Model.WebSiteInfo> GetList()
        {
            // The array is sized to the current count before the values are copied in. Item order
            // follows the hashtable and is not stable. The list is new, so adding to it or
            // removing from it leaves the cache unchanged.
            Model.WebSiteInfo[] webinfoar = new Model.WebSiteInfo[cache.Count];
            cache.Values.CopyTo(webinfoar, 0);
            return new List<Model.WebSiteInfo>(webinfoar);
        }


        
        /// <summary>
        /// 插入一个新网站
        /// </summary>
        /// <param name="websiteinfo"></param>
        internal bool Insert(Model.WebSiteInfo websiteinfo)
        {
            // When the Guid is already cached this returns false and keeps the existing entry.
            // Nothing is overwritten.
            if (cache.ContainsKey(websiteinfo.Guid))
                return false;

            cache.Add(websiteinfo.Guid, websiteinfo);

            return true;
        }

        /// <summary>
        /// 删除指定网站
        /// </summary>
        /// <param name="websiteguid"></param>
        internal bool Remove(Guid websiteguid)
        {
            if (!cache.ContainsKey(websiteguid))
                return false;
            cache.Remove(websiteguid);

            return true;
        }

        /// <summary>
        /// 修改网站
        /// </summary>
        /// <param name="websiteinfo"></param>
        internal bool Update(Model.WebSiteInfo websiteinfo)
        {
            if (!cache.ContainsKey(websiteinfo.Guid))
                return false;

            // Replaces the whole cached object for a known Guid. An unknown Guid is refused rather
            // than added, which is how this differs from Insert.
            cache[websiteinfo.Guid] = websiteinfo;
            
            return true;
        }

        /// <summary>
        /// 删除所有
        /// </summary>
        internal bool RemoveAll()
        {
            cache.Clear();
            return true;
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放
        /// </summary>
        internal void Dispose()
        {
            cache.Clear();
            // Any method called after this would dereference a null table.
            cache = null;
        }

        #endregion
    }
}
