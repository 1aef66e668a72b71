/*
 * Builds web tree views of departments, employees, customer departments and devices from the
 * data-access classes, and reads checked or selected IDs and ancestor paths back out of them.
 * Department trees are grown by repeated passes over the full department table, each row being
 * attached under a parent already in the tree until a pass adds nothing; every lookup is a
 * recursive ID search over the whole tree. The instance keeps shared state: the DptTree field is
 * filled by the TreeFill overloads, FillTreeView or FillCustDeptTree and then climbed by a
 * FindParentNodes variant, which pushes node texts onto myStack for a Get...Str method to pop into
 * a slash-joined path. DptList gathers department codes for the employee trees, and TreeList
 * gathers the IDs produced by GetAllCheckedNodes and GetAllSelectedNodes; both lists are only ever
 * appended to or removed from here, never cleared.
 */
using System;
using System.Data;
using System.Collections;
using Microsoft.Web.UI.WebControls;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
    /// <summary>
    /// 得到单位树
    /// </summary>
    public class GetTreeView
    {
        /// <summary>
        /// Holds the most recently built path text; each Get...Str method overwrites it and then
        /// returns it.
        /// </summary>
        private string STName;
        /// <summary>
        /// Scratch tree for the path builders. TreeFill(EmpCode, ...) clears it before filling, but
        /// TreeFill(), TreeFill(string), FillTreeView and FillCustDeptTree only add to it, so
        /// repeated calls on one instance give it more than one top-level root.
        /// </summary>
        protected TreeView DptTree = new TreeView();

        /// <summary>
        /// Shared department loader: a caller sets DPTInfo.DPTCODE, calls DPT.Load(DPTInfo) and
        /// reads the other fields back, so DPTInfo always holds whatever the last load put into it.
        /// </summary>
        BASE_DEPT DPT = new BASE_DEPT();
        BASE_DEPTInfo DPTInfo = new BASE_DEPTInfo();

        /// <summary>
        /// Shared employee loader pair, used the same way as DPT and DPTInfo: set EMPCODE, call
        /// Load, then read EMPNAME and DPTCODE.
        /// </summary>
        BASE_EMP EMP = new BASE_EMP();
        BASE_EMPInfo EMPInfo = new BASE_EMPInfo();

        /// <summary>
        /// Department codes in preorder from GetAllNodes, read by the two FillEmpTree methods.
        /// Nothing here clears it, so a second FillEmpTree on the same instance walks the earlier
        /// codes as well.
        /// </summary>
        ArrayList DptList = new ArrayList();
        /// <summary>
        /// Public result list: callers run GetAllCheckedNodes or GetAllSelectedNodes and then read
        /// the IDs from it. Each run appends to whatever is already there.
        /// </summary>
        public ArrayList TreeList = new ArrayList();
        /// <summary>
        /// Node texts from a start node up to a stop node. The start is pushed first, so the stop
        /// node (the root) ends up on top and is popped first.
        /// </summary>
        Stack myStack = new Stack();

        public GetTreeView()
        {
            
        }
        /// <summary>
        /// 填充人员树,自动填充全部根节点下级节点
        /// </summary>
        public void FillEmpTree(string EmpCode, TreeView Tree)
        {
            // Builds DptTree rooted at the employee's own department, then gathers the codes of
            // every department below it. The root code is removed, so the own department's staff
            // are not queried; only the EmpCode employee is listed from it.
            TreeFill(EmpCode, DptTree);
            GetAllDptNodes(DptTree);
            Tree.Nodes.Clear();
            DataSet DS = new DataSet();

            // A local loader is used instead of the shared EMP fields, only to read the employee's
            // name for the node added below.
            BASE_EMP emp = new BASE_EMP();
            BASE_EMPInfo empInfo = new BASE_EMPInfo();
            empInfo.EMPCODE = EmpCode;
            emp.Load(empInfo);

            // The "---" ID marks the synthetic root. GetCheckedChild skips that ID, so it never
            // reaches TreeList.
            TreeNode tn = new TreeNode();
            tn.ID = "---";
            tn.Text = "所有职员";
            tn.CheckBox = true;
            Tree.Nodes.Add(tn);

            TreeNode eTn = new TreeNode();
            eTn.ID = EmpCode;
            eTn.Text = empInfo.EMPNAME;
            eTn.CheckBox = true;
            // This employee and every employee added later hang directly under the "---" root, so
            // the list is flat and not grouped by department.
            tn.Nodes.Add(eTn);

            string dptCode;
            // Runs one employee query per department code. A department with no employee rows adds
            // nothing.
            for (int x = 0; x < DptList.Count; x++)
            {
                dptCode = DptList[x].ToString();
                try
                {
                    // On failure the caller receives a plain Exception that carries only the
                    // original message.
                    DS = emp.GetByDPTDS(dptCode);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                if (DS.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                    {
                        TreeNode etn = new TreeNode();
                        // Columns are read by position, 0 for the node ID and 2 for the text, so
                        // the column order returned by GetByDPTDS has to stay the same.
                        etn.ID = DS.Tables[0].Rows[i][0].ToString();
                        etn.Text = DS.Tables[0].Rows[i][2].ToString();
                        etn.CheckBox = true;
                        tn.Nodes.Add(etn);
                    }
                }
            }
        }
        /// <summary>
        /// 填充人员树,自动填充全部根节点下级节点(没有checkbox)
        /// </summary>
        public void FillEmpTree_NC(string EmpCode, TreeView Tree)
        {
            // Same procedure as FillEmpTree, except that no node gets a checkbox.
            TreeFill(EmpCode, DptTree);
            GetAllDptNodes(DptTree);
            Tree.Nodes.Clear();
            DataSet DS = new DataSet();

            BASE_EMP emp = new BASE_EMP();
            BASE_EMPInfo empInfo = new BASE_EMPInfo();
            empInfo.EMPCODE = EmpCode;
            emp.Load(empInfo);

            TreeNode tn = new TreeNode();
            tn.ID = "---";
            tn.Text = "所有职员";
            Tree.Nodes.Add(tn);

            TreeNode eTn = new TreeNode();
            eTn.ID = EmpCode;
            eTn.Text = empInfo.EMPNAME;
            tn.Nodes.Add(eTn);

            string dptCode;
            for (int x = 0; x < DptList.Count; x++)
            {
                dptCode = DptList[x].ToString();
                try
                {
                    DS = emp.GetByDPTDS(dptCode);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                if (DS.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                    {
                        TreeNode etn = new TreeNode();
                        etn.ID = DS.Tables[0].Rows[i][0].ToString();
                        etn.Text = DS.Tables[0].Rows[i][2].ToString();
                        tn.Nodes.Add(etn);
                    }
                }
            }
        }
        /// <summary>
        /// 获得下级所有的根节点结点
        /// </summary>
        private void GetAllDptNodes(TreeView tree)
        {
            // The root is looked up by the ID of the first top-level node, which gives back that
            // same node. An empty tree makes FindRootNode return null, and reading .ID then
            // throws.
            TreeNode root = new TreeNode();
            root = FindInTreeView(FindRootNode(tree).ID.ToString(), tree);
            GetAllNodes(root);
            // ArrayList.Remove drops only the first occurrence, which is the root's code added
            // first by GetAllNodes.
            DptList.Remove(root.ID.ToString());
        }
        /// <summary>
        /// 获得所有节点 
        /// </summary>
        private void GetAllNodes(TreeNode tn)
        {
            // Preorder: a node's own ID is added before its children's. Example: root A with child
            // B (which has child C) and child D gives A, B, C, D.
            if (tn.Nodes.Count == 0)
            {
                DptList.Add(tn.ID.ToString());
                return;
            }
            DptList.Add(tn.ID.ToString());
            //根据当前节点的子节点个数来遍历
            foreach (TreeNode tnc in tn.Nodes)
            {
                //递归，继续遍历
                GetAllNodes(tnc);
            }
            return;
        }

        /// <summary>
        /// 填充单位树
        /// </summary>
        public void TreeFill(string EmpCode, TreeView Tree)
        {
            // The target tree is cleared first, then the employee is loaded to get their
            // department code, and that department is loaded to become the checkbox root.
            Tree.Nodes.Clear();

            string ParentDptCode;
            DataSet DS = new DataSet();

            EMPInfo.EMPCODE = EmpCode;
            EMP.Load(EMPInfo);

            DPTInfo.DPTCODE = EMPInfo.DPTCODE;
            DPT.Load(DPTInfo);

            TreeNode Root = new TreeNode();
            Root.CheckBox = true;
            ParentDptCode = DPTInfo.DPTCODE;
            Root.ID = DPTInfo.DPTCODE;
            Root.Text = DPTInfo.DPTNAME;
            Tree.Nodes.Add(Root);
            DS.Clear();
            bool Flag = true;
            // Each pass reloads every department and attaches those whose parent is already in the
            // tree, so a child listed before its parent is placed on a later pass. Every
            // attachment starts another pass.
            while (Flag)
            {
                try
                {
                    // The whole department table is queried again on each pass, so a tree n levels
                    // deep listed in reverse order costs about n+1 queries.
                    DS = DPT.GetAllDS();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                // The loop ends as soon as a pass attaches nothing. Rows whose parent chain never
                // reaches the root are never attached and cannot keep it running. Example: rows
                // C(parent B) and then B(parent R): pass 1 attaches B, pass 2 attaches C, pass 3
                // adds nothing and stops.
                Flag = false;
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.CheckBox = true;
                    tn.Text = DS.Tables[0].Rows[i]["DPTNAME"].ToString();
                    tn.ID = DS.Tables[0].Rows[i]["DPTCODE"].ToString();
                    // Rows already in the tree are skipped. A row whose code equals the root's is
                    // skipped the same way, because the search finds the root.
                    if (FindInTreeView(tn.ID, Tree) == null)
                    {
                        // Parent codes are compared as exact strings, without trimming, so padded
                        // codes do not match.
                        if (DS.Tables[0].Rows[i]["DPTCODE_P"].ToString() == ParentDptCode)
                        {
                            Root.Nodes.Add(tn);
                            Flag = true;
                        }
                        else
                        {
                            TreeNode tn2 = FindInTreeView(DS.Tables[0].Rows[i]["DPTCODE_P"].ToString(), Tree);
                            if (tn2 != null)
                            {
                                tn2.Nodes.Add(tn);
                                Flag = true;
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        ///  树填充,无checkbox
        /// </summary>
        public void FillRptTree(string EmpCode, TreeView Tree)
        {
            // Same pass-until-stable build as TreeFill(EmpCode, Tree), rooted at the employee's
            // department, with no checkboxes.
            Tree.Nodes.Clear();
            string ParentDptCode;
            DataSet DS = new DataSet();

            EMPInfo.EMPCODE = EmpCode;
            EMP.Load(EMPInfo);

            DPTInfo.DPTCODE = EMPInfo.DPTCODE;
            DPT.Load(DPTInfo);

            TreeNode Root = new TreeNode();
            ParentDptCode = DPTInfo.DPTCODE;
            Root.ID = DPTInfo.DPTCODE;
            Root.Text = DPTInfo.DPTNAME;
            Tree.Nodes.Add(Root);

            bool Flag = true;
            while (Flag)
            {
                try
                {
                    DS = DPT.GetAllDS();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                Flag = false;
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = DS.Tables[0].Rows[i]["DPTNAME"].ToString();
                    tn.ID = DS.Tables[0].Rows[i]["DPTCODE"].ToString();
                    if (FindInTreeView(tn.ID, Tree) == null)
                    {
                        if (DS.Tables[0].Rows[i]["DPTCODE_P"].ToString() == ParentDptCode)
                        {
                            Root.Nodes.Add(tn);
                            Flag = true;
                        }
                        else
                        {
                            TreeNode tn2 = FindInTreeView(DS.Tables[0].Rows[i]["DPTCODE_P"].ToString(), Tree);
                            if (tn2 != null)
                            {
                                tn2.Nodes.Add(tn);
                                Flag = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 填充帐单树
        /// </summary>
        public void FillBillTree(string DptCode, TreeView Tree)
        {
            // Rooted directly at the given department code rather than at an employee's
            // department. Direct children are recognised by comparing their parent code with the
            // DptCode argument.
            Tree.Nodes.Clear();
            DataSet DS = new DataSet();

            DPTInfo.DPTCODE = DptCode;
            DPT.Load(DPTInfo);

            TreeNode Root = new TreeNode();
            Root.ID = DPTInfo.DPTCODE;
            Root.Text = DPTInfo.DPTNAME;
            Tree.Nodes.Add(Root);

            bool Flag = true;
            while (Flag)
            {
                try
                {
                    DS = DPT.GetAllDS();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                Flag = false;
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = DS.Tables[0].Rows[i]["DPTNAME"].ToString();
                    tn.ID = DS.Tables[0].Rows[i]["DPTCODE"].ToString();
                    if (FindInTreeView(tn.ID, Tree) == null)
                    {
                        if (DS.Tables[0].Rows[i]["DPTCODE_P"].ToString() == DptCode)
                        {
                            Root.Nodes.Add(tn);
                            Flag = true;
                        }
                        else
                        {
                            TreeNode tn2 = FindInTreeView(DS.Tables[0].Rows[i]["DPTCODE_P"].ToString(), Tree);
                            if (tn2 != null)
                            {
                                tn2.Nodes.Add(tn);
                                Flag = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        ///  填充帐单树(无checkbox，只填充1级节点)
        /// </summary>
        public void FillManagerTree(string EmpCode, TreeView Tree)
        {
            // Clears the tree and adds one node for the employee's department, with no children
            // under it.
            Tree.Nodes.Clear();
            string ParentDptCode;
            DataSet DS = new DataSet();

            EMPInfo.EMPCODE = EmpCode;
            EMP.Load(EMPInfo);

            DPTInfo.DPTCODE = EMPInfo.DPTCODE;
            DPT.Load(DPTInfo);

            TreeNode Root = new TreeNode();
            ParentDptCode = DPTInfo.DPTCODE;
            Root.ID = DPTInfo.DPTCODE;
            Root.Text = DPTInfo.DPTNAME;
            Tree.Nodes.Add(Root);
        }
        /// <summary>
        /// 填充人员树
        /// </summary>
        public void FillReEmpTree(ArrayList EmpList, TreeView Tree)
        {
            // Lists the given employee codes in list order under one checkbox "---" root, one flat
            // level deep.
            Tree.Nodes.Clear();
            DataSet DS = new DataSet();

            BASE_EMP emp = new BASE_EMP();
            BASE_EMPInfo empInfo = new BASE_EMPInfo();
            TreeNode pTn = new TreeNode();
            pTn.ID = "---";
            pTn.Text = "所有职员";
            pTn.CheckBox = true;
            Tree.Nodes.Add(pTn);
            for (int i = 0; i < EmpList.Count; i++)
            {
                string sEmpCode = EmpList[i].ToString();
                // One info object is reused for every code, so its EMPNAME is read straight after
                // each Load, before the next code overwrites it.
                empInfo.EMPCODE = sEmpCode;
                emp.Load(empInfo);
                TreeNode eTn = new TreeNode();
                eTn.ID = sEmpCode;
                eTn.Text = empInfo.EMPNAME;
                eTn.CheckBox = true;
                pTn.Nodes.Add(eTn);
            }
        }
        /// <summary>
        /// 填充单位树
        /// </summary>
        public void FillBillDeptTree(ArrayList DeptList, TreeView Tree)
        {
            // Lists the given department codes in list order under one "---" root, loading each
            // department's name through a reused info object.
            Tree.Nodes.Clear();
            DataSet DS = new DataSet();

            BASE_DEPT dept = new BASE_DEPT();
            BASE_DEPTInfo deptInfo = new BASE_DEPTInfo();
            TreeNode pTn = new TreeNode();
            pTn.ID = "---";
            pTn.Text = "所有部门";
            pTn.CheckBox = true;
            Tree.Nodes.Add(pTn);
            for (int i = 0; i < DeptList.Count; i++)
            {
                string sDeptCode = DeptList[i].ToString();
                deptInfo.DPTCODE = sDeptCode;
                dept.Load(deptInfo);
                TreeNode dTn = new TreeNode();
                dTn.ID = sDeptCode;
                dTn.Text = deptInfo.DPTNAME;
                dTn.CheckBox = true;
                pTn.Nodes.Add(dTn);
            }
        }
        /// <summary>
        /// 从树的子树中，返回指定ID的节点
        /// </summary>
        private TreeNode FindInSubTree(string id, TreeNode subTree)
        {
            // Depth-first preorder search that returns the first node whose ID equals id exactly
            // (case and spaces count), or null. It visits every node in the worst case.
            if (subTree.ID == id)
                return subTree;
            foreach (TreeNode tn in subTree.Nodes)
            {
                TreeNode foundTreeNode = FindInSubTree(id, tn);
                if (foundTreeNode != null)
                    return foundTreeNode;
            }
            return null;
        }
        /// <summary>
        /// 从树中，返回指定ID的节点
        /// </summary>
        public TreeNode FindInTreeView(string id, TreeView Tree)
        {
            // Searches each top-level node's subtree in order and returns the first match, or null
            // when no node has that ID. Every fill loop calls this once per row per pass.
            foreach (TreeNode tn in Tree.Nodes)
            {
                TreeNode foundTreeNode = FindInSubTree(id, tn);
                if (foundTreeNode != null)
                    return foundTreeNode;
            }
            return null;
        }
        /// <summary>
        /// 找到选择的节点
        /// </summary>
        public TreeNode FindSelectedNode(TreeView tree)
        {
            // The selected index is a path of child positions. Splitting on '.', ',' or ';' turns
            // "0.2.1" into Nodes[0].Nodes[2].Nodes[1]. A non-numeric part makes int.Parse throw,
            // and a position past the end throws on indexing.
            string sIndex = tree.SelectedNodeIndex;
            string str = ".,;";
            char[] cSep = str.ToCharArray();
            string[] arrSep = sIndex.Split(cSep);
            int i = arrSep.Length;
            int j = int.Parse(arrSep[0]);

            TreeNode tn = tree.Nodes[j];

            for (int k = 1; k < i; k++)
            {
                j = int.Parse(arrSep[k]);
                tn = tn.Nodes[j];
            }
            return tn;
        }
        /// <summary>
        /// 找到选择的节点
        /// </summary>
        private TreeNode FindCheckedNode(TreeView tree,string SelectedIndex)
        {
            // Same path walk as FindSelectedNode, with the index string supplied by the caller.
            string str = ".,;";
            char[] cSep = str.ToCharArray();
            string[] arrSep = SelectedIndex.Split(cSep);
            int i = arrSep.Length;
            int j = int.Parse(arrSep[0]);

            TreeNode tn = tree.Nodes[j];

            for (int k = 1; k < i; k++)
            {
                j = int.Parse(arrSep[k]);
                tn = tn.Nodes[j];
            }
            return tn;
        }
        /// <summary>
        /// 找到树的根节点
        /// </summary>
        private TreeNode FindRootNode(TreeView tree)
        {
            // Returns null for a null or empty tree; the callers here read .ID on the result
            // without checking it.
            if (tree == null)
                return null;
            if (tree.Nodes.Count <= 0)
                return null;
            return tree.Nodes[0];
        }
        /// <summary>
        /// 选中树中的某节点
        /// </summary>
        public void Checked(TreeView Tree,string SelectedIndex)
        {
            // A checked node takes in its whole subtree: the descendants are unchecked and their
            // checkboxes hidden. Unchecking restores visible, unchecked checkboxes on the node and
            // all of its descendants.
            TreeNode tn = new TreeNode();
            tn = FindCheckedNode(Tree, SelectedIndex);
            if (tn.Checked)
            {
                CheckedChild(tn);
                // CheckedChild also hides the starting node's own checkbox, so it is turned back
                // on here to let the user uncheck it later.
                tn.CheckBox = true;
                return;
            }
            UnCheckedChild(tn);
        }
        /// <summary>
        /// 选中树中的某节点的任何子节点
        /// </summary>
        private void CheckedChild(TreeNode tn)
        {
            // Expands and hides the checkbox on this node and on every descendant.
            if (tn.Nodes.Count == 0)
            {
                tn.Expanded = true;
                tn.CheckBox = false;
                return;
            }
            tn.Expanded = true;
            tn.CheckBox = false;
            foreach (TreeNode tnc in tn.Nodes)
            {
                CheckedChild(tnc);
                // Each child's Checked flag is cleared after its subtree is handled; the starting
                // node's own flag is left as it is.
                tnc.Checked = false;
            }
        }
        /// <summary>
        /// 取消选中树中的某节点的任何子节点
        /// </summary> 
        private void UnCheckedChild(TreeNode tn)
        {
            // Clears Checked and shows the checkbox on this node and on every descendant.
            if (tn.Nodes.Count == 0)
            {
                tn.Checked = false;
                tn.CheckBox = true;
                return;
            }
            tn.Checked = false;
            tn.CheckBox = true;
            foreach (TreeNode tnc in tn.Nodes)
            {
                UnCheckedChild(tnc);
            }
        }

        private void GetCheckedChild(TreeNode tn)
        {
            // Postorder: children's IDs are added before the node's own, and any node with ID
            // "---" is left out. Example: B with child C adds C, then B.
            if (tn.Nodes.Count == 0)
            {
                if (tn.ID != "---")
                {
                    TreeList.Add(tn.ID.ToString());
                    return;
                }
            }
            else
            {
                foreach (TreeNode tnc in tn.Nodes)
                {
                    GetCheckedChild(tnc);
                }
                if (tn.ID != "---")
                {
                    TreeList.Add(tn.ID.ToString());
                }
            }
        }
        /// <summary>
        /// 获得所有的选定节点
        /// </summary>
        private void GetCheckedNode(TreeNode tn)
        {
            // Children are visited before the node itself. A checked node adds its whole subtree,
            // so if a node and one of its descendants were both checked, the descendant's IDs
            // would appear twice; Checked clears the descendants' flags, which prevents this
            // through that path.
            if (tn.Nodes.Count == 0 && tn.Checked)
            {
                GetCheckedChild(tn);
                return;
            }
            foreach (TreeNode tnc in tn.Nodes)
            {
                GetCheckedNode(tnc);
            }
            if (tn.Checked)
                GetCheckedChild(tn);
            return;
        }
        /// <summary>
        /// 得到选定的所有节点
        /// </summary>
        public void GetAllCheckedNodes(TreeView Tree)
        {
            // Only the first top-level node's subtree is scanned, and the results are appended to
            // TreeList.
            TreeNode root = new TreeNode();
            root = FindInTreeView(FindRootNode(Tree).ID.ToString(), Tree);
            GetCheckedNode(root);
        }
        public void GetAllSelectedNodes(TreeView Tree)
        {
            // Adds the IDs of the selected node's subtree to TreeList in postorder. Unlike the
            // checked-node walk, this one does not filter out "---".
            TreeNode tn = new TreeNode();
            tn = FindSelectedNode(Tree);
            GetSelelctedNodes(tn);
        }
        private void GetSelelctedNodes(TreeNode tn)
        {
            // A leaf adds only its own ID. An inner node adds all its descendants first and then
            // itself.
            if (tn.Nodes.Count == 0)
            {
                TreeList.Add(tn.ID.ToString());
                return;
            }
            foreach (TreeNode tnc in tn.Nodes)
            {
                GetSelelctedNodes(tnc);
            }
            TreeList.Add(tn.ID.ToString());
            return;
        }
        /// <summary>
        /// 产生树
        /// </summary>
        public void TreeFill(TreeView DptTree)
        {
            // Whole-organisation tree under a root with ID "0". Departments whose parent code is
            // "ZZZ" go directly under that root. The table is loaded once, before the passes, and
            // the caller's tree is not cleared first.
            DataTable dt = new DataTable();
            TreeNode Root = new TreeNode();
            Root.ID = "0";
            Root.Text = "全部单位";
            DptTree.Nodes.Add(Root);
          
            try
            {
                dt = DPT.GetAllDS().Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            bool flag = true;
            while (flag)
            {
                flag = false;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = dt.Rows[i]["DPTNAME"].ToString();
                    tn.ID = dt.Rows[i]["DPTCODE"].ToString();
                    if (FindInTreeView(tn.ID, DptTree) == null)
                    {
                        if (dt.Rows[i]["DPTCODE_P"].ToString() == "ZZZ")
                        {
                            Root.Nodes.Add(tn);
                            flag = true;
                        }
                        else
                        {
                            TreeNode tn2 = FindInTreeView(dt.Rows[i]["DPTCODE_P"].ToString(), DptTree);
                            if (tn2 != null)
                            {
                                tn2.Nodes.Add(tn);
                                flag = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same build as TreeFill(TreeView), but into the DptTree field. Its "0" root is a stop ID
        /// for FindParentNodes(string).
        /// </summary>
        public void TreeFill()
        {
            DataTable dt = new DataTable();
            TreeNode Root = new TreeNode();
            Root.ID = "0";
            Root.Text = "全部单位";
            DptTree.Nodes.Add(Root);

            try
            {
                dt = DPT.GetAllDS().Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            bool flag = true;
            while (flag)
            {
                flag = false;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = dt.Rows[i]["DPTNAME"].ToString();
                    tn.ID = dt.Rows[i]["DPTCODE"].ToString();
                    if (FindInTreeView(tn.ID, DptTree) == null)
                    {
                        if (dt.Rows[i]["DPTCODE_P"].ToString() == "ZZZ")
                        {
                            Root.Nodes.Add(tn);
                            flag = true;
                        }
                        else
                        {
                            TreeNode tn2 = FindInTreeView(dt.Rows[i]["DPTCODE_P"].ToString(), DptTree);
                            if (tn2 != null)
                            {
                                tn2.Nodes.Add(tn);
                                flag = true;
                            }
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// 发现父节点
        /// </summary>
        private void FindParentNodes(string DptCode)
        {
            // Climbs from the node with this code up to a root, pushing each node's text. A code
            // that is not in DptTree leaves tn null, and reading tn.ID then throws.
            TreeNode tn = FindInTreeView(DptCode, DptTree);

            TreeNode tn2 = new TreeNode();

            // "0" is the root ID from TreeFill() and "customerdepartmentmanager" the root ID from
            // FillCustDeptTree, so one climb works on either tree.
            if (tn.ID == "0" || tn.ID == "customerdepartmentmanager")
            {
                myStack.Push(tn.Text);
                return;
            }

            // The parent is found again by searching for the string form of tn.Parent, so that
            // string has to match the parent node's ID for the climb to continue.
            tn2 = FindInTreeView(tn.Parent.ToString(), DptTree);
            myStack.Push(tn.Text);
            FindParentNodes(tn2.ID.ToString());
        }
        /// <summary>
        /// 获取单位结构
        /// </summary>
        /// <param name="DptCode"></param>
        public string GetDptStr(string DptCode)
        {
            // When SERVERID is not -1, the area's name is put in front of the path in parentheses,
            // giving for example "(AreaName)A/B".
            string sServerName="";

            BASE_DEPTInfo deptInfo=new BASE_DEPTInfo();
            deptInfo.DPTCODE=DptCode;
            BASE_DEPT dept=new BASE_DEPT();
            dept.Load(deptInfo);
            if (deptInfo.SERVERID!=-1)
            {
                BASE_AREAInfo areaInfo =new BASE_AREAInfo();
                areaInfo.AREAID=deptInfo.SERVERID;
                BASE_AREA area=new BASE_AREA();
                area.Load(areaInfo);
                sServerName="(" + areaInfo.AREANAME + ")";
            }

            // Rebuilds the whole-organisation tree in DptTree and climbs it from DptCode, leaving
            // the root's text on top of the stack.
            TreeFill();
            FindParentNodes(DptCode);
            // Pops exactly as many items as were pushed, so the stack is empty afterwards.
            // Example: a stack of root, A, B (root on top) with i=3 drops the root and gives
            // "A/B". Only a single-item stack keeps the root's own text. Later segments are
            // trimmed, the first one is not.
            int i = myStack.Count;
            if (i == 1)
                this.STName = myStack.Pop().ToString();
            else
            {
                myStack.Pop();
                this.STName = myStack.Pop().ToString();
                for (int j = 0; j < i - 2; j++)
                    this.STName = this.STName + "/" + myStack.Pop().ToString().Trim();
            }

            this.STName = sServerName + this.STName;

            return STName;
        }
        /// <summary>
        /// 客户部部门
        /// </summary>
        /// <param name="DptCode"></param>
        public string GetCustDptStr(string DptCode)
        {
            // Builds the customer department tree into DptTree. DptCode must be in that tree's
            // concatenated-code form, and no area prefix is added.
            FillCustDeptTree(DptTree);
            FindParentNodes(DptCode);
            int i = myStack.Count;
            if (i == 1)
                this.STName = myStack.Pop().ToString();
            else
            {
                myStack.Pop();
                this.STName = myStack.Pop().ToString();
                for (int j = 0; j < i - 2; j++)
                    this.STName = this.STName + "/" + myStack.Pop().ToString().Trim();
            }

            return STName;
        }

        /// <summary>
        /// 填充比指定的根单位下面的部门树
        /// </summary>
        private void TreeFill(string DeptCode)
        {
            // Loads the department named by DeptCode as the root, then attaches its descendants
            // pass by pass from a table loaded once.
            DataTable dt = new DataTable();
            TreeNode Root = new TreeNode();

            DPTInfo.DPTCODE = DeptCode;
            DPT.Load(DPTInfo);
            Root.ID = DPTInfo.DPTCODE;
            Root.Text = DPTInfo.DPTNAME;

            DptTree.Nodes.Add(Root);

            try
            {
                dt = DPT.GetAllDS().Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            bool flag = true;
            while (flag)
            {
                flag = false;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = dt.Rows[i]["DPTNAME"].ToString();
                    tn.ID = dt.Rows[i]["DPTCODE"].ToString();
                    if (FindInTreeView(tn.ID, DptTree) == null)
                    {
                        if (dt.Rows[i]["DPTCODE_P"].ToString() == DeptCode)
                        {
                            Root.Nodes.Add(tn);
                            flag = true;
                        }
                        else
                        {
                            TreeNode tn2 = FindInTreeView(dt.Rows[i]["DPTCODE_P"].ToString(), DptTree);
                            if (tn2 != null)
                            {
                                tn2.Nodes.Add(tn);
                                flag = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Climbs from DptCode_F until it reaches the node whose ID is DptCode, pushing texts as it
        /// goes. If DptCode_F is not in DptTree, tn is null and reading tn.ID throws.
        /// </summary>
        private void FindParentNodes(string DptCode, string DptCode_F)
        {
            TreeNode tn = FindInTreeView(DptCode_F, DptTree);

            TreeNode tn2 = new TreeNode();

            if (tn.ID == DptCode)
            {
                myStack.Push(tn.Text);
                return;
            }

            tn2 = FindInTreeView(tn.Parent.ToString(), DptTree);
            myStack.Push(tn.Text);

            FindParentNodes(DptCode, tn2.ID.ToString());
        }
        /// <summary>
        /// 获取从指定节点到根单位结构字符串
        /// </summary>
        /// <param name="DptCode"></param>
        /// <param name="DptCode_F"></param>
        public string GetDptStr(string DptCode, string DptCode_F)
        {
            // Yields the path from just below DptCode down to DptCode_F. The DptCode segment is
            // dropped unless the two codes are the same.
            TreeFill(DptCode);
            FindParentNodes(DptCode, DptCode_F);
            int i = myStack.Count;
            if (i == 1)
                this.STName = myStack.Pop().ToString();
            else
            {
                myStack.Pop();
                this.STName = myStack.Pop().ToString();
                for (int j = 0; j < i - 2; j++)
                    this.STName = this.STName + "/" + myStack.Pop().ToString().Trim();
            }

            return STName;

        }
        #region 设备树
        /// <summary>
        /// Loads every station row; any query failure is rethrown as a plain Exception that carries
        /// only the message.
        /// </summary>
        private DataTable getstations()
        {
            BASE_STATION station=new BASE_STATION();
            DataSet ds=new DataSet();

            try
            {
                ds=station.GetAllDS();
            }
            catch(Exception e)
            {
                throw new Exception(e.Message);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// Loads the port rows of one station.
        /// </summary>
        private DataTable getports(int stationID)
        {
            BASE_STATION_PORT port=new BASE_STATION_PORT();
            DataSet ds=new DataSet();
            try
            {
                ds=port.GetByStationDS(stationID);
            }
            catch(Exception e)
            {
                throw new Exception(e.Message);
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// Loads the terminal rows for one station and port pair.
        /// </summary>
        private DataTable getterms(int stationID,int portID)
        {
            BASE_TERM term=new BASE_TERM();
            DataSet ds=new DataSet();
            try
            {
                ds=term.GetByStationPortDS(stationID,portID);
            }
            catch(Exception e)
            {
                throw new Exception(e.Message);
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Builds a three-level tree of station, port and terminal under a "devicemanager" root,
        /// using one port query per station and one terminal query per port. IDs are the station
        /// ID, "station.port" (station 5, port 2 gives "5.2") and "Term" followed by the terminal
        /// ID, so the three levels cannot share an ID.
        /// </summary>
        public void FillTreeView(TreeView DevTree)
        {
            TreeNode rootName=new TreeNode();
            rootName.Text="所有设备";
            rootName.ID="devicemanager";
            DevTree.Nodes.Add(rootName);

            DataTable station=getstations();
            foreach(DataRow dr in station.Rows)
            {
                TreeNode node=new TreeNode();
                node.Text=dr["STATNAME"].ToString();
                node.ID=dr["STATIONID"].ToString();
                // STATIONID and PORT must be integer text, otherwise int.Parse throws.
                DataTable port=getports(int.Parse(dr["STATIONID"].ToString()));
                foreach(DataRow dr2 in port.Rows)
                {
                    TreeNode node2=new TreeNode();
                    node2.Text=dr2["PORTNAME"].ToString();
                    node2.ID=dr2["STATIONID"].ToString() + "." + dr2["PORT"].ToString();

                    DataTable term=getterms(int.Parse(dr2["STATIONID"].ToString()),int.Parse(dr2["PORT"].ToString()));

                    foreach(DataRow dr3 in term.Rows)
                    {
                        TreeNode node3=new TreeNode();
                        node3.Text=dr3["TERMNAME"].ToString();
                        node3.ID="Term" + dr3["TERMID"].ToString();
                        node2.Nodes.Add(node3);
                    }
                    
                    node.Nodes.Add(node2);
                }
                rootName.Nodes.Add(node);
            }
        }

        /// <summary>
        /// DevCode must be one of the node ID forms built by FillTreeView. A terminal under a port
        /// yields "Station/Port/Terminal", with the "所有设备" root dropped.
        /// </summary>
        public string GetDevStr(string DevCode)
        {
            FillTreeView(DptTree);
            FindDevParentNodes(DevCode);
            int i = myStack.Count;
            if (i == 1)
                this.STName = myStack.Pop().ToString();
            else
            {
                myStack.Pop();
                this.STName = myStack.Pop().ToString();
                for (int j = 0; j < i - 2; j++)
                    this.STName = this.STName + "/" + myStack.Pop().ToString().Trim();
            }

            return STName;
        }

        /// <summary>
        /// Same climb as FindParentNodes, stopping at the "devicemanager" root of the device tree.
        /// </summary>
        private void FindDevParentNodes(string DptCode)
        {
            TreeNode tn = FindInTreeView(DptCode, DptTree);

            TreeNode tn2 = new TreeNode();

            if (tn.ID == "devicemanager")
            {
                myStack.Push(tn.Text);
                return;
            }

            tn2 = FindInTreeView(tn.Parent.ToString(), DptTree);
            myStack.Push(tn.Text);
            FindDevParentNodes(tn2.ID.ToString());
        }
        #endregion

        /// <summary>
        /// 从数据库中取出客户部门名称
        /// </summary>
        /// <returns></returns>
        private string GetDpNameInSysPara()
        {
            // Takes the second column of the first system-parameter row by position. An empty
            // table makes the row index throw. Using throw e rethrows the same exception with its
            // stack trace restarted here.
            try
            {
                BASE_SYSPARA base_syspara = new BASE_SYSPARA();
                DataSet ds1 = base_syspara.GetAllDS();
                return ds1.Tables[0].Rows[0][1].ToString();

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 取出第1级部门
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable Load1DeptTable()
        {
            // Loads the first-level customer departments, which need no parent code.
            try
            {
                BASE_CUSTDEPT custdept = new BASE_CUSTDEPT();
                DataSet ds = custdept.Get1DS();

                return ds.Tables[0];

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 根据第1级部门编码取出第2级部门
        /// </summary>
        /// <param name="p1id"></param>
        /// <returns></returns>
        private System.Data.DataTable Load2DeptTable(string p1id)
        {
            // Loads the second-level departments under one first-level code.
            try
            {
                BASE_CUSTDEPT custdept = new BASE_CUSTDEPT();
                DataSet ds = custdept.Get2DS(p1id);

                return ds.Tables[0];

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 根据第1,2级部门编码取出第3级部门
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable Load3DeptTable(string p1id, string p2id)
        {
            // Loads the third-level departments for a first-level and second-level code pair.
            try
            {
                BASE_CUSTDEPT custdept = new BASE_CUSTDEPT();
                DataSet ds = custdept.Get3DS(p1id, p2id);

                return ds.Tables[0];

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Loads the fourth-level departments for a first-, second- and third-level code triple.
        /// </summary>
        private System.Data.DataTable Load4DeptTable(string p1id, string p2id, string p3id)
        {
            try
            {
                BASE_CUSTDEPT custdept = new BASE_CUSTDEPT();
                DataSet ds = custdept.Get4DS(p1id, p2id, p3id);

                return ds.Tables[0];
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 填充客户部门树
        /// </summary>
        public void FillCustDeptTree(TreeView CustTree)
        {
            try
            {
                TreeNode Root = new TreeNode();
                // The root's text comes from the system parameters. Its fixed ID is one of the
                // stop IDs in FindParentNodes(string).
                Root.Text = GetDpNameInSysPara();
                Root.ID = "customerdepartmentmanager";
                CustTree.Nodes.Add(Root);

                //第1级部门
                System.Data.DataTable dt1 = Load1DeptTable();
                foreach (System.Data.DataRow dr1 in dt1.Rows)
                {
                    TreeNode tn1 = new TreeNode();
                    tn1.Text = dr1["DPNAME1"].ToString();
                    // Each level's ID is the trimmed concatenation of its codes from level 1 down,
                    // so the level-3 codes "01 ", "02" and "3" give "01023". Such IDs can only be
                    // found by their full concatenated form.
                    tn1.ID = dr1["DPCODE1"].ToString().Trim();
                    // 第2级部门
                    System.Data.DataTable dt2 = Load2DeptTable(dr1["DPCODE1"].ToString());
                    foreach (System.Data.DataRow dr2 in dt2.Rows)
                    {
                        TreeNode tn2 = new TreeNode();
                        tn2.Text = dr2["DPNAME2"].ToString();
                        tn2.ID = dr2["DPCODE1"].ToString().Trim() + dr2["DPCODE2"].ToString().Trim();
                        // 第3级部门
                        System.Data.DataTable dt3 = Load3DeptTable(dr2["DPCODE1"].ToString(), dr2["DPCODE2"].ToString());
                        foreach (System.Data.DataRow dr3 in dt3.Rows)
                        {
                            TreeNode tn3 = new TreeNode();
                            tn3.Text = dr3["DPNAME3"].ToString();
                            tn3.ID = dr3["DPCODE1"].ToString().Trim() + dr3["DPCODE2"].ToString().Trim() + dr3["DPCODE3"].ToString().Trim();
                            // 第4级部门
                            System.Data.DataTable dt4 = Load4DeptTable(dr3["DPCODE1"].ToString(), dr3["DPCODE2"].ToString(), dr3["DPCODE3"].ToString());
                            foreach (System.Data.DataRow dr4 in dt4.Rows)
                            {
                                TreeNode tn4 = new TreeNode();
                                tn4.Text = dr4["DPNAME4"].ToString();
                                tn4.ID = dr4["DPCODE1"].ToString().Trim() + dr4["DPCODE2"].ToString().Trim() + dr4["DPCODE3"].ToString().Trim() + dr4["DPCODE4"].ToString().Trim();
                                tn3.Nodes.Add(tn4);
                            }
                            tn2.Nodes.Add(tn3);
                        }
                        tn1.Nodes.Add(tn2);
                    }
                    Root.Nodes.Add(tn1);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public System.Data.DataTable LoadEmpTable(string dptcode 
        )
        {
            // Returns the employee rows of one department; a failure is rethrown as a plain
            // Exception carrying only the message.
            BASE_EMP emp = new BASE_EMP();
            DataSet ds = new DataSet();
            try
            {
                ds = emp.GetByDPTDS(dptcode);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return ds.Tables[0];
        }
        private System.Data.DataTable LoadDeptTable(string EmpCode)
        {
            // Loads the full department table.
            BASE_DEPT dept = new BASE_DEPT();
            DataSet ds1 = new DataSet();
            try
            {
                ds1 = dept.GetAllDS();

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return ds1.Tables[0];
        }
        public void Fill_TreeView(string EmpCode, TreeView DeptTree)
        {
            TreeNode Root = new TreeNode();
            DataTable Ddt = LoadDeptTable(EmpCode);
            // "---" gives a synthetic root with ID "ZZZ". Otherwise the root takes the name and
            // code of the table's first row, and that row is then found as the root and skipped,
            // so its employees are not attached.
            if (EmpCode == "---")
            {
                Root.Text = "所有职员";
                Root.ID = "ZZZ";
            }
            else
            {
                Root.Text = Ddt.Rows[0]["DPTNAME"].ToString();
                Root.ID = Ddt.Rows[0]["DPTCODE"].ToString();
            }
            // Every node gets the "_parent" target, so following a node's link opens it in the
            // parent frame.
            Root.Target = "_parent";
            DeptTree.Nodes.Add(Root);

            bool flag = true;

            while (flag)
            {
                flag = false;
                for (int i = 0; i < Ddt.Rows.Count; i++)
                {
                    TreeNode DTreeNode = new TreeNode();
                    DTreeNode.Text = Ddt.Rows[i]["DPTNAME"].ToString();
                    DTreeNode.ID = Ddt.Rows[i]["DPTCODE"].ToString();
                    DTreeNode.Target = "_parent";

                    // Employees are queried before it is known whether the department can be
                    // placed in this pass, so a department whose parent is still missing is
                    // queried again on every pass until it is attached.
                    if (FindInTreeView(DTreeNode.ID, DeptTree) == null)
                    {
                        System.Data.DataTable Edt = LoadEmpTable(DTreeNode.ID);
                        foreach (System.Data.DataRow dr in Edt.Rows)
                        {
                            TreeNode pTn = new TreeNode();
                            pTn.Text = dr["EMPNAME"].ToString();
                            // Employee node IDs are "EMP" followed by the code, so code 1001 gives
                            // "EMP1001".
                            pTn.ID = "EMP" + dr["EMPCODE"].ToString();
                            pTn.Target = "_parent";
                            DTreeNode.Nodes.Add(pTn);
                        }

                        // Departments whose parent code is "ZZZ" go under the root in either root
                        // mode. Any other department waits for its parent to appear, with the same
                        // pass-until-stable rule as the other fill methods.
                        if (Ddt.Rows[i]["DPTCODE_P"].ToString() == "ZZZ")
                        {
                            Root.Nodes.Add(DTreeNode);
                            flag = true;
                        }
                        else
                        {
                            TreeNode tn = FindInTreeView(Ddt.Rows[i]["DPTCODE_P"].ToString(), DeptTree);
                            if (tn != null)
                            {
                                tn.Nodes.Add(DTreeNode);
                                flag = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
