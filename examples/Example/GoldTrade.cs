using System;
using System.Collections.Generic;
using System.Linq;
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
            PL(file);
            Caching(file);
        }

        /// <summary>A level price set for a game, a power-leveling order priced from it, its payment checked.</summary>
        private static void PL(string file)
        {
            BLL.PL.Product.Level.Set("pl-site", "WOW", Guid.Empty, new List<PLGameLevel> {
                new PLGameLevel { LevelBegin = 1, LevelEnd = 60, LevelLPrice = 40, LevelTime = 30 },
                new PLGameLevel { LevelBegin = 60, LevelEnd = 70, LevelLPrice = 25, LevelTime = 20 } }, null);
            PLOrderProductInfo price = BLL.PL.Product.Level.GetPrice("pl-site", "WOW", Guid.Empty, 1, 70);
            Console.WriteLine("PL level price " + price.ItemName + ": " + price.ItemPrice + " in " + price.ItemTime + " days");

            PLOrder order = new PLOrder { Guid = Guid.NewGuid(), Code = "PL0001", WebSiteMark = "pl-site", GameServerCode = "WOW", TotalPrice = price.ItemPrice,
                Product = new List<PLOrderProduct> { new PLOrderProduct { Guid = Guid.NewGuid(), ItemName = price.ItemName, ItemPrice = price.ItemPrice } } };
            Console.WriteLine("PL Order.Add: " + BLL.PL.Order.Add(ref order, null));
            SysUser staff = new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" }) { ModuleList = new List<string>() };
            BLL.PL.Order.Edit(new PLOrderInfo { Guid = order.Guid, Status = (int)Arguments.Named.PLOrderStatus.PayNeedCheck, CharacterLevel = -1 }, staff);
            Console.WriteLine("PL Order.SetCheck: " + BLL.PL.Order.SetCheck(new Arguments.PLOrderHandleArgs { OrderGuid = order.Guid }, staff));

            PLOrder stored = BLL.PL.Order.GetOrder(order.Guid, staff);
            Console.WriteLine("PL order " + stored.Code + ": " + (Arguments.Named.PLOrderStatus)stored.Status + ", " + stored.TotalPrice + ", products " + stored.Product.Count);
        }

        /// <summary>The game-server cache before and after a server is added and the Trigger's refresh reloads it.</summary>
        private static void Caching(string file)
        {
            Func<string> cached = () => "[" + string.Join(", ", BLL.Sys.Game.GetGameServerList().Select(s => s.Code).OrderBy(c => c)) + "]";
            Console.WriteLine("servers cached: " + cached());
            BLL.Trigger.SysCacheInit += () => Console.WriteLine("Trigger.SysCacheInit raised");
            GameServerInfo server = new GameServerInfo { Guid = Guid.NewGuid(), Code = "WOW,US-Stormrage", ServerNameMain = "Stormrage", ServerStatus = 1 };
            Console.WriteLine("Game.GameServerAdd: " + BLL.Sys.Game.GameServerAdd(server) + ", item id " + server.ItemID);
            Console.WriteLine("servers cached before the refresh: " + cached());
            BLL.CacheManager.ReInit_Sys();
            Console.WriteLine("servers cached after the refresh: " + cached());
        }
    }
}
