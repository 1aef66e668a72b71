using System;
using System.Collections.Generic;
using BLL;
using BLL.Gold.Sale;
using Entity;
using Example;
using Model;
using Xunit;
using static Arguments.Named;

namespace GoldTrade.Tests
{
    [Collection("GoldTrade")]
    public class SaleTests
    {
        private readonly GoldTradeDb db;

        public SaleTests(GoldTradeDb db)
        {
            this.db = db;
        }

        private static SysUser User()
        {
            return new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" }) { ModuleList = new List<string>() };
        }

        private static GoldSaleOrder NewOrder(string server, decimal value, decimal price)
        {
            GoldSaleOrder order = new GoldSaleOrder
            {
                Guid = Guid.NewGuid(), Code = DateTime.Now.ToString("yyyyMMddHHmmssfffff"), WebSiteMark = "gold", GameServerCode = server,
                Email = "buyer@example.com", Fullname = "Ann Buyer", PhoneOne = "555-0100", PhoneTwo = "", PayMethod = "PayPal", CharacterName = "Ann",
                SaleTotalValue = value, SaleTotalPrice = price, CreateTime = DateTime.Now,
            };
            order.Product = new List<SaleOrderProduct> { new SaleOrderProduct { ProductName = value + " gold", ProductNumber = value, ProductPrice = price } };
            return order;
        }

        [Fact]
        public void Explore()
        {
            BLL.Common.RunAtForm = true;
            try
            {
                CacheManager.Init_Sys(); CacheManager.Init_Sale();
                GoldSaleOrder order = NewOrder("013,001", 1000, 50);
                Assert.True(Order.Value.Add(order, User()));
                Assert.True(Order.Value.PaymentPaypalSet(new PaymentPaypal { Guid = Guid.NewGuid(), GuidOrder = order.Guid, Price = 50, PriceId = "TX1", PriceStatus = "Completed", PriceTime = DateTime.Now }, User()));
                Assert.True(Order.Value.SetCheck(new Arguments.GoldSaleOrderHandleArgs { OrderGuid = order.Guid }, User()));
                GoldSaleOrder stored = Order.Value.GetOrder(order.Guid, true, true);
                foreach (SaleOrderLog l in stored.LogList) Console.WriteLine(l.LogConetent + " " + l.OrderStatus);
                Assert.Equal((int)SaleOrderStatus.WaitFahuo, stored.Status);
            }
            finally { BLL.Common.RunAtForm = false; }
        }
    }
}
