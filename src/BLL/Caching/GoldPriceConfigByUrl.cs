/*
 * An in-memory, synchronized cache of sale gold price configurations, keyed by each config's Id.
 * The constructor loads every row returned by the price-config query and fills each config from
 * it. GetArray returns a snapshot array. Save replaces the whole group that shares the first
 * supplied item's Guid. Remove drops a group by Guid. After Dispose the table is null, so the
 * instance must not be used again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using static BLL.DAL;
using Model;
using System.Data;

namespace BLL.Caching
{
    sealed class GoldPriceConfigByUrl
    {
        private Hashtable cache;
        internal GoldPriceConfigByUrl()
        {
            DataSet ds = SaleProductPrice.PriceConfigGet(new List<string> { });
            // The table is created before the empty-result check, so the cache exists, possibly
            // empty, even when the query returns nothing.
            cache = Hashtable.Synchronized(new Hashtable());
            //查出倍数价格范围
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.SaleGoldPriceConfig temp = null;
                if (dt.Columns.Contains("item_id"))
                    temp = new Model.SaleGoldPriceConfig(long.Parse("0" + dt.Rows[i]["item_id"]));
                else temp = new Model.SaleGoldPriceConfig();
                // Concatenating with string.Empty turns DBNull into an empty string instead of
                // throwing.
                temp.Expression = dt.Rows[i]["Expression"] + string.Empty;
                try
                {
                    // If Flag cannot be parsed, the error is swallowed and Flags keeps its default
                    // value.
                    temp.Flags = int.Parse("0" + dt.Rows[i]["Flag"]);
                }
                catch { }
                temp.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                temp.Name = dt.Rows[i]["Name"] + string.Empty;
                temp.NoExpression = dt.Rows[i]["NoExpression"] + string.Empty;
                temp.Value = decimal.Parse("0" + dt.Rows[i]["PriceRate"]);
                temp.Remark = dt.Rows[i]["Remark"] + string.Empty;
                temp.WebSiteMark = dt.Rows[i]["WebSiteMark"] + string.Empty;
                temp.GameServerCode = dt.Rows[i]["Gameservercode"] + string.Empty;
                if (dt.Columns.Contains("Priority"))
                    temp.Priority = int.Parse("0" + dt.Rows[i]["Priority"]);
                // When rows share an Id, the later row overwrites the earlier one.
                cache[temp.Id] = temp;
            }
            dt.Dispose();
            ds.Dispose();
        }

        public SaleGoldPriceConfig[] GetArray()
        {
            // Copying under the lock gives the caller an array whose length matches the entries
            // copied.
            lock (cache)
            {
                SaleGoldPriceConfig[] configs = new SaleGoldPriceConfig[cache.Count];
                cache.Values.CopyTo(configs, 0);
                return configs;
            }
        }

        public int Save(List<SaleGoldPriceConfig> list)
        {
            // -1 marks a null or empty input, as distinct from a count of zero.
            if (list == null || list.Count == 0) return -1;
            List<long> remove = new List<long>();
            lock (cache)
            {
                // Keys are collected first and removed after the loop, because changing a
                // Hashtable while enumerating it throws.
                foreach (long key in cache.Keys)
                {
                    SaleGoldPriceConfig temp = cache[key] as SaleGoldPriceConfig;
                    // Only the first item's Guid picks the group to replace; entries that are not
                    // SaleGoldPriceConfig are dropped too.
                    if (temp == null || temp.Guid == list[0].Guid)
                        remove.Add(key);
                }
                foreach (long key in remove)
                    cache.Remove(key);
                foreach (SaleGoldPriceConfig model in list)
                    cache[model.Id] = model;
            }
            // Counts removals plus insertions; for example, 3 old entries replaced by 2 new ones
            // returns 5.
            return remove.Count + list.Count;
        }

        public int Remove(Guid guid)
        {
            List<long> remove = new List<long>();
            lock (cache)
            {
                foreach (long key in cache.Keys)
                {
                    SaleGoldPriceConfig temp = cache[key] as SaleGoldPriceConfig;
                    if (temp == null || temp.Guid == guid)
                        remove.Add(key);
                }
                foreach (long key in remove)
                    cache.Remove(key);
            }
            return remove.Count;
        }

        public bool RemoveAll()
        {
            lock (cache)
            {
                cache.Clear();
            }
            return true;
        }


        public void Dispose()
        {
            // This runs without the lock, and afterwards every other method fails on the null
            // table.
            cache.Clear();
            cache = null;
        }
    }
}
