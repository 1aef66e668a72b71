using System;
using System.Collections.Generic;
using Arguments;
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
            Account(file);
        }

        /// <summary>A game account with two properties, sold through an account sale order.</summary>
        private static void Account(string file)
        {
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" });
            BLL.Common.RunAtForm = true;
            Entity.Account account = new Entity.Account { Guid = Guid.NewGuid(), RealID = "R-1001", ID = "hero01", AccountName = "hero01@mail", GameServerCode = "WOW-US-01", RoleName = "Thrall", RoleLevel = 80, SalePrice = 120m, Status = 1, WebSiteGuid = "site-1" };
            account.Apvalues = new List<AccountPropertyValue>
            {
                new AccountPropertyValue { ConfigTypeName = "Race", Value = "Orc", Type = 1 },
                new AccountPropertyValue { ConfigTypeName = "Password", Value = "s3cret", Type = (int)Arguments.Named.AccountConfigType.密码 },
            };
            Console.WriteLine("Account.Add: " + BLL.Account.Account.Add(account, user));

            AccountSaleOrder order = new AccountSaleOrder { Guid = Guid.NewGuid(), AccountInfoGuid = account.Guid, Code = "AS-1001", FullName = "John Smith", PaypalEmail = "john@example.com", GameServerCode = "WOW-US-01", SaleTotalPrice = 120m };
            Console.WriteLine("SaleOrder.Add: " + BLL.Account.SaleOrder.Add(order, user));
            Console.WriteLine("SaleOrder.OrderPayMent: " + BLL.Account.SaleOrder.OrderPayMent(new PaymentPaypal { Guid = Guid.NewGuid(), GuidOrder = order.Guid, Price = 120m, PriceEmail = "john@example.com" }, user));
            Console.WriteLine("SaleOrder.OrderComplete: " + BLL.Account.SaleOrder.OrderComplete(new AccountOrderHandleArgs { OrderGuid = order.Guid, Log = "delivered" }, user));

            Entity.Account stored = BLL.Account.Account.AccountSelect(account.Guid);
            Console.WriteLine("account " + stored.RealID + ": " + stored.RoleName + " level " + stored.RoleLevel + ", status " + stored.Status + ", price " + stored.SalePrice.ToString("0.00"));
            foreach (AccountPropertyValue value in stored.Apvalues)
                Console.WriteLine("  property " + value.ConfigTypeName + " = '" + value.Value + "'");
            AccountSaleOrder sold = BLL.Account.SaleOrder.OrderInfoSelect(order.Guid);
            Console.WriteLine("order " + sold.Code + ": status " + sold.Status + ", paid " + sold.Pay.Price.ToString("0.00") + " by " + sold.Pay.PriceEmail);
            foreach (AccountOrderLog log in sold.Loglist)
                Console.WriteLine("  log [" + log.OrderStatus + "] " + log.LogContent + " (" + log.CreateUsername + ")");
        }
    }
}
