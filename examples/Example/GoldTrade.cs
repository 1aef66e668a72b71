using System;
using BLL.CRM;
using Entity;
using Model;

namespace Example
{
    /// <summary>Example.exe GoldTrade: a CRM task plan added, changed and read back through BLL.CRM.Task.</summary>
    public static class GoldTradeExample
    {
        public static void Run()
        {
            string file = Db.Create("GoldTrade");
            Db.SetConnectionString("PickGold", Db.ConnectionString(file));
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu01" });

            TaskInfo task = new TaskInfo { Guid = Guid.NewGuid(), Comment = "call VIP players", PlayerLevel = "VIP", ContactCyc = 7, TaskType = 1, TaskColor = "16711680" };
            Console.WriteLine("Task.Add: " + Task.Add(task, user));
            Console.WriteLine("Task.Update: " + Task.Update(new TaskInfo { Guid = task.Guid, Comment = "call VIP players weekly", PlayerLevel = string.Empty, TaskColor = string.Empty }, user));

            TaskInfo stored = Task.TaskGet(task.Guid);
            Console.WriteLine("Task.TaskGet: " + stored.Comment + " / level " + stored.PlayerLevel + " / every " + stored.ContactCyc + " days / by " + stored.ManageName);
            Console.WriteLine("player log rows: " + Db.Scalar(file, "SELECT COUNT(*) FROM PlayerLog"));
        }
    }
}
