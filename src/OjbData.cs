/*
 * Supplies in-memory sample tables to data-bound controls through the DataObject attributes, and
 * touches no database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

[DataObject(true)]
public class OjbData
{
	public OjbData()
	{
	}
    [DataObjectMethod(DataObjectMethodType.Select, true)]
    public DataTable Get()
    {
        DataTable tab = new DataTable();
        tab.Columns.Add("id");
        tab.Columns.Add("name");
        tab.Columns.Add("age");
        tab.Columns.Add("salary");
        tab.Columns.Add("group");
        // Builds 666 rows. Seeding Random with i makes the age (20 to 29) and the weekly pay
        // (10000 to 99998) the same on every call, and the group number steps up every seven rows,
        // so rows 0 to 6 are group 0.
        for (int i = 0; i < 666; i++)
        {
            DataRow row = tab.NewRow();
            row[0] = "ID：" + i.ToString().PadLeft(4, '0');
            row[1] = "名字：" + i.ToString().PadLeft(4, '0');
            row[2] = "年龄：" + (new Random(i).Next(20, 30));
            row[3] = "周薪：" + (new Random(i).Next(10000, 99999));
            row[4] = "分组：" + (i / 7);
            tab.Rows.Add(row);
        }

        return tab;
    }
    public DataTable GetHierarchy()
    {
        DataTable tab = new DataTable();
        tab.Columns.Add("id", typeof(int));
        tab.Columns.Add("parentId", typeof(int));
        tab.Columns.Add("name");

        // Forms a parent-child tree in which parentId 0 marks a root. Rows 8 to 11 sit under id 2,
        // which gives three levels.
        tab.Rows.Add(1, 0, "中国");
        tab.Rows.Add(2, 1, "北京");
        tab.Rows.Add(3, 1, "上海");
        tab.Rows.Add(4, 1, "深圳");
        tab.Rows.Add(5, 0, "美国");
        tab.Rows.Add(6, 5, "华盛顿");
        tab.Rows.Add(7, 5, "纽约");
        tab.Rows.Add(8, 2, "东城");
        tab.Rows.Add(9, 2, "西城");
        tab.Rows.Add(10, 2, "崇文");
        tab.Rows.Add(11, 2, "宣武");

        return tab;
    }
}
