/*
 * Exercises the service's business-layer classes against the one database that the TelecomSvc
 * collection fixture builds: user logon, group members, permissions and the function menus they
 * open, control values, short-number prefixes, visit recording and the approval lookup. Each test
 * seeds rows, either through the fixture's Exec or through a class's own save method. It then
 * reads them back through the class under test and asserts on cells of the returned DataSet. All
 * tests in the collection share that database. Each test therefore keys its rows on its own ids
 * (group G1, objects pa and fu, control name CV_TYPE, fresh Guids), which keeps one test's rows
 * out of another test's counts.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using BLL.AD;
using BLL.com.dalbero.wf;
using BLL.Config;
using CommonFuns;
using Websharp.Base;
using Xunit;

namespace TelecomSvc.Tests
{
    /// <summary>Users, groups, permissions, functions, control values, short numbers, visits and the approval lookup.</summary>
    [Collection("TelecomSvc")]
    public class AdTests
    {
        /// <summary>
        /// The collection fixture, the same instance for every test here; its Exec and Scalar run
        /// SQL directly against the database file that the business classes are configured to use.
        /// </summary>
        private readonly TelecomDb db;

        /// <summary>
        /// xUnit passes in the single TelecomDb created for the TelecomSvc collection.
        /// </summary>
        public AdTests(TelecomDb db)
        {
            this.db = db;
        }

        [Fact]
        public void UsersLogOnAndAreSaved()
        {
            QueryParameterCollection user = new QueryParameterCollection();
            user.Add("@trantype", "NEW");
            user.Add("@logonname", "zoe");
            // The stored password is already encoded with Encrypt, while DoUserLogon below is
            // given the plain text, so logon has to apply the same encoding for the match to
            // succeed.
            user.Add("@password", new Encrypt().Encode("s3cret"));
            user.Add("@fullname", "Zoe");
            eUsers users = new eUsers();
            Assert.True(users.Save(user));
            // A matching name and password give a DataSet whose first row carries the stored
            // fullname; a wrong password or an unknown name gives null rather than an empty set.
            Assert.Equal("Zoe", users.DoUserLogon("zoe", "s3cret").Tables[0].Rows[0]["fullname"]);
            Assert.Null(users.DoUserLogon("zoe", "wrong"));
            Assert.Null(users.DoUserLogon("nobody", "s3cret"));
            // Saving the same NEW parameters a second time throws, so an existing logon name is
            // refused instead of being added twice.
            Assert.Throws<Exception>(() => users.Save(user));
        }

        [Fact]
        public void GroupMembersAreAddedFoundAndRemoved()
        {
            db.Exec("insert into egroup (groupid, groupname, type) values ('G1', 'Signers', 'users')");
            db.Exec("insert into eusers (logonname, fullname) values ('g1a', 'A'), ('g1b', 'B')");
            // This signnodes row names g1a as a signer on request GR, which is what
            // LoadUsersbyUserType checks below.
            db.Exec("insert into signnodes (reqno, seqno, signer) values ('GR', 1, 'g1a')");
            eGroupMember members = new eGroupMember();
            foreach (string refid in new[] { "g1a", "g1b" })
            {
                EntityData member = members.GetEmptyEntity();
                // Values follow the empty entity's column order: group id, member ref id, then a
                // sort number one past the current maximum, giving 1 and then 2.
                member.Tables[0].Rows.Add("G1", refid, members.GetMaxSortNo("G1") + 1);
                Assert.True(members.NewMemmber(member));
            }
            EntityData again = members.GetEmptyEntity();
            again.Tables[0].Rows.Add("G1", "g1a", 9);
            // Adding g1a to G1 again returns false, and the maximum sort number stays 2, so the
            // duplicate with sort number 9 was not written.
            Assert.False(members.NewMemmber(again));
            Assert.Equal(2, members.GetMaxSortNo("G1"));
            Assert.Equal("Signers", new eGroup().LoadGroup("users").Tables[0].Rows[0]["groupname"]);
            // With false, members already signing on GR are left out, leaving only g1b; with true,
            // both members come back.
            Assert.Equal("g1b", new eUsers().LoadUsersbyUserType("G1", "GR", false).Tables[0].Rows[0]["logonname"]);
            Assert.Equal(2, new eUsers().LoadUsersbyUserType("G1", "GR", true).Tables[0].Rows.Count);
            EntityData found = members.FindMembers("G1");
            // DeleteMember takes the entity returned by FindMembers and removes the members it
            // holds, after which the group has no rows.
            members.DeleteMember(found);
            Assert.Empty(members.FindMembers("G1").Tables[0].Rows);
        }

        [Fact]
        public void PermissionsAddRightsToTheUser()
        {
            QueryParameterCollection grant = new QueryParameterCollection();
            grant.Add("@trantype", "NEW");
            grant.Add("@objectid", "pa");
            grant.Add("@functionid", "F9");
            grant.Add("@rights", "Edit");
            grant.Add("@stationid", "S1");
            // A successful NEW grant returns an empty string.
            Assert.Equal("", new ePermission().Save(grant));
            // This second row grants view for the same object and function but with enabled 0; the
            // asserts below show that it does not turn View on.
            db.Exec("insert into epermission (objectid, functionid, rights, enabled, stationid) values ('pa', 'F9', 'view', 0, 'S1')");
            // With false as the first argument, the flags come from pa's enabled rows only, giving
            // Edit true, View false and Delete false.
            DataRow rights = new eFunctions(false, "pa").LoadPermission("F9").Tables[0].Rows[0];
            Assert.True((bool)rights["Edit"]);
            Assert.False((bool)rights["View"]);
            Assert.False((bool)rights["Delete"]);
            // With true as the first argument, Delete is on even though no row grants it.
            Assert.True((bool)new eFunctions(true, "pa").LoadPermission("F9").Tables[0].Rows[0]["Delete"]);
            // LoadFuncPerList lists both F9 rows at station S1, including the disabled one.
            Assert.Equal(2, new ePermission().LoadFuncPerList("F9", "S1").Tables[0].Rows.Count);
        }

        [Fact]
        public void FunctionMenusFollowPermissions()
        {
            // Seeds a tree M0 > M1 > M11 plus a sibling M2. M1's description embeds a SQL query in
            // angle brackets, which LoadSubFunction replaces with its result.
            db.Exec("insert into efunction (funid, parentid, funname, funlevel, sortno, funurl, description) values " +
                "('M0', '0', 'Service', 0, 1, null, null), ('M1', 'M0', 'Requests', 1, 1, 'req.ascx', 'Open: <select count(*) from efunction where parentid=''M0''>'), " +
                "('M2', 'M0', 'Reports', 1, 2, 'rep.ascx', ''), ('M11', 'M1', 'New', 2, 1, 'new.ascx', '')");
            // Only M1 is granted to fu; that is enough for its parent M0 to appear as a main
            // function.
            db.Exec("insert into epermission (objectid, functionid, rights, stationid) values ('fu', 'M1', 'view', 'S1')");
            Assert.Equal("M0", new eFunctions(true, "fu").LoadMainFunction().Tables[0].Rows[0]["funid"]);
            Assert.Equal("M0", new eFunctions(false, "fu").LoadMainFunction().Tables[0].Rows[0]["funid"]);
            // A user with no permission rows gets no main functions when the first argument is
            // false.
            Assert.Empty(new eFunctions(false, "other").LoadMainFunction().Tables[0].Rows);
            // The bracketed query counts the children of M0 (M1 and M2), so the description comes
            // back as Open: 2.
            Assert.Equal("Open: 2", new eFunctions(true, "fu").LoadSubFunction("M0", 1).Tables[0].Rows[0]["description"]);
            // With false, getFunctions returns only the permitted children of M0, so M2 is left
            // out.
            Assert.Equal("Requests", ((DataRow)Assert.Single(new eFunctions(false, "fu").getFunctions("M0").Tables[0].Rows))["funname"]);
            // getLbItemName returns one table per level from the root down: table 0 holds Service,
            // table 2 holds New.
            DataSet path = new eFunctions().getLbItemName("M11");
            Assert.Equal("Service", path.Tables[0].Rows[0][0]);
            Assert.Equal("New", path.Tables[2].Rows[0][0]);
            // GetPath joins the same chain of names with >>.
            Assert.Equal("Service>>Requests>>New", new eFunctions().GetPath("M11"));
            // Maps a control file name back to the funid whose funurl equals it.
            Assert.Equal("M2", new eFunctions().getFuncByUserControlName("rep.ascx"));
            Assert.True(new eFunctions().IsInFunction("x", "M11"));
            Assert.Contains(new eFunctions().GetEntityBuilder("efunction").Tables[0].Columns.Cast<DataColumn>(), c => c.ColumnName == "funurl");
            // Two consecutive calls differ by exactly one, so each call hands out the next key
            // rather than repeating the last.
            Assert.Equal(long.Parse(new eFunctions().getFuncNextKey()) + 1, long.Parse(new eFunctions().getFuncNextKey()));
        }

        [Fact]
        public void ControlValuesAndTheirDescriptions()
        {
            // Value A exists in en only, while B has an en row and a fr row with different seqnos
            // and descriptions, so the language decides which description B gets.
            db.Exec("insert into econtrolvalue (controlname, seqno, controlvalue, description, refno1, lngver) values " +
                "('CV_TYPE', 1, 'A', 'Alpha', 'r1', 'en'), ('CV_TYPE', 4, 'B', 'Beta', 'r2', 'en'), ('CV_TYPE', 5, 'B', 'Bêta', 'r3', 'fr')");
            eControlValue values = new eControlValue();
            Assert.Equal(3, values.LoadControlValue("CV_TYPE").Tables[0].Rows.Count);
            // The maximum seqno is taken across languages (5, from the fr row); a control name
            // with no rows gives 0.
            Assert.Equal(5, values.GetMaxSeqNo("CV_TYPE"));
            Assert.Equal(0, values.GetMaxSeqNo("CV_NONE"));
            Assert.Equal("Bêta", values.LoadDescription("CV_TYPE", "B", "fr"));
            // A value with no row gives an empty string, not null.
            Assert.Equal("", values.LoadDescription("CV_TYPE", "C", "fr"));
            // Holds only the en rows; ValueTranToDescription and ValueTranToRef look a value up in
            // this set and return its description or its refno1.
            DataSet english = values.LoadMultipleValue("CV_TYPE", "en");
            Assert.Equal("Beta", values.ValueTranToDescription(english, "B"));
            Assert.Equal("r1", values.ValueTranToRef(english, "A"));
            // A value containing a single quote is looked up without error and, matching no row,
            // returns an empty string.
            Assert.Equal("", values.ValueTranToDescription(english, "O'Neil"));
        }

        [Fact]
        public void ExistingShortNumberPrefixesAreFound()
        {
            Guid area = Guid.NewGuid(), provider = Guid.NewGuid();
            // Three numbers for one area and provider; the Guids are bound as strings through @p0
            // and @p1.
            db.Exec("insert into ShortNoTotalList (ShortNo, AreaId, ShortNoProviderId) values ('610001', @p0, @p1), ('610002', @p0, @p1), ('620000', @p0, @p1)", area.ToString(), provider.ToString());
            // Prefixes are the first two characters, with repeats collapsed: 610001 and 610002
            // both give 61, and 620000 gives 62.
            Assert.Equal(new[] { "61", "62" }, new eShortNo(area, provider).GetExistShortNoPrefixs());
            // Another area id matches no rows.
            Assert.Empty(new eShortNo(Guid.NewGuid(), provider).GetExistShortNoPrefixs());
        }

        /// <summary>
        /// An empty Page subclass, so that a page object can be built directly; the recorded class
        /// name is still System.Web.UI.Page, as the assertion shows.
        /// </summary>
        private class VisitedPage : Page
        {
        }

        [Fact]
        public void VisitsAreRecorded()
        {
            // A context for home.aspx with an empty query string; the response writes into a
            // StringWriter that nothing reads.
            HttpContext context = new HttpContext(new HttpRequest("home.aspx", "http://localhost/home.aspx", ""), new HttpResponse(new StringWriter()));
            // Attaches an in-process session with id sid-1, which Record stores as the sessionid.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("sid-1", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // outside ASP.NET hosting the page gets the context and request that ProcessRequest would give it
            // (HttpContext.Current is left unset: under Mono it would turn the config over to web.config)
            Page page = new VisitedPage();
            // These are private field names of Page; if GetField finds no such field it returns
            // null, and the SetValue call then throws.
            typeof(Page).GetField("_context", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, context);
            typeof(Page).GetField("_request", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, context.Request);
            // Writes one evisitstatistics row for the given logon name.
            new VisitStatistics(page, false).Record("zoe");
            // The query joins class name, session id and full URL with | using the SQL ||
            // operator.
            Assert.Equal("System.Web.UI.Page|sid-1|http://localhost/home.aspx",
                db.Scalar("select classname || '|' || sessionid || '|' || url from evisitstatistics where loginuser='zoe'"));
        }

        [Fact]
        public void ApprovalLookupAsksTheApprovalServer()
        {
            // Adds an employee to the stub approval server; the proxy reaches it at the URL that
            // the fixture wrote into the settings.
            db.Approvals.Employees.Rows.Add("E500", "Hsu", "C1", "BG1", "D5");
            // A lookup by employee number (third argument) returns the match in the second table
            // of the result.
            DataSet found = new AccreditInfo().getAccreditInfo("GNCS", "GNCS", "E500", "");
            Assert.Equal("Hsu", found.Tables[1].Rows[0]["emp_name"]);
            // A lookup by a name that no employee has leaves the second table empty.
            Assert.Empty(new AccreditInfo().getAccreditInfo("GNCS", "GNCS", "", "Nobody").Tables[1].Rows);
        }
    }
}
