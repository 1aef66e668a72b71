/*
 * Adds two employees to a fresh DataAccess database, changes the second one's department and
 * salary through GetModel and Update, and prints every row.
 */
using System;
using System.Data;
using DataAccess.BLL;

namespace Example
{
    /// <summary>Example.exe DataAccess: two employees added, one updated, the list printed.</summary>
    public static class DataAccessExample
    {
        public static void Run()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(Db.Create("DataAccess")));
            Employee bll = new Employee();
            bll.Add(new DataAccess.Model.Employee { Name = "Ann", Sex = "F", Department = "Sales", Salary = 3000 });
            bll.Add(new DataAccess.Model.Employee { Name = "Bob", Sex = "M", Department = "Sales", Salary = 2800 });
            // Id 2 is the second employee only because that row is the second one added to the
            // new, empty table.
            DataAccess.Model.Employee bob = bll.GetModel(2);
            bob.Department = "IT";
            bob.Salary = 3200;
            bll.Update(bob);
            foreach (DataRow row in bll.GetList().Tables[0].Rows)
                Console.WriteLine(row["ID"] + " " + row["Name"] + " (" + row["Sex"] + ") " + row["Department"] + " " + row["Salary"]);
        }
    }
}
