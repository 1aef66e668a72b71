using System;
using Example;
using Xunit;

namespace GoldTrade.Tests
{
    /// <summary>
    /// One fresh database from src/GoldTrade/schema.sql for the whole test run; the "PickGold"
    /// connection string that DAL.Database.Connection reads points at it. The automatic payment
    /// check runs as the host starts it: before the sale order class is first used.
    /// </summary>
    public class GoldTradeDb : IDisposable
    {
        public GoldTradeDb()
        {
            File = Db.Create("GoldTrade");
            Db.SetConnectionString("PickGold", Db.ConnectionString(File));
            // Mono's HttpUtility reads its encoder from the web configuration, which then takes
            // over the settings written above; the sale order notices URL-encode product names.
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            BLL.Gold.Sale.AutoCheck.Init();
        }

        public void Dispose()
        {
            BLL.Gold.Sale.AutoCheck.Stop();
        }

        public string File { get; private set; }
    }

    [CollectionDefinition("GoldTrade")]
    public class GoldTradeCollection : ICollectionFixture<GoldTradeDb>
    {
    }
}
