/*
 * Looks up localized text, image paths, messages, link targets and link text by key and language
 * through stored procedures called with csRequest.Save_DS. When no row is found it falls back to
 * the key itself, or to an error-page URL for links. Each kind of lookup has its own
 * ConcurrentDictionary, held in the ASP.NET cache under a fixed name and keyed by key plus
 * language. A dictionary is filled on the first miss under that kind's own lock and is dropped and
 * recreated empty after minutesToCache minutes. The get* helpers pass the current thread's UI
 * culture name as the language, and an app setting can turn caching off.
 */
using System;
using System.Configuration;
using System.Web;
using System.Data;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using Websharp.Base;

namespace BLL.CS
{
    public class csLanguageLib
    {
        public csLanguageLib()
        {
        }

        #region " Parameters Definition "
        /// <summary>
        /// These five names are the ASP.NET cache entry names, one for each lookup kind.
        /// </summary>
        private static string languageStringCache = "languageStringCacheName";
        private static string imageUrlCache = "imageUrlCache";
        private static string messageStringCache = "messageStringCache";
        private static string linkUrlCache = "linkUrlCache";
        private static string linkTextCache = "linkTextCache";
        /// <summary>
        /// obj guards creation of the dictionaries in GetCache, and obj1 to obj5 each guard the
        /// fills of one kind, so a slow lookup of one kind does not block the others.
        /// </summary>
        private static object obj = new object();
        private static object obj1 = new object();
        private static object obj2 = new object();
        private static object obj3 = new object();
        private static object obj4 = new object();
        private static object obj5 = new object();
        /// <summary>
        /// When this app setting is absent, caching is on; it is read again on every lookup.
        /// </summary>
        private static string appSettingKey = "EnableConfigurationCache";
        /// <summary>
        /// This is an absolute expiry counted from the moment a dictionary is created, not from its
        /// last use.
        /// </summary>
        private static int minutesToCache = 10;
        #endregion

        #region " Public Properties "
        /// <summary>
        /// The cache key joins key and language with no separator, so "Title" and "en-US" give
        /// "Titleen-US".
        /// </summary>
        public static string get_LanguageString(string stringKey, string stringLanguage)
        {
            if (EnableCache())
            {
                var cache = GetCache(languageStringCache);
                string key = stringKey + stringLanguage;
                // The check outside the lock lets cached hits skip locking. Writers add only under
                // obj1; the dictionary is a ConcurrentDictionary, so readers here may run without
                // the lock while another thread is adding.
                if (!cache.ContainsKey(key))
                {
                    lock (obj1)
                    {
                        if (!cache.ContainsKey(key))
                        {
                            string val = InnerGetLanguageString(stringKey, stringLanguage);
                            // This repeats the check just above under the same lock; with it in
                            // place, cache.TryAdd is never called for a key already present.
                            if (!cache.ContainsKey(key))
                            {
                                cache.TryAdd(key, val);
                            }
                            return val;
                        }
                    }
                }

                // Reached when the key was already present before the lock, or when another thread
                // added it while this one waited for obj1.
                return cache[key];
            }
            else
                return InnerGetLanguageString(stringKey, stringLanguage);
        }

        /// <summary>
        /// This uses the same double-checked pattern as get_LanguageString, against the image cache
        /// with obj2 and InnerGetImageUrl as the source.
        /// </summary>
        public static string get_ImangeUrl(string stringKey, string stringLanguage)
        {
            if (EnableCache())
            {
                var cache = GetCache(imageUrlCache);
                string key = stringKey + stringLanguage;
                if (!cache.ContainsKey(key))
                {
                    lock (obj2)
                    {
                        if (!cache.ContainsKey(key))
                        {
                            string val = InnerGetImageUrl(stringKey, stringLanguage);
                            if (!cache.ContainsKey(key))
                            {
                                cache.TryAdd(key, val);
                            }
                            return val;
                        }
                    }
                }

                return cache[key];
            }
            else
                return InnerGetImageUrl(stringKey, stringLanguage);
        }

        /// <summary>
        /// This uses the same pattern with the message cache, obj3 and InnerGetMessageString.
        /// </summary>
        public static string get_MessageString(string stringKey, string stringLanguage)
        {
            if (EnableCache())
            {
                var cache = GetCache(messageStringCache);
                string key = stringKey + stringLanguage;
                if (!cache.ContainsKey(key))
                {
                    lock (obj3)
                    {
                        if (!cache.ContainsKey(key))
                        {
                            string val = InnerGetMessageString(stringKey, stringLanguage);
                            if (!cache.ContainsKey(key))
                            {
                                cache.TryAdd(key, val);
                            }
                            return val;
                        }
                    }
                }

                return cache[key];
            }
            else
                return InnerGetMessageString(stringKey, stringLanguage);
        }

