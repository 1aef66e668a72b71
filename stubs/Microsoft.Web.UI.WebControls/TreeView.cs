// Replacement for the outside library Microsoft.Web.UI.WebControls (IE WebControls), written from
// its callers: a TreeView holds its top-level nodes and the index path of the selected node.
namespace Microsoft.Web.UI.WebControls
{
    public class TreeView
    {
        private TreeNodeCollection nodes = new TreeNodeCollection(null);
        private string selectedNodeIndex = "0";

        /// <summary>The top-level nodes.</summary>
        public TreeNodeCollection Nodes
        {
            get { return nodes; }
        }

        /// <summary>Path of child positions from the top level to the selected node, e.g. "0.2.1".</summary>
        public string SelectedNodeIndex
        {
            get { return selectedNodeIndex; }
            set { selectedNodeIndex = value; }
        }
    }
}
