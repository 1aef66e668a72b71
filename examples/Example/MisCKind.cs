/*
 * Adds two kinds and modifies one through MisCKind, passing fields as a Hashtable keyed by column
 * name, and prints each call's return value. It then lists all kinds. The modify of X9 targets a
 * code that was never added, so its printed result shows how Update reports a missing key.
 */
using System;
using System.Collections;
using System.Data;
using BLL;

namespace Example
{
    /// <summary>Example.exe MisCKind: two kinds added through the stored procedures, one modified, the list printed.</summary>
    public static class MisCKindExample
    {
        public static void Run()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(Db.Create("MisCKind")));
            MisCKind kinds = new MisCKind();
            Console.WriteLine("add T1: " + kinds.Add(new Hashtable { { "CKind", "T1" }, { "CKindName", "Toner" } }));
            Console.WriteLine("add P1: " + kinds.Add(new Hashtable { { "CKind", "P1" }, { "CKindName", "Paper" } }));
            Console.WriteLine("modify P1: " + kinds.Update(new Hashtable { { "CKind", "P1" }, { "CKindName", "Paper A4" }, { "Memo", "80 g" } }));
            Console.WriteLine("modify X9: " + kinds.Update(new Hashtable { { "CKind", "X9" }, { "CKindName", "?" } }));
            foreach (DataRow row in kinds.GetAll().Rows)
                Console.WriteLine(row["CKind"] + " " + row["CKindName"] + " " + row["Memo"]);
        }
    }
}
