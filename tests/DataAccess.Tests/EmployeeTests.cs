/*
 * Tests the Employee business class on a database seeded with three employees by the EmployeeDb
 * fixture, which xUnit builds once and shares across the class. Tests look IDs up from list
 * results, so they do not depend on which IDs the database assigns.
 */
using System.Data;
using Example;
using Xunit;
using M = DataAccess.Model;

namespace DataAccessTests
{
    /// <summary>A fresh database from src/DataAccess/schema.sql with three employees.</summary>
    public class EmployeeDb
    {
        /// <summary>
        /// Points the ConnectionString setting at the new file and seeds two Sales employees and
        /// one in IT.
        /// </summary>
        public EmployeeDb()
        {
            string file = Db.Create("DataAccess");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));
            Db.Exec(file, "insert into Employee (Name, Sex, Department, Salary) values ('Ann','F','Sales',3000),('Bob','M','Sales',2800),('Cai','M','IT',4000)");
        }
    }

    public class EmployeeTests : IClassFixture<EmployeeDb>
    {
        private readonly DataAccess.BLL.Employee bll = new DataAccess.BLL.Employee();

        /// <summary>
        /// Asking for the fixture makes xUnit build the seeded database before any test runs; the
        /// body needs nothing from it.
        /// </summary>
        public EmployeeTests(EmployeeDb db)
        {
        }

        [Fact]
        public void AddGetUpdateDelete()
        {
            bll.Add(new M.Employee { Name = "Dan", Sex = "M", Department = "HR", Salary = 2500.5m });
            // The ID comes back boxed as a long, which must be unboxed as long before converting;
            // a direct (int) cast of the boxed value would throw InvalidCastException.
            int id = (int)(long)bll.GetList().Tables[0].Select("Name='Dan'")[0]["ID"];
            M.Employee dan = bll.GetModel(id);
            Assert.Equal(2500.5m, dan.Salary);
            dan.Department = "IT";
            bll.Update(dan);
            Assert.Equal("IT", bll.GetModel(id).Department);
            bll.Delete(id);
            Assert.False(bll.Exists(id));
        }

        /// <summary>
        /// Ann and Bob are the two Sales rows; the page asked for by 1 and 2 is expected to hold
        /// Bob alone, and 2, 1 with no condition two rows.
        /// </summary>
        [Fact]
        public void ListPagesOfTheWhereClause()
        {
            DataTable page = bll.GetList(1, 2, "Department='Sales'").Tables[0];
            Assert.Single(page.Rows);
            Assert.Equal("Bob", page.Rows[0]["Name"]);
            Assert.Equal(2, bll.GetList(2, 1, "").Tables[0].Rows.Count);
        }

        [Fact]
        public void UnknownIdFindsNothing()
        {
            Assert.False(bll.Exists(999));
            Assert.Null(bll.GetModel(999));
        }
    }
}