        /// <summary>
        /// This uses the same pattern with the link URL cache and obj4, so the cached value is the
        /// finished URL or javascript call built by InnerGetLinkUrl.
        /// </summary>
        public static string get_LinkUrl(string stringKey, string stringLanguage)
        {
            if (EnableCache())
            {
                var cache = GetCache(linkUrlCache);
                string key = stringKey + stringLanguage;
                if (!cache.ContainsKey(key))
                {
                    lock (obj4)
                    {
                        if (!cache.ContainsKey(key))
                        {
                            string val = InnerGetLinkUrl(stringKey, stringLanguage);
                            if (!cache.ContainsKey(key))
                            {
                                cache.TryAdd(key, val);
                            }
                            return val;
                        }
                    }
                }

                return cache[key];
            }
            else
                return InnerGetLinkUrl(stringKey, stringLanguage);
        }
        /// <summary>
        /// This uses the same pattern with the link text cache and obj5.
        /// </summary>
        public static string get_LinkText(string stringKey, string stringLanguage)
        {
            if (EnableCache())
            {
                var cache = GetCache(linkTextCache);
                string key = stringKey + stringLanguage;
                if (!cache.ContainsKey(key))
                {
                    lock (obj5)
                    {
                        if (!cache.ContainsKey(key))
                        {
                            string val = InnerGetLinkText(stringKey, stringLanguage);
                            if (!cache.ContainsKey(key))
                            {
                                cache.TryAdd(key, val);
                            }
                            return val;
                        }
                    }
                }

                return cache[key];
            }
            else
                return InnerGetLinkText(stringKey, stringLanguage);
        }

