/*
 * Builds a two-row DataTable named T_XX and points a YunSuanDataRead at its rows and at three
 * FieldUnit entries. It then evaluates text formulas over the reader and prints each result. The
 * formula variables VAR0 to VAR2 are resolved by the reader, not here.
 */
using System;
using System.Collections;
using System.Data;
using BLL;
using GongShiYunSuan;

namespace Example
{
    /// <summary>Example.exe GongShiYunSuan: evaluates formulas over values read from rows by YunSuanDataRead.</summary>
    public static class GongShiYunSuanExample
    {
        public static void Run()
        {
            DataTable table = new DataTable("T_XX");
            table.Columns.Add("XSS");
            table.Columns.Add("JZGS");
            table.Rows.Add("120", "8");
            table.Rows.Add("95", "6");

            YunSuanDataRead reader = new YunSuanDataRead();
            // With no filter, table.Select() returns all rows as one DataRow[]. The initializer
            // adds that whole array as the single element of RowCollection, not each row
            // separately.
            reader.RowCollection = new ArrayList { table.Select() };
            reader.ParamsList = new object[]
            {
                new FieldUnit("T_XX", "XSS", 1),
                new FieldUnit("T_XX", "XSS", 2),
                new FieldUnit("T_XX", "JZGS", 1),
            };

            Print("VAR0 > VAR1", YunSuan.YuanSuanBool("VAR0 > VAR1", reader));
            Print("VAR0 < VAR1", YunSuan.YuanSuanBool("VAR0 < VAR1", reader));
            Print("(VAR0 + VAR1) / VAR2", YunSuan.YuanSuanDecimal("(VAR0 + VAR1) / VAR2", reader));
            // This formula uses only constants and is evaluated without the reader built above.
            Print("3 * 4 - 2 (test reader)", YunSuan.TestYuanSuanDecimal("3 * 4 - 2"));
        }

        private static void Print(string formula, object value)
        {
            Console.WriteLine(formula + " = " + value);
        }
    }
}
