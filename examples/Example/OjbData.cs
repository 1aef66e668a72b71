/*
 * Prints the row count and the leading rows of each of the two tables OjbData returns.
 */
using System;
using System.Data;

namespace Example
{
    /// <summary>Example.exe OjbData: prints the first rows of the two ObjectDataSource sources.</summary>
    public static class OjbDataExample
    {
        public static void Run()
        {
            OjbData data = new OjbData();
            Print("Get()", data.Get(), 3);
            Print("GetHierarchy()", data.GetHierarchy(), 4);
        }

        private static void Print(string title, DataTable table, int count)
        {
            Console.WriteLine(title + ": " + table.Rows.Count + " rows");
            // The loop stops at the smaller of count and the table's row count, so a short table
            // prints all its rows without indexing past the end.
            for (int i = 0; i < count && i < table.Rows.Count; i++)
                Console.WriteLine("  " + string.Join(" | ", table.Rows[i].ItemArray));
        }
    }
}
