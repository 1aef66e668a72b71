using System;
using BLL.CRM;
using Entity;
using Model;

namespace Example
{
    /// <summary>Example.exe GoldTrade: a CRM task plan added, changed and read back through BLL.CRM.Task.</summary>
    public static class GoldTradeExample
    {
        public static void Run()
        {
            string file = Db.Create("GoldTrade");
            Db.SetConnectionString("PickGold", Db.ConnectionString(file));
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu01" });

            TaskInfo task = new TaskInfo { Guid = Guid.NewGuid(), Comment = "call VIP players", PlayerLevel = "VIP", ContactCyc = 7, TaskType = 1, TaskColor = "red" };
            Console.WriteLine("Task.Add: " + Task.Add(task, user));
            Console.WriteLine("Task.Update: " + Task.Update(new TaskInfo { Guid = task.Guid, Comment = "call VIP players weekly", PlayerLevel = string.Empty, TaskColor = string.Empty }, user));

            TaskInfo stored = Task.TaskGet(task.Guid);
            Console.WriteLine("Task.TaskGet: " + stored.Comment + " / level " + stored.PlayerLevel + " / every " + stored.ContactCyc + " days / by " + stored.ManageName);
            Console.WriteLine("player log rows: " + Db.Scalar(file, "SELECT COUNT(*) FROM PlayerLog"));
            Sys(file);
        }

        /// <summary>A game with a server, a site, a user in a role holding both; the user logs in.</summary>
        private static void Sys(string file)
        {
            Db.SetAppSetting("isLoginCheck", "true");
            Console.WriteLine("Game.GameAdd: " + BLL.Sys.Game.GameAdd(new GameInfo { Guid = Guid.NewGuid(), Code = "013", GameNameMain = "World of Warcraft", GameStatus = 1 }, null));
            GameServerInfo server = new GameServerInfo { Guid = Guid.NewGuid(), Code = "013,EU-Ragnaros", ServerNameMain = "Ragnaros", ServerStatus = 1 };
            Console.WriteLine("Game.GameServerAdd: " + BLL.Sys.Game.GameServerAdd(server) + " (item " + server.ItemID + ")");
            Console.WriteLine("WebSite.Add: " + BLL.Sys.WebSite.Add(new WebSiteInfo { Guid = Guid.NewGuid(), SiteMark = "GoldShop", SiteName = "Gold Shop", SiteStatus = 1 }));

            RoleInfo role = new RoleInfo { Guid = Guid.NewGuid(), RoleName = "EU sales", Status = 1 };
            BLL.Sys.User.Role.Add(role, null, new System.Collections.Generic.List<RoleSiteRaletion> { new RoleSiteRaletion { Guid = Guid.NewGuid(), GuidRole = role.Guid, WebSiteMark = "GoldShop" } },
                new System.Collections.Generic.List<RoleGameServerRelation> { new RoleGameServerRelation { Guid = Guid.NewGuid(), GuidRole = role.Guid, GameServerCode = server.Code } }, null);
            UserSystemInfo info = new UserSystemInfo { Guid = Guid.NewGuid(), UserCode = "sales01", Username = "Sales One", Password = "secret", Status = 1, CreateTime = DateTime.Now };
            Console.WriteLine("User.Add: " + BLL.Sys.User.Add(info, new System.Collections.Generic.List<UserRoleRelation> { new UserRoleRelation { Guid = Guid.NewGuid(), GuidRole = role.Guid, GuidUser = info.Guid } }, null));

            string msg = null;
            Console.WriteLine("User.Login with a wrong password: " + (BLL.Sys.User.Login(new[] { "sales01", "wrong" }, ref msg) == null ? msg : "?"));
            SysUser login = BLL.Sys.User.Login(new[] { "sales01", "secret" }, ref msg);
            Console.WriteLine("User.Login: " + login.Username + ", servers " + string.Join(" / ", login.GameAndServerList) + ", sites " + string.Join(" / ", login.WebSiteMarkList));
            Console.WriteLine("logins recorded: " + Db.Scalar(file, "SELECT LoginCount FROM SysUserLoginCheck WHERE UserInfoGuid = @p0", info.Guid));
        }
    }
}
