using Example;
using Xunit;

namespace GoldTrade.Tests
{
    /// <summary>
    /// One fresh database from src/GoldTrade/schema.sql for the whole test run; the "PickGold"
    /// connection string that DAL.Database.Connection reads points at it.
    /// </summary>
    public class GoldTradeDb
    {
        public GoldTradeDb()
        {
            File = Db.Create("GoldTrade");
            Db.SetConnectionString("PickGold", Db.ConnectionString(File));
        }

        public string File { get; private set; }
    }

    [CollectionDefinition("GoldTrade")]
    public class GoldTradeCollection : ICollectionFixture<GoldTradeDb>
    {
    }
}
