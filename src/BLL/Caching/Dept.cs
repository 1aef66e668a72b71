/*
 * Caches departments in memory, in two Hashtables keyed by department Guid: a flat table of
 * DeptInfo and a table of DeptNode built from it by DeptNode.Fill with an empty root code. The
 * constructor loads every department from the data layer, skipping duplicate Guids. Insert, Remove
 * and Update change only the flat table, then clear and rebuild the node table from GetList, which
 * keeps the two in step. RemoveAll empties both tables and leaves them usable, while Dispose sets
 * them to null, so any later call throws NullReferenceException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Model;
using Entity.Extend;

namespace BLL.Caching
{
    /// <summary>
    /// 工作部门缓存
    /// </summary>
    sealed internal class Dept
    {
        /// <summary>
        /// 用于缓存工作部门节点树结构
        /// </summary>
        private Hashtable cachenodedeptlist;

        /// <summary>
        /// 用于缓存工作部门
        /// </summary>
        private Hashtable cachedeptlist;

        /// <summary>
        /// 工作部门BLL类构造函数
        /// </summary>
        internal Dept()
        {
            // Both tables are wrapped with Hashtable.Synchronized, which locks each single call; a
            // clear-and-rebuild spans several calls.
            this.cachenodedeptlist = Hashtable.Synchronized(new Hashtable());
            this.cachedeptlist = Hashtable.Synchronized(new Hashtable());
            // The department query gets an empty condition table.
            System.Data.DataSet dset = DAL.SysUserManage.SelectDeptInfoList(new Hashtable());
            // With no dataset or table the constructor returns early, leaving both caches empty
            // but usable.
            if (dset == null || dset.Tables.Count <= 0) return;
            DataTable dt = dset.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DeptInfo model = new DeptInfo();
                model.DeptCode = dt.Rows[i]["DeptCode"] != DBNull.Value ? dt.Rows[i]["DeptCode"].ToString() : "";
                model.DeptName = dt.Rows[i]["DeptName"] != DBNull.Value ? dt.Rows[i]["DeptName"].ToString() : "";
                model.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : System.Guid.Empty; ;
                model.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                // On a repeated Guid the first row is kept and later ones are skipped; rows with a
                // null Guid all map to Guid.Empty, so only the first of them is cached.
                if (this.cachedeptlist.ContainsKey(model.Guid))
                {
                    continue;
                }
                this.cachedeptlist.Add(model.Guid, model); 
            }
            //释放空间
            dt.Dispose();
            dset.Dispose();
            // The node tree is built from the flat table just filled, so this must run after the
            // row loop; each node is keyed by its DeptInfo Guid, and a repeated Guid in the node
            // list would make Add throw ArgumentException.
            IList<DeptNode> nodelist = DeptNode.Fill("", GetList());
            for(int i=0;nodelist!=null&&i<nodelist.Count;i++)
                this.cachenodedeptlist.Add(((DeptInfo)nodelist[i]).Guid, nodelist[i]);
        }

        /// <summary>
        /// 获取部门缓存
        /// </summary>
        /// <returns></returns>
        internal IList<DeptInfo> GetList()
        {
            // Returns a new list copied from the table's values, in Hashtable order rather than
            // any sort order; the list is separate from the cache, but its items are the cached
            // objects.
            DeptInfo[] dest = new DeptInfo[this.cachedeptlist.Count];
            this.cachedeptlist.Values.CopyTo(dest, 0);
            IList<DeptInfo> sortinfolist = new List<DeptInfo>(dest);
            return sortinfolist;
        }

        /// <summary>
        /// 取得部门树型节点列表
        /// </summary>
        /// <returns></returns>
        internal IList<DeptNode> GetNodeList()
        {
            DeptNode[] dest = new DeptNode[this.cachenodedeptlist.Count];
            this.cachenodedeptlist.Values.CopyTo(dest, 0);
            IList<DeptNode> sortinfolist = new List<DeptNode>(dest);
            return sortinfolist;
        }
        /// <summary>
        /// 新增工作部门
        /// </summary>
        /// <param name="deptinfo"></param>
        /// <returns></returns>
        internal bool Insert(DeptInfo deptinfo)
        {
            // An existing Guid makes Insert return false and leaves both tables unchanged.
            if (this.cachedeptlist.ContainsKey(deptinfo.Guid)) return false;
            this.cachedeptlist.Add(deptinfo.Guid, deptinfo);
            //清除和重置
            this.cachenodedeptlist.Clear();
            IList<DeptNode> nodelist = DeptNode.Fill("", GetList());
            for (int i = 0; nodelist != null && i < nodelist.Count; i++)
                this.cachenodedeptlist.Add(((DeptInfo)nodelist[i]).Guid, nodelist[i]);
            return true;
        }

        /// <summary>
        /// 删除工作部门
        /// </summary>
        /// <param name="deptguid"></param>
        /// <returns></returns>
        internal bool Remove(Guid deptguid)
        {
            // An unknown Guid returns false and skips the rebuild.
            if (!this.cachedeptlist.ContainsKey(deptguid)) return false;
            this.cachedeptlist.Remove(deptguid);
            //清除和重置
            this.cachenodedeptlist.Clear();
            IList<DeptNode> nodelist = DeptNode.Fill("", GetList());
            for (int i = 0; nodelist != null && i < nodelist.Count; i++)
                this.cachenodedeptlist.Add(((DeptInfo)nodelist[i]).Guid, nodelist[i]);
            return true;
        }

        /// <summary>
        /// 更新工作部门
        /// </summary>
        /// <param name="deptinfo"></param>
        /// <returns></returns>
        internal bool Update(DeptInfo deptinfo)
        {
            // The stored object is replaced whole, then the node table is rebuilt so it reflects
            // the new values.
            if (!this.cachedeptlist.ContainsKey(deptinfo.Guid)) return false;
            this.cachedeptlist[deptinfo.Guid]=deptinfo;
            //清除和重置
            this.cachenodedeptlist.Clear();
            IList<DeptNode> nodelist = DeptNode.Fill("", GetList());
            for (int i = 0; nodelist != null && i < nodelist.Count; i++)
                this.cachenodedeptlist.Add(((DeptInfo)nodelist[i]).Guid, nodelist[i]);
            return true;
        }

        /// <summary>
        /// 清除所有工作部门
        /// </summary>
        /// <returns></returns>
        internal bool RemoveAll()
        {
            // Both tables are emptied but kept, so the cache can be refilled through Insert.
            this.cachedeptlist.Clear();
            this.cachenodedeptlist.Clear();
            return true;
        }

        /// <summary>
        /// 释放工作部门
        /// </summary>
        internal void Dispose()
        {
            this.cachedeptlist.Clear();
            this.cachenodedeptlist.Clear();
            // After this every method, including GetList, throws NullReferenceException.
            this.cachedeptlist = null;
            this.cachenodedeptlist = null;
        }
    }
}
