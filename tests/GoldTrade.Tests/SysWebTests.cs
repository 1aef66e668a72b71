/*
 * Runs the web-user, news, vote, gift and feedback business calls against one database fixture
 * shared through the "GoldTrade" collection, then checks what those calls return or store. Most
 * tests use their own site mark (web1 to web9) and their own user names, so counts and pages do
 * not pick up rows written by other tests. AddWebUser creates the accounts that most tests start
 * from, and Login wraps DoLogin for the credential checks. A few assertions read or write tables
 * directly through Db helpers with db.File, which checks stored values without going through the
 * business layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Arguments;
using Arguments.Web;
using BLL.Web;
using Entity;
using Example;
using Model;
using Xunit;
using WebUser = BLL.Web.User;

namespace GoldTrade.Tests
{
    /// <summary>Web users, their info and storage, news, votes and feedback.</summary>
    [Collection("GoldTrade")]
    public class SysWebTests
    {
        /// <summary>
        /// Injected by xUnit for the collection; its File is what Db.Scalar and Db.Exec run SQL
        /// against.
        /// </summary>
        private readonly GoldTradeDb db;

        public SysWebTests(GoldTradeDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// Creates an active user (Status 1) whose password is "pass" plus the name, with an info
        /// row whose email is the name at example.com, and asserts that Add reports 1. The login
        /// goes to Add by ref and is returned, and callers read its Guid from it.
        /// </summary>
        internal static UserWebLogin AddWebUser(string name, string site, int type = 1)
        {
            UserWebLogin login = new UserWebLogin { Username = name, Password = "pass" + name, WebSiteMark = site, Status = 1, UserType = type, Fullname = "Full " + name, CreateTime = DateTime.Now };
            Assert.Equal(1, WebUser.Add(ref login, new UserWebInfo { Email = name + "@example.com", Country = "FR" }, true, null));
            return login;
        }

        /// <summary>
        /// Every attempt sends the same Type, so a user created with another UserType can be
        /// checked for refusal.
        /// </summary>
        private static UserWebLogin Login(string name, string site, string password)
        {
            return WebUser.DoLogin(new WebUserLoginArgs { UserName = name, WebSiteMark = site, Password = password, Type = Named.WebUserType.SuperAdmin });
        }

        [Fact]
        public void WebUsersLogInWithTheirSaltedPasswordOnly()
        {
            UserWebLogin login = AddWebUser("alice", "web1");
            Assert.StartsWith("alice", Login("alice", "web1", "passalice").Username);
            // A wrong password and a right password on another site mark (the next line) both give
            // null.
            Assert.Null(Login("alice", "web1", "wrong"));
            Assert.Null(Login("alice", "web2", "passalice"));
            AddWebUser("bob", "web1", 2);
            // bob has the right site and password but UserType 2, and still gets null.
            Assert.Null(Login("bob", "web1", "passbob"));

            UserWebLogin again = new UserWebLogin { Username = "alice", WebSiteMark = "web1", Password = "x" };
            // A second Add with a user name already taken on the same site returns -1 instead of
            // 1.
            Assert.Equal(-1, WebUser.Add(ref again, new UserWebInfo(), true, null));
            // The login update stores the given IP, and GetLogin reads it back through
            // lastLogiinIp.
            Assert.True(WebUser.DoLoginUpdate(login.Guid, 3, "10.0.0.9"));
            Assert.Equal("10.0.0.9", WebUser.GetLogin(login.Guid).lastLogiinIp);
        }

        [Fact]
        public void TheViewJoinsLoginAndInfoAndPagesTheList()
        {
            UserWebLogin login = AddWebUser("carol", "web3");
            AddWebUser("dave", "web3");
            // Email comes from the info row and Fullname from the login row, so the view holds
            // both.
            ViewWebUserInfo view = WebUser.GetView(login.Guid, null);
            Assert.Equal("carol@example.com", view.Email);
            Assert.Equal("Full carol", view.Fullname);
            Assert.Equal("carol", WebUser.GetView("carol", "web3", null).Username);

            int count;
            // Both users have type 1, so a count of 2 with UserType -1 shows the filter takes
            // every type. count is the total before paging, while PageSize 1 and PageIndex 2 leave
            // one row.
            IList<ViewWebUserInfo> page = WebUser.GetUserViewList(new WebUserQuery { WebSiteMark = "web3", UserType = -1, PageSize = 1, PageIndex = 2 }, out count, null);
            Assert.Equal(2, count);
            Assert.Single(page);
        }

        [Fact]
        public void APasswordAskedForByEmailBecomesTheNewPassword()
        {
            AddWebUser("erin", "web4");
            // The keys are read by name; NEWPWD is returned and becomes the stored password, as
            // the login that follows shows.
            Hashtable ask = new Hashtable { { "UserEmail", "erin@example.com" }, { "UserName", "erin" }, { "WebSiteMark", "web4" }, { "NEWPWD", "482913" } };
            Assert.Equal("482913", WebUser.GetPassWordByUserEmail(ask));
            Assert.NotNull(Login("erin", "web4", "482913"));
            ask["UserEmail"] = "nobody@example.com";
            // An email that does not match the user gives null, and no password is returned.
            Assert.Null(WebUser.GetPassWordByUserEmail(ask));
        }

        [Fact]
        public void SettingTheGameServersKeepsOnlyTheGivenOnes()
        {
            UserWebLogin login = AddWebUser("frank", "web5");
            // Each server code carries the game code as its prefix.
            UserGameServerSet set = new UserGameServerSet { UserGuid = login.Guid, UserName = "frank", GameCode = "061", ServerList = new List<UserWebGameServer> {
                new UserWebGameServer { GameServerCode = "061,A", GameServerStroageValue = 10 }, new UserWebGameServer { GameServerCode = "061,B", GameServerStroageValue = 20 } } };
            Assert.True(WebUser.GameServerSet(set));
            // The second call lists only B at 25. The single row left afterwards shows that A was
            // removed and B was updated, not added again.
            set.ServerList = new List<UserWebGameServer> { new UserWebGameServer { GameServerCode = "061,B", GameServerStroageValue = 25 } };
            Assert.True(WebUser.GameServerSet(set));

            UserWebGameServer left = Assert.Single(WebUser.GetGameServerList(login.Guid, "061"));
            Assert.Equal(25m, left.GameServerStroageValue);
            // The storage statistic for the game shows 25, the value of the one server left.
            Assert.Equal(25m, WebUser.GetStorageStat("061").Rows[0]["StorageValue"]);
            Assert.Equal("frank@example.com", WebUser.GetUserInfoByGuidList(new List<Guid> { login.Guid })[login.Guid].Email);
        }

        [Fact]
        public void NewsArePagedNewestFirst()
        {
            // The news are dated 1, 2 and 3 January, so newest-first order is news3, news2, news1.
            for (int i = 1; i <= 3; i++)
                BLL.Sys.WebSite.InsertWebSiteNews(new WebSiteNewsInfo { Guid = Guid.NewGuid(), WebSiteMark = "web6", NewsType = "n", NewsTitle = "news" + i, NewsTime = new DateTime(2022, 1, i) });
            int pages = 0;
            // pages is passed by ref and filled in. With three items it comes back as 2, and this
            // page holds only news1, the oldest.
            IList<WebSiteNewsInfo> page = Info.GetNewsList("web6", "n", 2, 3, 4, ref pages);
            Assert.Equal(2, pages);
            Assert.Equal(new[] { "news1" }, SysTests.ListOf(page, n => n.NewsTitle));
        }

        [Fact]
        public void VotesCountEachChoiceAndEditReplacesTheChoices()
        {
            Guid guid = Guid.NewGuid();
            Vote vote = new Vote { Guid = guid, WebSiteMark = "web7", VoteTitle = "best game?", Status = 1, ResultList = new List<WebSiteVoteResult> {
                new WebSiteVoteResult { Guid = Guid.NewGuid(), GuidVote = guid, voteContent = "WoW" }, new WebSiteVoteResult { Guid = Guid.NewGuid(), GuidVote = guid, voteContent = "EQ" } } };
            Assert.True(Comment.VoteAdd(vote));
            // The first choice's Guid is listed twice, so it is counted twice, which gives WoW2
            // and EQ1.
            Comment.DoVote(new List<Guid> { vote.ResultList[0].Guid, vote.ResultList[0].Guid, vote.ResultList[1].Guid });
            Assert.Equal(new[] { "WoW2", "EQ1" }, SysTests.ListOf(Info.SelectWebSiteVoteInfoList("web7")[0].ResultList, r => r.voteContent + r.VoteResult));

            vote.VoteTitle = "best MMO?";
            // The new result sets no GuidVote. After the update it is the only result listed under
            // the vote's Guid, so the update replaces the old choices.
            vote.ResultList = new List<WebSiteVoteResult> { new WebSiteVoteResult { Guid = Guid.NewGuid(), voteContent = "Lineage" } };
            Assert.True(Info.UpdateWebSiteVoteInfoAndResult(vote));
            Assert.Equal("Lineage", Assert.Single(Comment.GetResultList(vote.Guid)).voteContent);
            Assert.True(Info.DeleteWebSiteVoteInfoAndResult(vote.Guid));
            // Deleting the vote also removes its results.
            Assert.Empty(Comment.GetResultList(vote.Guid));
        }

        [Fact]
        public void GiftsWithoutAnImageReportTheirAddUpdateAndDelete()
        {
            // The image name is empty.
            UserGiftsInfo gift = new UserGiftsInfo { Guid = Guid.NewGuid(), GiftsName = "mount", GiftsDescription = "a horse", GiftsImageName = "", GiftsType = 1 };
            Assert.True(Info.GiftsAdd(gift));
            gift.GiftsName = "flying mount";
            Assert.True(Info.GiftsUpdate(gift));
            // Reads the table directly, which confirms that the update was stored and not only
            // reported true.
            Assert.Equal("flying mount", Db.Scalar(db.File, "SELECT GiftsName FROM UserGiftsInfo WHERE Guid = @p0", gift.Guid));
            Assert.True(Info.GiftsDelete(gift));
        }

        [Fact]
        public void FeedbackIsAnsweredAndFoundByTimeWithTheUsersName()
        {
            UserWebLogin login = AddWebUser("gina", "web8");
            WebSiteFeedback feedback = new WebSiteFeedback { Guid = Guid.NewGuid(), GuidUserWeb = login.Guid, WebSiteMark = "web8", FeedbackContent = "slow delivery", CreateTime = new DateTime(2023, 5, 2) };
            Assert.True(Comment.FeedbackAdd(feedback));
            // The answering system user's Username becomes the feedback's FeedbackUsername,
            // checked below.
            Assert.True(Comment.FeedbackPost(feedback.Guid, "sorry", new SysUser(new UserSystemInfo { Username = "kefu" })));
            // The list holds, by position, the feedback Guid as a string, "1" and a reply text.
            Assert.True(Info.updateWebSiteFeedBackReturn(new ArrayList { feedback.Guid.ToString(), "1", "refunded" }));

            // The feedback was created on 2 May, after TimeStart on 1 May, so it matches; a start
            // on 1 June excludes it.
            WebSiteFeedback found = Assert.Single(Comment.GetFeedbackList(new FeedBackListQuery { WebSiteMark = "web8", TimeStart = new DateTime(2023, 5, 1) }));
            Assert.Equal("sorry", found.FeedbackPost);
            Assert.Equal("kefu", found.FeedbackUsername);
            Assert.Empty(Comment.GetFeedbackList(new FeedBackListQuery { WebSiteMark = "web8", TimeStart = new DateTime(2023, 6, 1) }));
            // Adds an end date and the user's Guid to the filter; the result joins in the web
            // user's name.
            FeedBackListQuery query = new FeedBackListQuery { WebSiteMark = "web8", TimeStart = new DateTime(2023, 5, 1), TimeEnd = new DateTime(2023, 5, 3), GuidUserWeb = login.Guid };
            Assert.Equal("gina", Assert.Single(Info.SelectWebSiteFeedbackAndUserList(query)).WebUserName);
        }

        [Fact]
        public void UsersKeepTheirGameLevelsPricesAndComments()
        {
            UserWebLogin login = AddWebUser("hugo", "web9");
            StockUserGameLevel level = new StockUserGameLevel(Guid.NewGuid(), login.Guid, "gold");
            // Sending the same level again with a new name updates the row, as the single level
            // left with "platinum" shows.
            Assert.True(WebUser.UpdateUserToGameLevel(new List<StockUserGameLevel> { level }));
            level.GameLevelName = "platinum";
            Assert.True(WebUser.UpdateUserToGameLevel(new List<StockUserGameLevel> { level }));
            Assert.Equal("platinum", Assert.Single(WebUser.GetStockUserGameLevelList(login.Guid)).GameLevelName);

            // Inserts the price row directly, and GetPriceInfo reads PriceConfig back as 0.9.
            Db.Exec(db.File, "INSERT INTO B2BPriceSet (Guid, UserGuid, PriceConfig) VALUES (@p0, @p1, 0.9)", Guid.NewGuid(), login.Guid);
            Assert.Equal(0.9m, WebUser.GetPriceInfo(login.Guid).PriceConfig);

            Db.SetAppSetting("notify_url", "http://127.0.0.1/notify");
            // The info Guid must be that of the existing info row from GetInfo, so Edit changes
            // that row.
            Assert.True(WebUser.Edit(login, new UserWebInfo { Guid = WebUser.GetInfo(login.Guid).Guid, GuidUser = login.Guid, Comments = "vip" }, null));
            Dictionary<Guid, string> comments = WebUser.GetUserWebInfoByGuids(new List<Guid> { login.Guid });
            Assert.Equal("vip", comments[login.Guid]);
            // Besides each user's comment, the dictionary holds the notify_url setting under
            // Guid.Empty.
            Assert.Equal("http://127.0.0.1/notify", comments[Guid.Empty]);
            // web9 holds only hugo, so with UserType -1 and Count 5 the view list returns that one
            // user.
            Assert.Single(WebUser.GetViewList(new WebUserQuery { WebSiteMark = "web9", UserType = -1, Count = 5 }, null));
        }
    }
}
