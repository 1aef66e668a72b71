/*
 * xUnit tests that drive the business-layer classes against one shared database and a site folder
 * on disk. SiteDb is the class fixture: its constructor points the static connection string at the
 * new file, seeds three modules, creates the site folder and records it in AppDomain data as the
 * application root. Request then installs an HttpContext whose MapPath resolves into that folder.
 * Tests that read response cookies or delete files call Request first. All tests share one fixture
 * and run in no fixed order, so rows pile up, names are kept unique and counts are checked
 * relatively.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI.WebControls;
using Example;
using Weldedor.Bll;
using Weldedor.Model;
using Xunit;

namespace Weldedor.Tests
{
    /// <summary>A fresh database from src/Weldedor/schema.sql with three modules, and a site folder for the request.</summary>
    public class SiteDb
    {
        public readonly string File = Db.Create("Weldedor");
        /// <summary>
        /// Folder named "site" beside the database file; MapPath and the file-deletion tests
        /// resolve paths under it.
        /// </summary>
        public readonly string Site;

        public SiteDb()
        {
            // a request turns the program into a web site, whose settings come from elsewhere: the field is set here
            Weldedor.DAL.SqlHelper.connectionString = Db.ConnectionString(File);
            // Module IDs 1 to 3 are what role tests use: "1,2," and "3" are accepted, "1,99" is
            // refused, and GetModeule is expected to return three rows.
            Db.Exec(File, "insert into T_Module (ModuleID, ModuleName) values (1,'news'),(2,'movies'),(3,'admins')");
            Site = Path.Combine(Path.GetDirectoryName(File), "site");
            Directory.CreateDirectory(Site);
            // Set before any HttpContext is built, so the hosting runtime takes the site folder as
            // the physical root and "/" as the virtual root.
            AppDomain.CurrentDomain.SetData(".appPath", Site + "/");
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>A request to the site, as the web server would make it.</summary>
        public void Request()
        {
            // Each call replaces HttpContext.Current with a new context, so cookies written by an
            // earlier test are not seen by a later one.
            HttpContext.Current = new HttpContext(new SiteRequest(Site));
        }

        /// <summary>
        /// Serves default.aspx at the virtual root with an empty query, and sends page output to a
        /// StringWriter.
        /// </summary>
        private class SiteRequest : SimpleWorkerRequest
        {
            private readonly string site;

            public SiteRequest(string site) : base("/", site, "default.aspx", "", new StringWriter())
            {
                this.site = site;
            }

            /// <summary>
            /// Joins the site folder with the virtual path minus its leading slashes, e.g.
            /// "/flv/weld.flv" becomes Site + "/flv/weld.flv".
            /// </summary>
            public override string MapPath(string virtualPath)
            {
                return site + "/" + virtualPath.TrimStart('/');
            }
        }
    }

    /// <summary>
    /// IClassFixture gives every test in this class the same SiteDb, and so the same database.
    /// </summary>
    public class WeldedorTests : IClassFixture<SiteDb>
    {
        private readonly SiteDb db;

        public WeldedorTests(SiteDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// Creates a class under the given parent, then looks up its ID by name. Names must differ
        /// across tests, because the lookup takes a single scalar from whatever rows match.
        /// </summary>
        private string ClassOf(string name, string parent)
        {
            new B_aClass().CreateClass(new[] { name, parent, "1", "0" });
            return Db.Scalar(db.File, "select ClassID from T_aClass where ClassName=@p0", name).ToString();
        }

        /// <summary>
        /// The module list ends with a comma; the login test expects the decoded Purview cookie
        /// value to read "1,2".
        /// </summary>
        private string EditorsRole()
        {
            new B_Role().CreateRole("Editors", "edit news", "1,2,");
            return Db.Scalar(db.File, "select RoleID from T_Role where RoleName='Editors'").ToString();
        }

        [Fact]
        public void AdminsCreateLoginAndUpkeep()
        {
            db.Request();
            string role = EditorsRole();
            B_Admin b = new B_Admin();
            // As asserted, GetCountAdmin is true while the name is free and false once the admin
            // exists.
            Assert.True(b.GetCountAdmin("boss"));
            Assert.True(b.CreateAdmin(new[] { "boss", "Big Boss", "secret", "b@x", role }));
            Assert.False(b.GetCountAdmin("boss"));
            Assert.True(b.login("boss", "secret"));
            // Login writes the admin name, the URL-encoded purview and the role name as values of
            // one response cookie.
            HttpCookie cookie = HttpContext.Current.Response.Cookies["xhhqzx"];
            Assert.Equal(new[] { "boss", "1,2", "Editors" }, new[] { cookie.Values["admin"], HttpUtility.UrlDecode(cookie.Values["Purview"]), cookie.Values["RoleName"] });
            // The count comes back as a 64-bit integer, so the expected value must be 1L. It is 1
            // after the single login above.
            Assert.Equal(1L, b.GetAdminDataRow("boss")["LoginTimes"]);
            Assert.True(b.UpdateAdmin(new[] { "Boss", "c@x" }, "boss"));
            Assert.Equal("c@x", b.GetAdminByDataTable().Select("AdminName='boss'")[0]["Email"]);
            Assert.True(b.Delete("boss"));
        }

        [Fact]
        public void LoginAndPasswordRules()
        {
            db.Request();
            B_Admin b = new B_Admin();
            // Role "0" and an empty email are accepted at creation.
            b.CreateAdmin(new[] { "ed", "Ed", "pw", "", "0" });
            Assert.False(b.login("ed", "bad"));
            Assert.False(b.login("nobody", "pw"));
            // The three-argument UpdatePwd checks the old password first, so a wrong one leaves
            // "pw" in force.
            Assert.False(b.UpdatePwd("bad", "new", "ed"));
            Assert.True(b.UpdatePwd("pw", "new", "ed"));
            Assert.True(b.login("ed", "new"));
            // The two-argument overload sets the password without an old one.
            Assert.True(b.UpdatePwd("reset", "ed"));
            Assert.True(b.login("ed", "reset"));
        }

        [Fact]
        public void RolesAndTheirModules()
        {
            B_Role r = new B_Role();
            Assert.True(r.CreateRole("Viewers", "read", "3"));
            string id = Db.Scalar(db.File, "select RoleID from T_Role where RoleName='Viewers'").ToString();
            Assert.Equal("3", r.GetModuleID(id));
            // Replaces the module list instead of adding to it.
            r.upModeuleInRole(id, "1,2");
            Assert.Equal("1,2", r.GetModuleID(id));
            Assert.True(r.upDateRoel(new[] { "Readers", "read all" }, id));
            Assert.Equal(3, r.GetModeule().Rows.Count);
            r.DeleteRole(id);
            // After deletion, GetModuleID yields "0" for the missing role.
            Assert.Equal("0", r.GetModuleID(id));
            Assert.Empty(r.showRoleList().Select("RoleName='Readers'"));
        }

        [Fact]
        public void RoleWithUnknownModuleOrTakenNameIsNotCreated()
        {
            B_Role r = new B_Role();
            // Module 99 is not in T_Module; the create fails and, as the next line checks, leaves
            // no role row behind.
            Assert.False(r.CreateRole("Broken", "", "1,99"));
            Assert.Empty(r.showRoleList().Select("RoleName='Broken'"));
            Assert.True(r.CreateRole("Twice", "", ""));
            Assert.False(r.CreateRole("Twice", "", "1"));
        }

        [Fact]
        public void ArticleClassesTreeAndNavigation()
        {
            B_aClass c = new B_aClass();
            string top = ClassOf("Products", "0"), child = ClassOf("Pumps", top), leaf = ClassOf("Small pumps", child);
            // One argument: false because the name is taken. With an ID: true because the only
            // match is that same class.
            Assert.False(c.check("Pumps"));
            Assert.True(c.check("Pumps", child));
            // The class and all its descendants, joined by commas in order top, child, leaf.
            Assert.Equal(top + "," + child + "," + leaf, c.GetClassID(top));
            // Breadcrumb from the root down to the given class, each link built from the "c"
            // prefix plus the class ID.
            Assert.Equal("—><a  href='c" + top + "'>Products</a>—><a  href='c" + child + "'>Pumps</a>", c.GetParentClassName("c", child));
            DropDownList drop = new DropDownList();
            c.BindData(c.GetClassDataTable(), int.Parse(top), "", drop);
            // Binding from parent top lists its direct children, each prefixed with "├-".
            Assert.Equal("├-Pumps", drop.Items[0].Text);
            Menu menu = new Menu();
            c.InitMenu(top, menu);
            Assert.Equal("Small pumps", menu.Items[0].ChildItems[0].Text);
            TreeView tree = new TreeView();
            c.InitTree(tree);
            Assert.Equal("Pumps", tree.Nodes[0].ChildNodes[0].Text);
            Assert.Contains("<IMG", c.GetDataTableTree(int.Parse(top)).Rows[0]["ClassName"].ToString());
            // Keeps parent child but changes the third value from "1" to "0", after which
            // IsAddNews reads false.
            Assert.True(c.UpdateClass(new[] { "Big pumps", child, "0", "0" }, leaf));
            Assert.Equal("Big pumps", c.GetClassName(leaf));
            Assert.False(c.IsAddNews(leaf));
            Assert.Equal(int.Parse(child), c.GetObject(leaf).ParentID);
            c.Delete(leaf);
            Assert.Null(c.GetObject(leaf));
        }

        [Fact]
        public void ArticlesCreatePageAndList()
        {
            string news = ClassOf("News", "0"), local = ClassOf("Local", news);
            B_Article a = new B_Article();
            Assert.True(a.Create(new[] { news, "First", "ann", "text", "", "1", "0", "1" }));
            // Only Second and Third carry a picture, and Second alone has the last three values
            // set.
            Assert.True(a.Create(new[] { local, "Second", "bob", "text", "p.jpg", "1", "1", "5" }));
            Assert.True(a.Create(new[] { local, "Third", "bob", "text", "q.jpg", "0", "0", "0" }));
            string ids = new B_aClass().GetClassID(news);
            Assert.Equal(3, a.GetCountByClassID(ids));
            // Pages hold two rows, so page 1 of the three articles holds one. Page 0 starts with
            // Second.
            Assert.Equal("Second", a.GetArticleRetDataSetByClassID(2, 0, ids).Tables[0].Rows[0]["Title"]);
            Assert.Single(a.GetArticleRetDataSetByClassID(2, 1, ids).Tables[0].Rows);
            Assert.Equal(2, a.GetArticleRetDataSetByClassIDindex(ids, 5).Tables[0].Rows.Count);
            Assert.Equal("Second", a.GetArticleRetDataSetByClassIDsort(ids, 1).Tables[0].Rows[0]["Title"]);
            Assert.Equal("Second", a.GetTopNews(ids)["Title"]);
            // Passing only the top class ID leaves out the articles filed under Local, and nothing
            // qualifies.
            Assert.Null(a.GetTopNews(news));
            Assert.Equal(2, a.GetPhotoList("5", ids).Tables[0].Rows.Count);
            Assert.Single(a.GetPhotoListindex("5", ids).Tables[0].Rows);
            // Other tests also add articles, so the count is compared with the method's own total
            // rather than a fixed number.
            Assert.Equal(a.GetAllPhotoCount(), a.GetAllPhoto(10, 0).Tables[0].Rows.Count);
            Assert.Equal(2, a.GetCountArticle("Author='bob'"));
            Assert.Equal("Third", a.GetArticle(1, 0, "Author='bob'").Tables[0].Rows[0]["Title"]);
            Assert.True(a.GetindexTopDataSet(10).Tables[0].Rows.Count >= 2);
        }

        [Fact]
        public void ArticleUpdateHitsAndDeleteWithItsFiles()
        {
            db.Request();
            B_Article a = new B_Article();
            a.Create(new[] { "0", "Draft", "me", "x", "", "0", "0", "0" });
            // The largest ID is the row just created.
            string id = Db.Scalar(db.File, "select max(ArticleID) from T_Article").ToString();
            Assert.True(a.update(new[] { "0", "Final", "me", "y", "", "0", "0", "0" }, id));
            // Adds one to Hits, which the next lines expect to be 1.
            a.UpDateRec(id);
            M_Article m = a.GetArticleObj(id);
            Assert.Equal(new object[] { "Final", 1, "0" }, new object[] { m.Title, m.Hits, a.GetClassID(id) });
            // An article's files are a folder File/a{id} and a page File/a{id}.htm under the site;
            // DeleteFile removes both through MapPath.
            string folder = Path.Combine(db.Site, "File", "a" + id);
            Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(folder + ".htm", "page");
            Assert.True(a.DeleteRec(id));
            a.DeleteFile("a" + id);
            Assert.False(Directory.Exists(folder) || System.IO.File.Exists(folder + ".htm"));
            // The row is gone, so a second delete reports false.
            Assert.False(a.DeleteRec(id));
            Assert.Null(a.GetArticleObj(id));
            a.Create(new[] { "0", "x1", "", "", "", "0", "0", "0" });
            a.Create(new[] { "0", "x2", "", "", "", "0", "0", "0" });
            // Delete takes a comma-separated ID list, which group_concat produces; 'x_' matches x1
            // and x2.
            a.Delete(Db.Scalar(db.File, "select group_concat(ArticleID) from T_Article where Title like 'x_'").ToString());
            Assert.Equal(0, a.GetCountArticle("Title like 'x_'"));
        }

        [Fact]
        public void FlvMoviesByHitsAndDeleteFile()
        {
            db.Request();
            B_flvmovie f = new B_flvmovie();
            f.Create(new[] { "7", "Plant tour", "flv/tour.flv", "", "1", "0" });
            f.Create(new[] { "7", "Welding", "flv/weld.flv", "", "0", "0" });
            string weld = Db.Scalar(db.File, "select ArticleID from T_Flv where Title='Welding'").ToString();
            f.UpDateRec(weld);
            // Ordered by hits, so Welding, hit once above, comes before Plant tour.
            Assert.Equal("Welding", f.GetArticleRetDataSetByClassIDhits("7", 1).Tables[0].Rows[0]["Title"]);
            Assert.Equal("flv/weld.flv", f.GetArticleObj(weld).FlvUrl);
            Directory.CreateDirectory(Path.Combine(db.Site, "flv"));
            System.IO.File.WriteAllText(Path.Combine(db.Site, "flv", "weld.flv"), "movie");
            // Takes a virtual path with a leading slash, which MapPath resolves into the site
            // folder.
            f.DeleteFile("/flv/weld.flv");
            Assert.False(System.IO.File.Exists(Path.Combine(db.Site, "flv", "weld.flv")));
            Assert.Equal(2, f.GetCountByClassID("7"));
        }

        [Fact]
        public void SiteBaseInfo()
        {
            B_WebSitBaseInfoControler w = new B_WebSitBaseInfoControler();
            Assert.True(w.AddWebSitBaseInfo(new WebSitBaseInfo { SiteName = "Weld Co", SiteUrl = "http://localhost/" }));
            WebSitBaseInfo info = w.GetWebSitBaseInfo()[0];
            info.Tel = "555";
            Assert.True(w.UpdateWebSitBaseInfo(info));
            Assert.Equal("555", w.GetWebSitBaseInfo()[0].Tel);
            // No row has ID 99, so the update reports false.
            Assert.False(w.UpdateWebSitBaseInfo(new WebSitBaseInfo { ID = 99 }));
        }
    }
}
