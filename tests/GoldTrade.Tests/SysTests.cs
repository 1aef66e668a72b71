/*
 * Tests user, role, department, module and game-server management in the system business layer.
 * AddUser is the shared setup: it creates a role holding one game server and a site named from the
 * user code, then a user linked to that role, and the login tests read those links back through
 * the logged-in SysUser. The constructor turns login checking on before each test, which the
 * password-age checks rely on. Raw SQL through Db is used to count leftovers after a cascading
 * delete and to seed orders for the server totals.
 */
using System;
using System.Collections.Generic;
using Entity;
using Example;
using Model;
using Xunit;
using SysUserBll = BLL.Sys.User;

namespace GoldTrade.Tests
{
    /// <summary>System users, their login check, roles, departments, rights; games and servers.</summary>
    [Collection("GoldTrade")]
    public class SysTests
    {
        /// <summary>
        /// Shared test database; used here for raw inserts and counts.
        /// </summary>
        private readonly GoldTradeDb db;

        public SysTests(GoldTradeDb db)
        {
            this.db = db;
            // Login checking is switched on for every test in this class, since xUnit builds a new
            // instance per test.
            Db.SetAppSetting("isLoginCheck", "true");
        }

        /// <summary>A role holding the server (and its site), and a user in that role.</summary>
        internal static UserSystemInfo AddUser(string code, string password, int status, string server, Guid dept = default(Guid))
        {
            RoleInfo role = new RoleInfo { Guid = Guid.NewGuid(), RoleName = "role " + code, Status = 1, GuidDept = dept };
            // The role gets one site, "Site" plus the code, and one game server; the module list
            // and the last argument are left null.
            Assert.True(SysUserBll.Role.Add(role, null, new List<RoleSiteRaletion> { new RoleSiteRaletion { Guid = Guid.NewGuid(), GuidRole = role.Guid, WebSiteMark = "Site" + code } },
                new List<RoleGameServerRelation> { new RoleGameServerRelation { Guid = Guid.NewGuid(), GuidRole = role.Guid, GameServerCode = server } }, null));
            UserSystemInfo user = new UserSystemInfo { Guid = Guid.NewGuid(), UserCode = code, Username = "user " + code, Password = password, Status = status, GuidDept = dept, CreateTime = DateTime.Now };
            // The user's only role is the one just made, so any site or server the user holds
            // comes from it.
            Assert.True(SysUserBll.Add(user, new List<UserRoleRelation> { new UserRoleRelation { Guid = Guid.NewGuid(), GuidRole = role.Guid, GuidUser = user.Guid } }, null));
            return user;
        }