        /// <summary>
        /// This method is used to get language string by key.
        /// </summary>
        public static string getString(string stringKey)
        {
            // The language is CurrentUICulture.Name, so a thread whose UI culture is zh-CN looks
            // up key plus "zh-CN".
            return get_LanguageString(stringKey, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// This method is used to get language imageHyperLinkUrl by key.
        /// </summary>
        public static string getImageUrl(string stringKey)
        {
            return get_ImangeUrl(stringKey, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// This method is used to get language Message by key.
        /// </summary>
        public static string getMessage(string messageID)
        {
            return get_MessageString(messageID, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// This method is used to get language linkurl by key.
        /// </summary>
        public static string getLinkUrl(string stringKey)
        {
            return get_LinkUrl(stringKey, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// This method is used to get language linkText by key.
        /// </summary>
        public static string getLinkText(string stringKey)
        {
            return get_LinkText(stringKey, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }
        #endregion

        #region " Private Methods "
        /// <summary>
        /// Calls estringlibsel_sp with trantype ONE and returns the first row's stringholder, or
        /// the key itself when no row comes back. The missing value is therefore cached as the key.
        /// </summary>
        private static string InnerGetLanguageString(string stringKey, string stringLanguage)
        {
            string result;
            QueryParameterCollection SQLParams = new SQLParam().SQLParams;
            SQLParams.Add("@trantype", "ONE");
            SQLParams.Add("@stringkey", stringKey);
            SQLParams.Add("@stringlanguage", stringLanguage);
            DataSet ds = new csRequest().Save_DS("estringlibsel_sp", SQLParams);

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0]["stringholder"].ToString();
            }
            else
                result = stringKey;

            return result;
        }

        /// <summary>
        /// This works like InnerGetLanguageString but reads ImagePath from eImagelibsel_sp.
        /// </summary>
        private static string InnerGetImageUrl(string stringKey, string stringLanguage)
        {
            string result;
            QueryParameterCollection SQLParams = new SQLParam().SQLParams;
            SQLParams.Add("@trantype", "ONE");
            SQLParams.Add("@stringkey", stringKey);
            SQLParams.Add("@stringlanguage", stringLanguage);
            DataSet ds = new csRequest().Save_DS("eImagelibsel_sp", SQLParams);

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0]["ImagePath"].ToString();
            }
            else
                result = stringKey;

            return result;

        }

        /// <summary>
        /// This works like InnerGetLanguageString but reads Description from eMessageLibsel_sp.
        /// </summary>
        private static string InnerGetMessageString(string stringKey, string stringLanguage)
        {
            string result;
            QueryParameterCollection SQLParams = new SQLParam().SQLParams;
            SQLParams.Add("@trantype", "ONE");
            SQLParams.Add("@stringkey", stringKey);
            SQLParams.Add("@stringlanguage", stringLanguage);
            DataSet ds = new csRequest().Save_DS("eMessageLibsel_sp", SQLParams);

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0]["Description"].ToString();
            }
            else
                result = stringKey;

            return result;
        }

        private static string InnerGetLinkUrl(string stringKey, string stringLanguage)
        {
            string result;
            QueryParameterCollection SQLParams = new SQLParam().SQLParams;
            SQLParams.Add("@trantype", "ONE");
            SQLParams.Add("@stringkey", stringKey);
            SQLParams.Add("@stringlanguage", stringLanguage);
            DataSet ds = new csRequest().Save_DS("eLnkurllibsel_sp", SQLParams);

            // This popup to the error page is returned when the row has an empty stringurl or an
            // OpenWintype other than _blank or _pop.
            string DefaultUrl = "javascript:openNewWin('../cs/ErrorPage.aspx?Error=Url_not_exist&type=1','Url_not_exist','500','300')";
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                string Openintype = ds.Tables[0].Rows[0]["OpenWintype"].ToString();
                string lnkurl = ds.Tables[0].Rows[0]["stringurl"].ToString();
                if (lnkurl == null || lnkurl == string.Empty)
                    return DefaultUrl;

                string width = ds.Tables[0].Rows[0]["Width"].ToString();
                string height = ds.Tables[0].Rows[0]["Height"].ToString();
                string stringHolder = ds.Tables[0].Rows[0]["stringHolder"].ToString();

                // _blank returns the URL as is. _pop builds a call with the URL, key,
                // stringHolder, width and height, so "a.aspx", "K", "Help", "500", "300" gives
                // javascript:openNewWinWithTitle('a.aspx','K','Help','500','300').
                switch (Openintype)
                {
                    case "_blank":
                        result = lnkurl;
                        break;
                    case "_pop":
                        result = "javascript:openNewWinWithTitle('" + lnkurl + "','" + stringKey + "','" + stringHolder + "','" + width + "','" + height + "')";
                        break;
                    default:
                        result = DefaultUrl;
                        break;
                }
            }
            else
            {
                // When no row is found, the result is a plain relative error-page URL naming the
                // key, so key Home gives ../cs/ErrorPage.aspx?Error=Home_not_exist&type=3.
                result = "../cs/ErrorPage.aspx?Error=" + stringKey + "_not_exist&type=3";
            }

            return result;
        }

        /// <summary>
        /// This reads the same eLnkurllibsel_sp row as InnerGetLinkUrl, taking its stringHolder as
        /// the link text, or the key when no row is found.
        /// </summary>
        private static string InnerGetLinkText(string stringKey, string stringLanguage)
        {
            string result;
            QueryParameterCollection SQLParams = new SQLParam().SQLParams;
            SQLParams.Add("@trantype", "ONE");
            SQLParams.Add("@stringkey", stringKey);
            SQLParams.Add("@stringlanguage", stringLanguage);
            DataSet ds = new csRequest().Save_DS("eLnkurllibsel_sp", SQLParams);

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                string linktxt = ds.Tables[0].Rows[0]["stringHolder"].ToString();
                result = linktxt;
            }
            else
            {
                result = stringKey;
            }

            return result;
        }
        #endregion
        #region " method "

        /// <summary>
        /// Creates the named dictionary in HttpContext.Current.Cache with a double-checked lock on
        /// obj, so it needs a current HTTP request. NotRemovable keeps memory pressure from
        /// evicting the entry, but the absolute expiry still removes it, and the next call then
        /// creates a new empty dictionary.
        /// </summary>
        private static ConcurrentDictionary<string, string> GetCache(string cacheName)
        {
            if (HttpContext.Current.Cache[cacheName] == null)
            {
                lock (obj)
                {
                    if (HttpContext.Current.Cache[cacheName] == null)
                    {
                        HttpContext.Current.Cache.Add(cacheName, new ConcurrentDictionary<string, string>(), null, DateTime.Now.AddMinutes(minutesToCache), TimeSpan.Zero, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                    }
                }
            }

            return HttpContext.Current.Cache[cacheName] as ConcurrentDictionary<string, string>;
        }

        /// <summary>
        /// Boolean.TryParse writes false when it fails, so any setting value other than true or
        /// false in any case, such as "yes", disables caching.
        /// </summary>
        private static bool EnableCache()
        {
            bool bln = true;
            if (ConfigurationManager.AppSettings[appSettingKey] != null)
            {
                Boolean.TryParse(ConfigurationManager.AppSettings[appSettingKey], out bln);
            }

            return bln;
        }
        #endregion
    }
}
