/*
 * Seeds an institution, two org chart entries and three employees through the Bll manager classes.
 * It then prints all institutions, all chart entries and the employees of Sales. Each employee's
 * Mart value matches a chart Aid, and the final query filters on Mart.
 */
using System;
using Bll;
using Model;

namespace Example
{
    /// <summary>Example.exe OrgChart: an institution, two departments in the org chart and three employees.</summary>
    public static class OrgChartExample
    {
        public static void Run()
        {
            string file = Db.Create("OrgChart");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));

            new jigouManage().Addjigou(new jigou { Name = "Head office", Addr = "1 Main St" });
            new orgchartsetManage().Addorgchartset(new orgchartset { Aid = "Sales", Cs = "2" });
            new orgchartsetManage().Addorgchartset(new orgchartset { Aid = "Finance", Cs = "1" });
            employeeManage staff = new employeeManage();
            staff.Addemployee(new employee { Num = "E01", Name = "Wang Fang", Mart = "Sales", Msrid = "manager", Rssj = new DateTime(2012, 5, 1) });
            staff.Addemployee(new employee { Num = "E02", Name = "Li Lei", Mart = "Sales", Msrid = "clerk", Rssj = new DateTime(2021, 9, 1) });
            staff.Addemployee(new employee { Num = "E03", Name = "Zhao Min", Mart = "Finance", Msrid = "clerk", Rssj = new DateTime(2018, 2, 1) });

            foreach (jigou j in new jigouManage().getAll())
                Console.WriteLine("institution: " + j.Name + ", " + j.Addr);
            foreach (orgchartset o in new orgchartsetManage().getAll())
                Console.WriteLine("chart: " + o.Aid + " (weight " + o.Cs + ")");
            // Of the three employees added, two have Mart "Sales" and one "Finance".
            foreach (employee e in staff.GetemployeeByMart("Sales"))
                Console.WriteLine("Sales: " + e.Num + " " + e.Name + ", " + e.Msrid + " since " + e.Rssj.ToString("yyyy-MM-dd"));
        }
    }
}