        [Fact]
        public void LoginGivesTheRolesRightsAndAsksForANewPasswordAfterAWeek()
        {
            AddUser("op1", "secret", 1, "013,EU-Ragnaros");
            string msg = null;
            SysUser user = SysUserBll.Login(new[] { "op1", "secret" }, ref msg);
            Assert.Null(msg);
            // The server list holds the game code before the comma plus the full server code in
            // lower case: "013,EU-Ragnaros" gives "013" and "013,eu-ragnaros"; site marks are
            // lower-cased the same way, "Siteop1" to "siteop1".
            Assert.Equal(new[] { "013", "013,eu-ragnaros" }, user.GameAndServerList);
            Assert.Equal(new[] { "siteop1" }, user.WebSiteMarkList);

            // the first login stored no password change, so the next one finds the password too old
            user = SysUserBll.Login(new[] { "op1", "secret" }, ref msg);
            Assert.True(user.LoginCheck);
            // Recording a login check here clears the flag on the next login.
            Assert.True(SysUserBll.UpdateUserLoginCheckInfo(user.Guid));
            msg = null;
            Assert.False(SysUserBll.Login(new[] { "op1", "secret" }, ref msg).LoginCheck);
            Assert.Equal(2, SysUserBll.GetUserLoginCheckInfo(user.Guid)[0].LoginCount);
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndADisabledAccount()
        {
            AddUser("op2", "pw", 1, "013,S1");
            AddUser("op3", "pw", 0, "013,S1");
            string msg = null;
            // A wrong password gives null and sets the account-or-password message.
            Assert.Null(SysUserBll.Login(new[] { "op2", "wrong" }, ref msg));
            Assert.Equal("帐号或者密码错误！", msg);
            // msg is not reset here, so the disabled-account text must overwrite the previous
            // message; status 0 is what marks op3 as disabled.
            Assert.Null(SysUserBll.Login(new[] { "op3", "pw" }, ref msg));
            Assert.Equal("账号已被禁用！", msg);
        }

        [Fact]
        public void UserCodesAreUniqueAndPasswordsChangeOnlyWithTheOldOne()
        {
            UserSystemInfo user = AddUser("op4", "old", 1, "013,S1");
            // A second user with code "op4" is refused with false, not with an exception as for
            // duplicate web sites.
            Assert.False(SysUserBll.Add(new UserSystemInfo { Guid = Guid.NewGuid(), UserCode = "op4", Password = "x" }, new List<UserRoleRelation>(), null));
            // ChangePassword answers -1 when the old password doesn't match and 1 after a change;
            // the new password then works for GetUserInfo by code and password.
            Assert.Equal(-1, SysUserBll.ChangePassword(user.Guid, "bad", "new"));
            Assert.Equal(1, SysUserBll.ChangePassword(user.Guid, "old", "new"));
            Assert.NotNull(SysUserBll.GetUserInfo("op4", "new"));
        }

        [Fact]
        public void EditReplacesTheUsersRolesAndDeleteDropsThem()
        {
            UserSystemInfo user = AddUser("op5", "pw", 1, "013,S1");
            RoleInfo other = new RoleInfo { Guid = Guid.NewGuid(), RoleName = "other", Status = 1 };
            SysUserBll.Role.Add(other, null, null, null, null);
            // The password is blanked before Edit; the test only checks the roles afterwards,
            // which Edit replaces with the given list rather than adding to.
            user.Password = string.Empty;
            Assert.True(SysUserBll.Edit(user, new List<UserRoleRelation> { new UserRoleRelation { Guid = Guid.NewGuid(), GuidRole = other.Guid, GuidUser = user.Guid } }, null));
            Assert.Equal(new[] { "other" }, ListOf(SysUserBll.GetRoleList(user.Guid), r => r.RoleName));

            // Detele, by its name as it stands, removes the user's role links as well as the user.
            Assert.True(SysUserBll.Detele(user, null));
            Assert.Empty(SysUserBll.GetRoleList(user.Guid));
            Assert.Null(SysUserBll.GetUserInfo(user.Guid));
        }

        [Fact]
        public void DeletingADepartmentDropsTheOnesBelowItTheirUsersAndRoles()
        {
            DeptInfo top = new DeptInfo { Guid = Guid.NewGuid(), DeptCode = "77", DeptName = "sales", Status = 1 };
            // "below" points to "top" through GuidDept, and its code "7701" begins with the
            // parent's "77".
            DeptInfo below = new DeptInfo { Guid = Guid.NewGuid(), DeptCode = "7701", DeptName = "sales EU", Status = 1, GuidDept = top.Guid };
            Assert.True(SysUserBll.Dept.Add(top, null) && SysUserBll.Dept.Add(below, null));
            UserSystemInfo user = AddUser("op6", "pw", 1, "013,S1", below.Guid);

            // Deleting the top department also removes the department below it, the user placed
            // there and the role AddUser made in that department; the LIKE '77%' count covers both
            // codes.
            Assert.True(SysUserBll.Dept.Delete(top, null));
            Assert.Null(SysUserBll.GetUserInfo(user.Guid));
            // COUNT comes back as a long, hence 0L.
            Assert.Equal(0L, Db.Scalar(db.File, "SELECT COUNT(*) FROM DeptInfo WHERE DeptCode LIKE '77%'"));
            Assert.Equal(0L, Db.Scalar(db.File, "SELECT COUNT(*) FROM RoleInfo WHERE RoleName = 'role op6'"));
        }

        [Fact]
        public void RolesCarryTheirModulesAndEditReplacesTheirServers()
        {
            ModuleInfo module = new ModuleInfo { Guid = Guid.NewGuid(), Code = "999054", Name = "storage cost", Status = 1, CreateTime = DateTime.Now };
            Assert.True(SysUserBll.Module.Add(module));
            // After the add the code reports as in use.
            Assert.True(SysUserBll.Module.CheckModuleCodeIsUsefull("999054"));
            RoleInfo role = new RoleInfo { Guid = Guid.NewGuid(), RoleName = "storage", Status = 1 };
            SysUserBll.Role.Add(role, new List<RoleModuleRelation> { new RoleModuleRelation { Guid = Guid.NewGuid(), GuidModule = module.Guid, GuidRole = role.Guid } }, null,
                new List<RoleGameServerRelation> { new RoleGameServerRelation { Guid = Guid.NewGuid(), GuidRole = role.Guid, GameServerCode = "013,A" } }, null);
            // The role's module list holds module codes, not Guids.
            Assert.Equal(new[] { "999054" }, SysUserBll.Role.GetCodeModulelList(role.Guid, null));
            Assert.Equal(new List<Guid> { role.Guid }, SysUserBll.Module.SelectRoleGuidByModule(module.Guid));

            // Edit with null modules and one new server replaces both lists: the servers become
            // only "013,B" and the modules empty.
            Assert.True(SysUserBll.Role.Edit(role, null, null, new List<RoleGameServerRelation> { new RoleGameServerRelation { Guid = Guid.NewGuid(), GuidRole = role.Guid, GameServerCode = "013,B" } }, null));
            Assert.Equal(new[] { "013,B" }, SysUserBll.Role.GetCodeGameServerList(role.Guid, null));
            Assert.Empty(SysUserBll.Role.GetCodeModulelList(role.Guid, null));
            // An empty role map leaves no role holding "013,B".
            Assert.True(BLL.Sys.Game.UpdateRoleByGameServerCode("013,B", new Dictionary<Guid, string>()));
            Assert.Empty(SysUserBll.Role.SelectRoleGuidByGameServerCode("013,B"));
        }

        [Fact]
        public void GameServersGetTheNextItemIdAndAreFoundByTheirGame()
        {
            Assert.True(BLL.Sys.Game.GameAdd(new GameInfo { Guid = Guid.NewGuid(), Code = "021", GameNameMain = "EQ", GameStatus = 1 }, null));
            GameServerInfo first = new GameServerInfo { Guid = Guid.NewGuid(), Code = "021,Antonius", ServerNameMain = "Antonius", ServerStatus = 1 };
            GameServerInfo second = new GameServerInfo { Guid = Guid.NewGuid(), Code = "021,Bertox", ServerNameMain = "Bertox", ServerStatus = 1 };
            Assert.True(BLL.Sys.Game.GameServerAdd(first) && BLL.Sys.Game.GameServerAdd(second));
            // Each added server gets the next ItemID after the previous one.
            Assert.Equal(first.ItemID + 1, second.ItemID);
            // GetGameServerLists answers whether the game code has any servers: "021" has two,
            // "022" none.
            Assert.True(BLL.Sys.Game.GetGameServerLists("021"));
            Assert.False(BLL.Sys.Game.GetGameServerLists("022"));
        }

        [Fact]
        public void ProfessionsAreListedByNameAndRenamed()
        {
            PLGameProfession priest = new PLGameProfession { Guid = Guid.NewGuid(), GameCode = "031", ProfessionName = "Priest" };
            BLL.Sys.Game.AddGameProfessionInfo(priest);
            BLL.Sys.Game.AddGameProfessionInfo(new PLGameProfession { Guid = Guid.NewGuid(), GameCode = "031", ProfessionName = "Mage" });
            // The list comes back sorted by name, Mage before Priest.
            Assert.Equal(new[] { "Mage", "Priest" }, ListOf(BLL.Sys.Game.GetGameProfessionList("031"), p => p.ProfessionName));
            priest.ProfessionName = "Druid";
            // The rename is stored before the delete; afterwards only Mage remains.
            Assert.True(BLL.Sys.Game.UpdataGameProfessionInfo(priest));
            Assert.True(BLL.Sys.Game.DeleteGameProfessionInfo(priest.Guid));
            Assert.Equal(new[] { "Mage" }, ListOf(BLL.Sys.Game.GetGameProfessionList("031"), p => p.ProfessionName));
        }

        [Fact]
        public void ServerTotalsSumStockSaleAndStorage()
        {
            Db.Exec(db.File, "INSERT INTO StockOrderInfo (Guid, GameServerCode, Status, StockTotalValue) VALUES (@p0, '041,X', 3, 100), (@p1, '041,X', 3, 50), (@p2, '041,X', 9, 7)", Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            Db.Exec(db.File, "INSERT INTO SaleOrderInfo (Guid, GameServerCode, Status, SaleTotalValue) VALUES (@p0, '041,X', 4, 30)", Guid.NewGuid());
            Db.Exec(db.File, "INSERT INTO GameAccountPartInfo (Guid, GameServerCode, StorageValue) VALUES (@p0, '041,X', 1000), (@p1, '041,X', 500)", Guid.NewGuid(), Guid.NewGuid());
            // Stock totals sum only orders whose status is in the given list, keyed by server
            // code: 100 + 50 for status 3, while the status-9 order of 7 is left out.
            Assert.Equal(150m, BLL.Sys.Game.GetStockOrderValueFromServerCode(new[] { 3 })["041,X"]);
            // Sale totals take a single status, here 4, giving 30.
            Assert.Equal(30m, BLL.Sys.Game.GetSaleOrderValueFromServerCode(4)["041,X"]);
            // Storage totals have no status filter: 1000 + 500 = 1500.
            Assert.Equal(1500m, BLL.Sys.Game.GetStorageValueFromGameServerCode()["041,X"]);
        }

        /// <summary>
        /// Projects items to strings so Assert.Equal can compare whole lists in order; the settings
        /// tests use it too.
        /// </summary>
        internal static List<string> ListOf<T>(IEnumerable<T> items, Func<T, string> name)
        {
            List<string> list = new List<string>();
            foreach (T item in items) list.Add(name(item));
            return list;
        }
    }
}
