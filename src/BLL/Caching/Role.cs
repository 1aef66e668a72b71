/*
 * Keeps an in-memory copy of the role rows returned by SysUserManage.SelectRoleInfoList, keyed by
 * role Guid and read once in the constructor. Insert, Update, Remove and RemoveAll change only
 * this copy, not the data source. Dispose clears and drops the table, after which the instance can
 * no longer be used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Model;
using static BLL.DAL;



namespace BLL.Caching
{
    internal sealed class Role
    {
        private Hashtable cache;

        internal Role()
        {
            cache = Hashtable.Synchronized(new Hashtable());
            DataSet ds = SysUserManage.SelectRoleInfoList(new Hashtable());
            if (ds == null || ds.Tables.Count <= 0)
            {
                return;
            }
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                RoleInfo model = new RoleInfo();
                // DBNull columns become Guid.Empty, an empty string or 0.
                model.Guid = ((dt.Rows[i]["Guid"] != DBNull.Value) ? ((Guid)dt.Rows[i]["Guid"]) : Guid.Empty);
                model.GuidDept = ((dt.Rows[i]["GuidDept"] != DBNull.Value) ? ((Guid)dt.Rows[i]["GuidDept"]) : Guid.Empty);
                model.RoleName = ((dt.Rows[i]["RoleName"] != DBNull.Value) ? dt.Rows[i]["RoleName"].ToString() : "");
                model.Status = ((dt.Rows[i]["Status"] != DBNull.Value) ? ((int)dt.Rows[i]["Status"]) : 0);
                // When rows share a Guid only the first is kept, so all rows with a null Guid
                // collapse into one Guid.Empty entry.
                if (!cache.ContainsKey(model.Guid))
                {
                    cache.Add(key: model.Guid, value: model);
                    continue;
                }
            }
            dt.Dispose();
            ds.Dispose();
        }

        internal IList<RoleInfo> GetList()
        {
            // A snapshot in Hashtable enumeration order, not load order; the list is new, so
            // changing it leaves the cache as it was.
            RoleInfo[] roleinfolist = new RoleInfo[this.cache.Count];
            this.cache.Values.CopyTo(roleinfolist, 0);
            return new List<RoleInfo>(roleinfolist);
        }

        /// <summary>
        /// Insert, Update and Remove return false rather than throw: Insert when the Guid is
        /// already cached, the others when it is not.
        /// </summary>
        internal bool Insert(RoleInfo roleinfo)
        {
            if (this.cache.ContainsKey(roleinfo.Guid))
            {
                return false;
            }
            this.cache.Add(key: roleinfo.Guid, value: roleinfo);
            return true;
        }

        internal bool Remove(Guid roleguid)
        {
            if (!this.cache.ContainsKey(roleguid))
            {
                return false;
            }
            this.cache.Remove(roleguid);
            return true;
        }

        internal bool Update(RoleInfo roleinfo)
        {
            if (!this.cache.ContainsKey(roleinfo.Guid))
            {
                return false;
            }
            this.cache[roleinfo.Guid] = roleinfo;
            return true;
        }

        internal bool RemoveAll()
        {
            this.cache.Clear();
            return true;
        }

        internal void Dispose()
        {
            this.cache.Clear();
            this.cache = null;
        }
    }
}
