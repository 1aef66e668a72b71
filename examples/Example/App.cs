/*
 * Creates the App database and adds a category, a kind under it and an instrument under that kind.
 * It records a device check and a log entry for that device, then reads all of them back and
 * prints them.
 */
using System;
using System.Data;
using App.Business;
using EVLALIO.Model;

namespace Example
{
    /// <summary>Example.exe App: a category, a kind and an instrument; a device record and a log entry for it.</summary>
    public static class AppExample
    {
        public static void Run()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(Db.Create("App")));
            // Each Add returns the new row's id, which links the next level: the category into the
            // kind, the kind into the instrument.
            int category = new ProductCategoryManager().Add(new ProductCategory { name = "电学计量" });
            int kind = new ProductKindManager().Add(new ProductKind { categoryId = category, name = "数字万用表" });
            int instrument = new ProductInstrumentManager().Add(new ProductInstrument { kindId = kind, name = "四位半万用表", model = "DM-45", maker = "某仪表厂" });
            // The device record is keyed by the string "JD2024-0001"; the log entry, GetModel and
            // the list filter all use that same text to reach it.
            new DeviceRecordManager().Add(new DeviceRecord { jdzch = "JD2024-0001", instrumentId = instrument, ccbh = "SN778", jdrq = new DateTime(2024, 3, 1), yxq = new DateTime(2025, 2, 28), jdjl = "合格" });
            new ProductDeviceLogManager().Add(new ProductDeviceLog { zjbh = "LOG-1", jdzch = "JD2024-0001", rq = new DateTime(2024, 3, 1), nr = "送检并检定合格", czr = "王工" });

            ProductInstrument inst = new ProductInstrumentManager().GetModel(instrument);
            Console.WriteLine("instrument " + inst.id + ": " + inst.name + " " + inst.model + " (" + new ProductKindManager().GetModel(kind).name + ", " + new ProductCategoryManager().GetModel(category).name + ")");
            DeviceRecord rec = new DeviceRecordManager().GetModel("JD2024-0001");
            Console.WriteLine("device " + rec.jdzch + ": SN " + rec.ccbh + ", checked " + rec.jdrq.ToString("yyyy-MM-dd") + ", valid to " + rec.yxq.ToString("yyyy-MM-dd") + ", " + rec.jdjl);
            // The filter is SQL text compared against jdzch.
            foreach (DataRow row in new ProductDeviceLogManager().GetList(10, 1, "jdzch='JD2024-0001'").Tables[0].Rows)
                Console.WriteLine("log " + row["zjbh"] + ": " + row["nr"] + " by " + row["czr"]);
        }
    }
}
