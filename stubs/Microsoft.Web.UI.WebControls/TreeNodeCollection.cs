// Replacement for the outside library Microsoft.Web.UI.WebControls (IE WebControls), written from
// its callers: the ordered child nodes of a TreeView or a TreeNode.
using System.Collections;

namespace Microsoft.Web.UI.WebControls
{
    public class TreeNodeCollection : IEnumerable
    {
        private ArrayList list = new ArrayList();
        private TreeNode owner;

        internal TreeNodeCollection(TreeNode owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public TreeNode this[int index]
        {
            get { return (TreeNode)list[index]; }
        }

        public void Add(TreeNode node)
        {
            node.parent = owner;
            list.Add(node);
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
