/*
 * Creates a database and adds a department and employees through the MelmeRix BLL. It then updates
 * one employee and lists the department's staff. The department id returned by Add links the
 * employees and both GetList calls. The third add reuses the first employee's ID card number with
 * no code or department, and its return value is printed to show how Add treats it.
 */
using System;
using System.Data;
using MelmeRix.BLL.MR;

namespace Example
{
    /// <summary>Example.exe MelmeRix: adds a department and two employees, updates one, lists the department's employees.</summary>
    public static class MelmeRixExample
    {
        public static void Run()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(Db.Create("MelmeRix")));
            int depID = new Department().Add(new MelmeRix.Model.MR.Department { BranchID = 1, DepName = "人事部" });
            Employee employees = new Employee();
            Console.WriteLine("add 张三: " + employees.Add(new MelmeRix.Model.MR.Employee { EmpCode = "001", EmpName = "张三", BranchID = 1, DepID = depID, IDCard = "110101199001010011" }));
            Console.WriteLine("add 李四: " + employees.Add(new MelmeRix.Model.MR.Employee { EmpCode = "002", EmpName = "李四", BranchID = 1, DepID = depID, IDCard = "110101199202020022" }));
            Console.WriteLine("add 王五 with 张三's ID card: " + employees.Add(new MelmeRix.Model.MR.Employee { EmpName = "王五", IDCard = "110101199001010011" }));

            DataTable list = employees.GetList("", depID.ToString(), "").Tables[0];
            // Rows[1] is taken as the second employee added. This relies on GetList returning at
            // least two rows in insertion order; with fewer rows the index throws.
            MelmeRix.Model.MR.Employee li = employees.GetModel(Convert.ToInt32(list.Rows[1]["EmpID"]));
            li.OfficeTel = "010-6666";
            li.Email = "lisi@example.com";
            Console.WriteLine("update 李四: " + employees.Update(li));

            Console.WriteLine("employees of " + new Department().GetModel(depID).DepName + ":");
            foreach (DataRow row in employees.GetList("", depID.ToString(), "").Tables[0].Rows)
                Console.WriteLine("  " + row["EmpCode"] + " " + row["EmpName"] + " " + row["DepName"] + " " + row["OfficeTel"] + " " + row["Email"]);
        }
    }
}
