/*
 * Checks the department, employee and device tree helpers of GetTreeView, how it collects checked
 * nodes, the appSettings XML reader and writer, and the text log writer. The tree tests read the
 * shared department data, while the XML and log tests work on temporary files of their own.
 */
using System.IO;
using AlviRia.BLL;
using Microsoft.Web.UI.WebControls;
using Xunit;

namespace AlviRia.Tests
{
    [Collection("AlviRia")]
    public class ToolTests
    {
        /// <summary>
        /// The fixture is requested so that the collection's data exists; it is not kept.
        /// </summary>
        public ToolTests(AlviRiaDb db)
        {
        }

        [Fact]
        public void DepartmentTreesAndPaths()
        {
            TreeView tree = new TreeView();
            new GetTreeView().FillRptTree("E02", tree);
            Assert.Equal("000", tree.Nodes[0].ID);
            Assert.Equal("003", new GetTreeView().FindInTreeView("003", tree).ID);
            // Given a root, the path starts below that root; without one, it starts at the top
            // department and is prefixed by its area in brackets.
            Assert.Equal("食堂/一餐厅", new GetTreeView().GetDptStr("000", "003"));
            Assert.Equal("(东区)结算中心/食堂/一餐厅", new GetTreeView().GetDptStr("003"));
            Assert.Equal("计算机学院/软件系", new GetTreeView().GetCustDptStr("0101"));
            Assert.Equal("一号站/1号口/一餐1号机", new GetTreeView().GetDevStr("Term11"));

            TreeView emps = new TreeView();
            new GetTreeView().FillEmpTree("E02", emps);
            Assert.Equal("E02", emps.Nodes[0].Nodes[0].ID); // E02 itself, then the staff of 002 (E03) and 004 (E01)
            Assert.Equal("E03", emps.Nodes[0].Nodes[1].ID);
            Assert.Equal("E01", emps.Nodes[0].Nodes[2].ID);
        }

        [Fact]
        public void CheckedNodesAreCollected()
        {
            GetTreeView gt = new GetTreeView();
            TreeView tree = new TreeView();
            gt.TreeFill("E02", tree);
            tree.Nodes[0].Nodes[0].Checked = true; // 002 and below
            // "0.0" addresses the first child of the first root node, the one just checked, and
            // its own children then lose their checkboxes.
            gt.Checked(tree, "0.0");
            Assert.False(tree.Nodes[0].Nodes[0].Nodes[0].CheckBox);
            gt.GetAllCheckedNodes(tree);
            // The child is collected before its checked parent.
            Assert.Equal("003", gt.TreeList[0].ToString());
            Assert.Equal("002", gt.TreeList[1].ToString());
            Assert.IsType<string>(gt.TreeList[1]); // the checked parent is recorded by its ID, like a leaf
        }

        [Fact]
        public void XmlSettingsAreWrittenAndRead()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<configuration><appSettings><add key=\"a\" value=\"1\" /></appSettings></configuration>");
            Xml xml = new Xml();
            // An existing key gets its value replaced, and an absent key is added.
            xml.SetXmlFileValue(file, "a", "2");
            xml.SetXmlFileValue(file, "b", "3");
            string a = "", b = "", c = "keep";
            xml.GetXmlFileValue(file, "a", ref a);
            xml.GetXmlFileValue(file, "b", ref b);
            // A key that is not in the file leaves the ref value as it was.
            xml.GetXmlFileValue(file, "c", ref c);
            Assert.Equal(new[] { "2", "3", "keep" }, new[] { a, b, c });
        }

        [Fact]
        public void SystemLogAppendsLines()
        {
            string file = Path.GetTempFileName();
            // log writes a line that ends in a tab and the message; xfjl writes the message alone.
            sysLog.log(file, "登录");
            sysLog.xfjl(file, "消费");
            string[] lines = File.ReadAllLines(file);
            Assert.EndsWith("\t登录", lines[0]);
            Assert.Equal("消费", lines[1]);
        }
    }
}
