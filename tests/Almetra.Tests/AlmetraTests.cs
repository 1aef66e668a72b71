/*
 * Exercises the Almetra business classes against one database shared by the whole test class. The
 * AlmetraDb fixture creates the file and points the "ConnectionString" app setting at it, and each
 * test builds its BLL objects only after that. Most tests add rows through a BLL class, then read,
 * update or delete them by the id that Add returned. A few tests also write to the file directly
 * through Db, either to set up rows the BLL would not create or to compare BLL results with raw
 * counts.
 */
using System;
using System.Data;
using Almetra.BLL;
using Example;
using Xunit;
using M = Almetra.Model;

namespace Almetra.Tests
{
    /// <summary>A fresh database from src/Almetra/schema.sql.</summary>
    public class AlmetraDb
    {
        public readonly string File = Db.Create("Almetra");

        /// <summary>
        /// The setting is made in the constructor, after the field initializer has created the
        /// file, so the connection string names the new database before any test runs.
        /// </summary>
        public AlmetraDb()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
        }
    }

    /// <summary>
    /// xUnit shares one AlmetraDb across every test in this class, so rows left by one test stay
    /// visible to the others. For that reason assertions use ids or counts taken inside the same
    /// test.
    /// </summary>
    public class AlmetraTests : IClassFixture<AlmetraDb>
    {
        private readonly AlmetraDb db;

        public AlmetraTests(AlmetraDb db)
        {
            this.db = db;
        }

        [Fact]
        public void AdminUsersUpkeepAndFirstAdmin()
        {
            AdminUsers bll = new AdminUsers();
            // No other test in this class adds an admin user, so the table starts empty and the
            // parameterless GetModel gives null.
            Assert.Null(bll.GetModel());
            int id = bll.Add(new M.AdminUsers { US_Name = "admin", US_Pwd = "pw" });
            M.AdminUsers a = bll.GetModel(id.ToString());
            a.US_Pwd = "new";
            bll.Update(a);
            // With one admin row present, the parameterless GetModel returns it, now carrying the
            // changed password.
            Assert.Equal("new", bll.GetModel().US_Pwd);
            bll.Delete(id);
            Assert.False(bll.Exists(id));
        }

        [Fact]
        public void ArticlesAndClasses()
        {
            int cl = new Article_Class().Add(new M.Article_Class { CL_ClassName = "News" });
            Article bll = new Article();
            int id = bll.Add(new M.Article { AR_Title = "Opening", AR_Content = "text", AR_Class = cl, AR_Time = new DateTime(2024, 5, 1) });
            M.Article a = bll.GetModel(id);
            Assert.Equal(new DateTime(2024, 5, 1), a.AR_Time);
            // Filtering by the class id this test created gives exactly the one article.
            Assert.Single(bll.GetList("AR_Class=" + cl).Tables[0].Rows);
            Assert.Equal("News", new Article_Class().GetModel(cl).CL_ClassName);
        }

        [Fact]
        public void CompanyPage()
        {
            Company bll = new Company();
            int id = bll.Add(new M.Company { CP_Name = "Almetra Ltd", CP_Tel = "123" });
            Assert.Equal("Almetra Ltd", bll.GetModel(id).CP_Name);
            // GetMaxId is one more than the id just added; for example, id 1 gives 2.
            Assert.Equal(id, bll.GetMaxId() - 1);
        }

        [Fact]
        public void Inquiries()
        {
            Inquiry bll = new Inquiry();
            int id = bll.Add(new M.Inquiry { IQ_Name = "Ann", IQ_Content = "price?", IQ_Time = DateTime.Today });
            Assert.True(bll.Exists(id));
            bll.Delete(id);
            Assert.Null(bll.GetModel(id));
        }

        [Fact]
        public void ProductsListWithTheirClass()
        {
            int cl = new Product_Class().Add(new M.Product_Class { CL_ClassName = "Pumps" });
            Product bll = new Product();
            int id = bll.Add(new M.Product { PD_Name = "P-100", PD_Class = cl });
            // The list row carries CL_ClassName "Pumps", so GetList brings in the class name of
            // each product.
            Assert.Equal("Pumps", bll.GetList("PD_ID=" + id).Tables[0].Rows[0]["CL_ClassName"]);
            Assert.Equal("P-100", bll.GetModel(id.ToString()).PD_Name);
            // The product refers to class 999, which no row has. GetList over everything then
            // returns one row fewer than count(*), so a product without a matching class is left
            // out.
            Db.Exec(db.File, "insert into Product (PD_Name, PD_Class) values ('orphan', 999)");
            Assert.Equal(Convert.ToInt32(Db.Scalar(db.File, "select count(*) from Product")) - 1, bll.GetList("").Tables[0].Rows.Count);
        }

        [Fact]
        public void SqlTextMembersGiveStatementsThatRun()
        {
            Product_Class bll = new Product_Class();
            // The SQL text from AddSQL is run as written; the name with apostrophes reads back
            // unchanged.
            Db.Exec(db.File, bll.AddSQL(new M.Product_Class { CL_ClassName = "O'Brien's" }));
            // GetMaxId minus one is taken as the id of the row AddSQL just inserted.
            int id = bll.GetMaxId() - 1;
            Assert.Equal("O'Brien's", bll.GetModel(id).CL_ClassName);
            // A null name in UpdateSQL leaves the column NULL.
            Db.Exec(db.File, bll.UpdateSQL(new M.Product_Class { CL_ClassID = id, CL_ClassName = null }));
            Assert.Null(bll.GetModel(id).CL_ClassName);
            // The expected text shows the id written into the statement without quotes.
            Assert.Equal("delete from Product_Class where CL_ClassID=" + id, bll.DeleteSQL(id));
            Db.Exec(db.File, bll.DeleteSQL(id));
            Assert.False(bll.Exists(id));
        }

        [Fact]
        public void NonNumericKeyIsRefused()
        {
            Assert.Throws<FormatException>(() => new Article().GetModel("x"));
        }
    }
}
