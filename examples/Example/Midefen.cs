/*
 * Seeds a district, station, device type, device, one monitored object and two alarms on it, then
 * marks the first alarm handled by direct SQL. It then reads the open alarms, the handled alarms
 * and per-station counts through the Midefen Alarm class.
 */
using System;
using System.Collections;
using System.Data;
using Midefen.BLL;

namespace Example
{
    /// <summary>Example.exe Midefen: a station's device with two alarms; one is handled; prints the open and handled alarms.</summary>
    public static class MidefenExample
    {
        public static void Run()
        {
            string file = Db.Create("Midefen");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));
            Db.Exec(file, "insert into District values(1,'东区'); insert into Station values(1,1,'一号站','机房','GSM');" +
                "insert into DeviceType values(1,'柴油机','generator'); insert into Device values(1,1,1,'一号油机','G-100','2024-01-05');" +
                "insert into Object values(1,1,null,'输出电压',1);" +
                "insert into Alarm(ObjectId,LXBM,AlarmLevel,AlarmValue,AlarmTime) values(1,1,1,'电压过高','2024-03-01 08:00:00'),(1,1,2,'电压过低','2024-03-01 09:00:00')");
            // the monitor's operator handles the first alarm (the pages' own update; the BLL only reads)
            Db.Exec(file, "update Alarm set bHis=1,RestoreTime='2024-03-01 08:30:00' where AlarmId=1");

            Alarm alarm = new Alarm();
            // The two calls differ only in the sixth argument, 0 here and 1 next, the value the
            // SQL update above wrote to bHis for alarm 1.
            Print("open alarms", alarm.GetAlarmLists("", "1", "", "", 1, 0, "", "", "", ""));
            Print("handled alarms", alarm.GetAlarmLists("", "1", "", "", 1, 1, "", "", "", ""));
            DataSet ds;
            // Getstation returns its DataSet through the out parameter. Its first table is read
            // for StationName, AlarmCount and HisCount.
            alarm.Getstation("", "", "", "", out ds);
            foreach (DataRow row in ds.Tables[0].Rows)
                Console.WriteLine("station " + row["StationName"] + ": " + row["AlarmCount"] + " alarms, " + row["HisCount"] + " handled");
        }

        private static void Print(string title, ArrayList alarms)
        {
            Console.WriteLine(title + ":");
            // The foreach casts each ArrayList item to DataRowView, so an item of any other type
            // throws InvalidCastException.
            foreach (DataRowView a in alarms)
                Console.WriteLine("  " + a["AlarmTime"] + " " + a["StationName"] + " " + a["DeviceName"] + " " + a["ObjectName"] + " level " + a["AlarmLevel"] + " " + a["AlarmValue"]);
        }
    }
}
