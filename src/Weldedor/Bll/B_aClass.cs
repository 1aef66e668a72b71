/*
 * Business layer for site columns (classes). Beside CRUD calls forwarded to a D_aClass field, it
 * turns the flat class table, where each row has ClassID and ParentID, into tree-shaped output.
 * The outputs are an indented DropDownList, an HTML-prefixed table for the admin tree, a
 * navigation Menu and a TreeView, a comma list of a class and all its descendants, and a
 * breadcrumb of links. Each walk filters a DataView by ParentID and recurses depth-first, so the
 * rows must form a true tree. A parent loop would recurse without end.
 */
using System.Collections;
using System.Data;
using Weldedor.DAL;
using System.Web.UI.WebControls;
using Weldedor.Model;
using System;
namespace Weldedor.Bll
{
    /// <summary>
    /// 栏目管理 通过调用DAL层完成基本功能
    /// 管理一类ＢＬＬ数据。
    /// </summary>
    public class B_aClass
    {
        /// <summary>
        /// Created per instance and used by every data-reading method.
        /// </summary>
        D_aClass da = new D_aClass();
        #region 增删改查操作
        public DataTable GetClassDataTable()
        {
            return da.GetClassDataTable();
        }
        public DataTable GetTitleCss()
        {
            return da.GetTitleCss();
        }
        public Weldedor.Model.T_aClass GetObject(string ClassID)
        {
            return da.GetClassObject(ClassID);
        }
        public string GetClassName(string ClassID)
        {
            return da.GetClassName(ClassID);
        }
        /// <summary>
        /// Inverted: true means the count is zero, so the name is unused.
        /// </summary>
        public bool check(string ClassName)
        {
            if (da.check(ClassName) > 0)
            {
                return false;
            }
            else return true;
        }
        /// <summary>
        /// Same rule, with ClassID also handed to the count.
        /// </summary>
        public bool check(string ClassName, string ClassID)
        {
            if (da.check(ClassName, ClassID) > 0)
            {
                return false;
            }
            else return true;
        }
        public bool UpdateClass(string[] Msg, string ClassID)
        {
            return da.UpdateClass(Msg, ClassID);
        }
        public bool CreateClass(string[] Msg)
        {
            return da.addaClass(Msg);
        }
        public void Delete(string ClassID)
        {

            da.delete(ClassID);
        }
        /// <summary>
        /// True when the data layer's count for this class is above zero.
        /// </summary>
        public bool IsAddNews(string ClassID)
        {
            if (da.IsAddNews(ClassID) > 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 取得栏目树信息
        /// <summary>
        /// 绑定DropDownList
        /// </summary>
        public void BindData(DataTable dt, int id, string blank, DropDownList Drop)
        {
            // Adds the rows whose ParentID equals id, each followed at once by its own subtree.
            // The prefix grows by "├-" at every level below the roots. Root A, child B and
            // grandchild C show as "A", "├-B" and "├-├-C".
            DataView dataview = new DataView(dt);
            dataview.RowFilter = "ParentID = " + id;
            if (id == 0) { blank += ""; }
            else { blank += "├-"; }
            foreach (DataRowView rowview in dataview)
            {
                System.Web.UI.WebControls.ListItem l1 = new System.Web.UI.WebControls.ListItem();
                l1.Text = blank + rowview["ClassName"].ToString();
                l1.Value = rowview["ClassID"].ToString();
                Drop.Items.Add(l1);
                // ClassID must convert to an int, or Convert.ToInt32 throws.
                BindData(dt, Convert.ToInt32(rowview["ClassID"]), blank, Drop);

            }

        }

        /// <summary>
        /// Builds an empty six-column table and fills it from D_aClass.GetClassDataSet. A single
        /// DataColumn variable is reused to create each column.
        /// </summary>
        public DataTable GetDataTableTree(int parentId)
        {
            DataTable dt = new DataTable();
            DataColumn ClassID = new DataColumn();
            ClassID.DataType = System.Type.GetType("System.Int32");
            ClassID.ColumnName = "ClassID";
            dt.Columns.Add(ClassID);
            ClassID = new DataColumn();
            ClassID.DataType = System.Type.GetType("System.String");
            ClassID.ColumnName = "ClassName";
            dt.Columns.Add(ClassID);
            ClassID = new DataColumn();
            ClassID.DataType = System.Type.GetType("System.Int32");
            ClassID.ColumnName = "ParentID";
            dt.Columns.Add(ClassID);
            ClassID = new DataColumn();
            ClassID.DataType = System.Type.GetType("System.Int32");
            ClassID.ColumnName = "EnableAdd";
            dt.Columns.Add(ClassID);
            ClassID = new DataColumn();
            ClassID.DataType = System.Type.GetType("System.Int32");
            ClassID.ColumnName = "EnableIP";
            dt.Columns.Add(ClassID);
            ClassID = new DataColumn();
            ClassID.DataType = System.Type.GetType("System.String");
            ClassID.ColumnName = "lastUpdate";
            dt.Columns.Add(ClassID);


            // Only the first table of the DataSet is read by ShowData.
            DataSet ds = da.GetClassDataSet();
            ShowData(dt, parentId, ds, "");
            return dt;
        }

        /// <summary>
        /// Same depth-first walk as BindData, but it copies the rows into dt with HTML image
        /// prefixes. Every name gets a folder image, and each level below the roots adds one minus
        /// image before it.
        /// </summary>
        public void ShowData(DataTable dt, int parentId, DataSet ds, string blank)
        {

            DataView DataView1 = new DataView();
            DataView1.Table = ds.Tables[0];
            DataView1.RowFilter = "ParentID = " + parentId;

            // Rows with parent 0 get no minus image; the prefix is handed down, so it accumulates
            // with depth.
            if (parentId != 0)
            {
                blank += "<IMG src='../images/admin_tree_minusmiddle.gif' align=absMiddle>";
            }
            foreach (DataRowView rowview in DataView1)
            {
                DataRow dr = dt.NewRow();
                dr["ClassID"] = rowview["ClassID"].ToString();
                dr["ClassName"] = blank + "<IMG src='../images/admin_tree_folder.gif' align=absMiddle border=0>" + rowview["ClassName"].ToString();
                dr["ParentID"] = rowview["ParentID"].ToString();
                dr["EnableAdd"] = rowview["EnableAdd"].ToString();
                dr["EnableIP"] = rowview["EnableIP"].ToString();
                dr["lastUpdate"] = rowview["lastUpdate"].ToString();

                dt.Rows.Add(dr);
                ShowData(dt, Convert.ToInt32(rowview["ClassID"].ToString()), ds, blank);
            }



        }
        #endregion

        #region 前台导航栏目输出

        /// <summary>
        /// 导航栏目输出
        /// </summary>
        public void InitMenu(string ID, Menu Menu1)
        {
            // Re-reads the whole class table on every call.
            DataTable dt = GetTreeViewTable();

            DataView dataview = new DataView(dt);
            // ID is inserted unquoted into the filter, so it must be a numeric string.
            dataview.RowFilter = "ParentID=" + ID;

            foreach (DataRowView rowview in dataview)
            {

                MenuItem me = new MenuItem();
                me.Text = rowview["ClassName"].ToString();
                me.Value = rowview["ClassID"].ToString();
                me.NavigateUrl = "~/newsList.aspx?classID=" + rowview["ClassID"].ToString();
                me.Target = "_self";
                Menu1.Items.Add(me);
                AddReplies(dt, me);

            }
        }

        /// <summary>
        /// Shared by the menu, tree, descendant and breadcrumb walks; this class keeps no cached
        /// copy.
        /// </summary>
        DataTable GetTreeViewTable()
        {
            DataTable dt = da.GetClassDataTable();
            return dt;
        }

        void AddReplies(DataTable dt, MenuItem me)
        {
            DataView dataview = new DataView(dt);
            // The child filter uses the parent item's Value, which holds its ClassID.
            dataview.RowFilter = "ParentID='" + me.Value + "'";

            foreach (DataRowView rowview in dataview)
            {
                MenuItem mechild = new MenuItem();
                mechild.Text = rowview["ClassName"].ToString();
                mechild.Value = rowview["ClassID"].ToString();
                mechild.NavigateUrl = "~/newsList.aspx?classID=" + rowview["ClassID"].ToString();
                mechild.Target = "_self";
                mechild.Enabled = true;
                me.ChildItems.Add(mechild);
                AddReplies(dt, mechild);
            }

        }

        #endregion


        #region

        /// <summary>
        /// Returns ClassID followed by all descendants, depth-first. If 1 has children 4 and 6, and
        /// 4 has child 9, the result is "1,4,9,6". The starting ID is always included, even when no
        /// row has it.
        /// </summary>
        public string GetClassID(string ClassID)
        {
            string classIDs = ClassID;
            DataTable dt = GetTreeViewTable();

            DataView dataview = new DataView(dt);
            dataview.RowFilter = "ParentID=" + ClassID;

            foreach (DataRowView rowview in dataview)
            {
                classIDs += "," + rowview["ClassID"].ToString();
                AddClassID(dt, ref classIDs, rowview["ClassID"].ToString());
            }
            return classIDs;
        }

        /// <summary>
        /// Appends to the caller's string through ref while recursing.
        /// </summary>
        private void AddClassID(DataTable dt, ref string tt, string ClassID)
        {
            DataView dataview = new DataView(dt);
            dataview.RowFilter = "ParentID='" + ClassID + "'";

            foreach (DataRowView rowview in dataview)
            {
                tt += "," + rowview["ClassID"].ToString();
                AddClassID(dt, ref tt, rowview["ClassID"].ToString());
            }
        }



        #endregion
        #region 类别上下级关系
        /// <summary>
        /// Builds a breadcrumb. It collects the class itself, then each ancestor, and reverses the
        /// list so the root comes first. For 9 under 4 under 1, the list is [9,4,1] and the output
        /// is "—&gt;1—&gt;4—&gt;9", each as a link made from href plus the ClassID. An unknown
        /// ClassID yields "".
        /// </summary>
        public string GetParentClassName(string href, string ClassID)
        {
            DataTable dt = GetTreeViewTable();
            DataView dataview = new DataView(dt);
            dataview.RowFilter = "ClassID=" + ClassID;
            ArrayList al = new ArrayList();
            foreach (DataRowView rowview in dataview)
            {
                al.Add("<a  href='" + href + rowview["ClassID"].ToString() + "'>" + rowview["ClassName"].ToString() + "</a>");
                AddparentClassID(dt, href, al, rowview["ParentID"].ToString());
            }
            // The list is copied to an array and read backwards, which gives the root-first order.
            string[] tes = new string[al.Count];
            al.CopyTo(tes);
            string teuu = "";
            for (int i = al.Count - 1; i > -1; i--)
                teuu += "—>" + tes[i].ToString();

            return teuu;
        }
        private void AddparentClassID(DataTable dt, String href, ArrayList al, string ClassID)
        {

            DataView dataview = new DataView(dt);
            dataview.RowFilter = "ClassID='" + ClassID + "'";

            foreach (DataRowView rowview in dataview)
            {
                al.Add("<a  href='" + href + rowview["ClassID"].ToString() + "'>" + rowview["ClassName"].ToString() + "</a>");
                // The climb stops at a row whose ParentID is "0".
                if (rowview["ParentID"].ToString() != "0")
                {
                    AddparentClassID(dt, href, al, rowview["ParentID"].ToString());
                }
            }
        }
        #endregion

        #region 普通导航输出

        /// <summary>
        /// Roots are rows with ParentID 0. Nodes start collapsed and open in the parent frame, with
        /// a relative URL rather than the Menu's "~/" URL.
        /// </summary>
        public void InitTree(TreeView TreeView1)
        {
            DataTable dt = GetTreeViewTable();

            DataView dataview = new DataView(dt);
            dataview.RowFilter = "ParentID=0";

            foreach (DataRowView rowview in dataview)
            {
                TreeNode tn = new TreeNode();
                tn.Text = rowview["ClassName"].ToString();
                tn.Value = rowview["ClassID"].ToString();
                tn.NavigateUrl = "newsList.aspx?classID=" + rowview["ClassID"].ToString();
                tn.Target = "_parent";
                tn.Expanded = false;
                TreeView1.Nodes.Add(tn);
                AddReplies(dt, tn);
            }
        }

        /// <summary>
        /// TreeNode counterpart of the MenuItem overload, recursing the same way.
        /// </summary>
        void AddReplies(DataTable dt, TreeNode node)
        {
            DataView dataview = new DataView(dt);
            dataview.RowFilter = "ParentID='" + node.Value + "'";

            foreach (DataRowView rowview in dataview)
            {
                TreeNode tnchild = new TreeNode();
                tnchild.Text = rowview["ClassName"].ToString();
                tnchild.Value = rowview["ClassID"].ToString();
                tnchild.NavigateUrl = "newsList.aspx?classID=" + rowview["ClassID"].ToString();
                tnchild.Target = "_parent";
                tnchild.Expanded = false;
                node.ChildNodes.Add(tnchild);
                AddReplies(dt, tnchild);
            }
        }

        #endregion








    }
}
