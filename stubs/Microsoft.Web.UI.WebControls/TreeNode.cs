// Replacement for the outside library Microsoft.Web.UI.WebControls (IE WebControls), written from
// its callers: a tree node with its ID, text, check box state and child nodes.
namespace Microsoft.Web.UI.WebControls
{
    public class TreeNode
    {
        private TreeNodeCollection nodes;
        private string id = "";
        private string text = "";
        private string target = "";
        private bool checkBox;
        private bool isChecked;
        private bool expanded;
        internal TreeNode parent;

        public TreeNode()
        {
            nodes = new TreeNodeCollection(this);
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public string Target
        {
            get { return target; }
            set { target = value; }
        }

        public bool CheckBox
        {
            get { return checkBox; }
            set { checkBox = value; }
        }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; }
        }

        public TreeNodeCollection Nodes
        {
            get { return nodes; }
        }

        /// <summary>The node this one was added under; null for a top-level node.</summary>
        public TreeNode Parent
        {
            get { return parent; }
        }

        /// <summary>A node stands for its ID, as the callers look nodes up by it.</summary>
        public override string ToString()
        {
            return id;
        }
    }
}
