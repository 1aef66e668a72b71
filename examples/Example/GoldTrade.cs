using System;
using System.Collections.Generic;
using Arguments;
using BLL.CRM;
using BLL.Gold.Sale;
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
            Sale(file);
        }

        /// <summary>A site sells gold of a server at the price it sets; the order is paid, checked, shipped and printed with its log.</summary>
        private static void Sale(string file)
        {
            BLL.Common.RunAtForm = true;
            BLL.CacheManager.Init_Sys();
            BLL.CacheManager.Init_Sale();
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" }) { ModuleList = new List<string>() };
            SaleProductInfo product = new SaleProductInfo { Guid = Guid.NewGuid(), WebSiteMark = "goldshop", GameCode = "013", ProductName = "1000 gold", ProductValue = 1000, ProductRatio = 1, ProductStatus = 1 };
            BLL.Gold.Sale.Product.Add(product);
            Price.Set(new List<SalePrice> { new SalePrice { WebSiteMark = "goldshop", GameServerCode = "013,001", GuidProduct = product.Guid, SaleProductPrice = 48 } });
            Guid part = Guid.NewGuid();
            Db.Exec(file, "INSERT INTO GameAccountPartInfo (Guid, GameServerCode, CharacterName, StorageValue, StoragePriceAvg) VALUES (@p0, '013,001', 'bank1', 5000, 0.03)", part);

            GoldSaleOrder order = new GoldSaleOrder { Guid = Guid.NewGuid(), Code = "20240501120000000001", WebSiteMark = "goldshop", GameServerCode = "013,001", Email = "ann@example.com",
                Fullname = "Ann Buyer", PhoneOne = "555-0100", PhoneTwo = "", PayMethod = "PayPal", CharacterName = "Ann", SaleTotalValue = 1000, SaleTotalPrice = 50,
                Product = new List<SaleOrderProduct> { new SaleOrderProduct { ProductName = "1000 gold", ProductNumber = 1000, ProductPrice = 50 } } };
            Console.WriteLine("Order.Add: " + Order.Value.Add(order, null));
            Console.WriteLine("Order.PaymentPaypalSet: " + Order.Value.PaymentPaypalSet(new PaymentPaypal { Guid = Guid.NewGuid(), GuidOrder = order.Guid, Price = 50, PriceId = "TX1001", PriceStatus = "Completed", PriceTime = DateTime.Now }, user));
            Console.WriteLine("Order.SetCheck: " + Order.Value.SetCheck(new GoldSaleOrderHandleArgs { OrderGuid = order.Guid, OrderTime = order.CreateTime }, user));
            Dictionary<string, object> item = new Dictionary<string, object> { { "OrderGuid", order.Guid }, { "PartGuid", part }, { "OutValue", 1000m }, { "BonusResend", "0" },
                { "IsStorageCheck", false }, { "StorageValue", 5000m }, { "GameServerCode", "013,001" } };
            Console.WriteLine("Order.OutStorage: " + Order.Value.OutStorage(new GoldSaleOrderHandleArgs { OtherData = new List<Dictionary<string, object>> { item } }, user));

            GoldSaleOrder stored = Order.Value.GetOrder(order.Guid, true, true);
            Console.WriteLine("order " + stored.Code + ": " + stored.SaleTotalValue + " gold on " + stored.GameServerCode + " for " + stored.SaleTotalPrice + ", paid " + stored.PaymentInfo.Price
                + " (" + stored.PaymentInfo.PriceId + "), shipped " + stored.GivenValue + ", status " + (Named.SaleOrderStatus)stored.Status + " (" + stored.Status + ")");
            foreach (SaleOrderLog log in stored.LogList)
                Console.WriteLine("  log [" + log.OrderStatus + "] " + log.CreateUsername + ": " + log.LogConetent);
            BLL.Common.RunAtForm = false;
        }
    }
}
