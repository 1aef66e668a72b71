/*
 * Checks the in-memory tables that OjbData builds without any database: a flat grouped list and a
 * hierarchy linked by parent ids.
 */
using System.Data;
using Xunit;

namespace OjbDataTests
{
    public class OjbDataTests
    {
        [Fact]
        public void GetMakesTheGroupedRows()
        {
            DataTable tab = new OjbData().Get();
            Assert.Equal(666, tab.Rows.Count);
            Assert.Equal("ID：0014", tab.Rows[14]["id"]);
            Assert.Equal("分组：2", tab.Rows[14]["group"]);
        }

        [Fact]
        public void GetHierarchyLinksChildrenToParents()
        {
            DataTable tab = new OjbData().GetHierarchy();
            Assert.Equal(11, tab.Rows.Count);
            DataRow dongcheng = tab.Select("id = 8")[0];
            // The row with id 8 is looked up first, and its parentId then finds the parent row's
            // name.
            Assert.Equal("北京", tab.Select("id = " + dongcheng["parentId"])[0]["name"]);
        }
    }
}
