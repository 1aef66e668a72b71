/*
 * Tests the App business managers for product categories, kinds, instruments, device records and
 * device logs. All of them share one database per class, created by AppFixture, which sets
 * "ConnectionString" before any manager is built. Categories, kinds and instruments are keyed by
 * the int ids that Add returns. Device records are keyed by their jdzch text number and device
 * logs by zjbh.
 */
using System;
using System.Data;
using App.Business;
using EVLALIO.Model;
using Example;
using Mono.Data.Sqlite;
using Xunit;

namespace App.Tests
{
    /// <summary>One fresh database for the class; the part reads appSettings "ConnectionString".</summary>
    public class AppFixture
    {
        public readonly string File = Db.Create("App");

        public AppFixture()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
        }
    }

    public class AppTests : IClassFixture<AppFixture>
    {
        /// <summary>
        /// The fixture is not kept; taking it as a parameter is what makes xUnit create the
        /// database first.
        /// </summary>
        public AppTests(AppFixture f)
        {
        }

        [Fact]
        public void CategoriesAreAddedUpdatedAndDeleted()
        {
            ProductCategoryManager bll = new ProductCategoryManager();
            int id = bll.Add(new ProductCategory { name = "电学", remark = "electrical" });
            Assert.True(bll.Exists(id));
            // GetMaxId here equals the id just added.
            Assert.Equal(id, bll.GetMaxId());
            ProductCategory m = bll.GetModel(id);
            m.name = "电学计量";
            bll.Update(m);
            Assert.Equal("电学计量", bll.GetModel(id).name);
            bll.Delete(id);
            Assert.False(bll.Exists(id));
            // After Delete, Exists is false and GetModel returns null.
            Assert.Null(bll.GetModel(id));
        }

        [Fact]
        public void KindsAndInstrumentsAreKeptAndPaged()
        {
            ProductKindManager kinds = new ProductKindManager();
            int kind = kinds.Add(new ProductKind { categoryId = 1, name = "万用表" });
            Assert.Equal("万用表", kinds.GetModel(kind).name);
            ProductInstrumentManager instruments = new ProductInstrumentManager();
            for (int i = 1; i <= 5; i++)
                instruments.Add(new ProductInstrument { kindId = kind, name = "表" + i, model = "M" + i });
            // With five instruments, page size 2 and page 3 hold only the fifth one, 表5. Page 1 of
            // the same size is full, with two rows.
            DataSet page = instruments.GetList(2, 3, "kindId=" + kind);
            Assert.Single(page.Tables[0].Rows);
            Assert.Equal("表5", page.Tables[0].Rows[0]["name"]);
            Assert.Equal(2, instruments.GetList(2, 1, "").Tables[0].Rows.Count);
            Assert.Equal(5, instruments.GetList().Tables[0].Rows.Count);
            // No test deletes a kind, so GetMaxId equals the number of kinds.
            Assert.Equal(kinds.GetMaxId(), kinds.GetList().Tables[0].Rows.Count);
        }

        [Fact]
        public void DeviceRecordsAndLogsAreKeptByTheirNumbers()
        {
            DeviceRecordManager records = new DeviceRecordManager();
            records.Add(new DeviceRecord { jdzch = "JD-001", instrumentId = 1, ccbh = "SN1", jdrq = new DateTime(2024, 1, 2), yxq = new DateTime(2025, 1, 1), jdjl = "合格" });
            Assert.True(records.Exists("JD-001"));
            Assert.Equal(new DateTime(2025, 1, 1), records.GetModel("JD-001").yxq);
            // A second record with the same jdzch makes Add throw SqliteException from the
            // database.
            Assert.Throws<SqliteException>(() => records.Add(new DeviceRecord { jdzch = "JD-001" }));
            ProductDeviceLogManager logs = new ProductDeviceLogManager();
            logs.Add(new ProductDeviceLog { zjbh = "L1", jdzch = "JD-001", rq = new DateTime(2024, 1, 2), nr = "送检", czr = "王" });
            ProductDeviceLog log = logs.GetModel("L1");
            log.nr = "检定合格";
            logs.Update(log);
            // The paged list filtered by jdzch shows the updated nr of the log.
            Assert.Equal("检定合格", logs.GetList(10, 1, "jdzch='JD-001'").Tables[0].Rows[0]["nr"]);
            records.Delete("JD-001");
            // After Delete, GetModel for the record returns null.
            Assert.Null(records.GetModel("JD-001"));
            Assert.False(logs.Exists("L2"));
        }
    }
}
