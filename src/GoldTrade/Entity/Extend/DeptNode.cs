using System;
using System.Collections.Generic;
using Model;

namespace Entity.Extend
{
    /// <summary>
    /// A department with its sub-departments. A department's parent is the department whose
    /// DeptCode is the longest proper prefix of its own code.
    /// </summary>
    public class DeptNode : DeptInfo
    {
        public IList<DeptNode> Children { get; set; }

        /// <summary>
        /// The tree under parentcode ("" for the top) built from the flat list.
        /// </summary>
        public static IList<DeptNode> Fill(string parentcode, IList<DeptInfo> list)
        {
            IList<DeptNode> nodes = new List<DeptNode>();
            foreach (DeptInfo info in list)
            {
                if (ParentCode(info.DeptCode, list) != parentcode) continue;
                DeptNode node = new DeptNode { Guid = info.Guid, DeptCode = info.DeptCode, DeptName = info.DeptName, Status = info.Status };
                node.Children = Fill(info.DeptCode, list);
                nodes.Add(node);
            }
            return nodes;
        }

        public static DeptNode FindNode(IList<DeptNode> nodes, Guid guid)
        {
            if (nodes == null) return null;
            foreach (DeptNode node in nodes)
            {
                if (node.Guid == guid) return node;
                DeptNode found = FindNode(node.Children, guid);
                if (found != null) return found;
            }
            return null;
        }

        public static bool Contains(IList<DeptNode> nodes, Guid guid)
        {
            return FindNode(nodes, guid) != null;
        }

        /// <summary>
        /// Adds every node of the trees to list, depth first.
        /// </summary>
        public static void GetAllDeptNodes(IList<DeptNode> nodes, ref IList<DeptNode> list)
        {
            if (nodes == null) return;
            foreach (DeptNode node in nodes)
            {
                list.Add(node);
                GetAllDeptNodes(node.Children, ref list);
            }
        }

        private static string ParentCode(string code, IList<DeptInfo> list)
        {
            string parent = "";
            foreach (DeptInfo info in list)
                if (info.DeptCode.Length < code.Length && code.StartsWith(info.DeptCode) && info.DeptCode.Length > parent.Length)
                    parent = info.DeptCode;
            return parent;
        }
    }
}
