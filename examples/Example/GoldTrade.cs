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

            TaskInfo task = new TaskInfo { Guid = Guid.NewGuid(), Comment = "call VIP players", PlayerLevel = "VIP", ContactCyc = 7, TaskType = 1, TaskColor = "red" };
            Console.WriteLine("Task.Add: " + Task.Add(task, user));
            Console.WriteLine("Task.Update: " + Task.Update(new TaskInfo { Guid = task.Guid, Comment = "call VIP players weekly", PlayerLevel = string.Empty, TaskColor = string.Empty }, user));

            TaskInfo stored = Task.TaskGet(task.Guid);
            Console.WriteLine("Task.TaskGet: " + stored.Comment + " / level " + stored.PlayerLevel + " / every " + stored.ContactCyc + " days / by " + stored.ManageName);
            Console.WriteLine("player log rows: " + Db.Scalar(file, "SELECT COUNT(*) FROM PlayerLog"));
            CRM(file);
        }

        /// <summary>CRM: two players added, one given a task plan (by its level) and a visit that is checked; its tasks and log printed.</summary>
        private static void CRM(string file)
        {
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu02" });
            PlayerInfo anna = new PlayerInfo { Guid = Guid.NewGuid(), Email = "anna@example.com", PaypalEmail = "pay.anna@example.com", CharacterName = "Anna", PlayerLevel = "A", WebSiteMark = "site1", GameServerCode = "013,s1", Createtime = DateTime.Now };
            PlayerInfo bob = new PlayerInfo { Guid = Guid.NewGuid(), Email = "bob@example.com", PaypalEmail = "pay.bob@example.com", CharacterName = "Bob", PlayerLevel = "F", WebSiteMark = "site1", GameServerCode = "013,s2", Createtime = DateTime.Now };
            BLL.Common.RunAtForm = true;
            Console.WriteLine("Player.PlayerAdd: " + Player.PlayerAdd(anna, user) + ", " + Player.PlayerAdd(bob, user));
            Console.WriteLine("Task.Add (level A): " + Task.Add(new TaskInfo { Guid = Guid.NewGuid(), Comment = "call level A players", PlayerLevel = "A", ContactCyc = 3, TaskType = 1, TaskColor = "65280" }, user));

            Console.WriteLine("Player.SetPlayerWaitCheck (visit): " + Player.SetPlayerWaitCheck(new VisitCheckInfo { PlayerGuid = anna.Guid, Summary = "called, wants 10k gold" }, user));
            int visit = Player.GetInfo(anna.Guid).VisitCheckId;
            Console.WriteLine("Player.SetPlayerCheckSuccess (visit " + visit + "): " + Player.SetPlayerCheckSuccess(new Arguments.CRM.PlayerCheckArgs { PlayerGuid = anna.Guid, VisitCheckId = visit, ManagerName = "boss" }));
            Console.WriteLine("Anna's status: " + (Model.CRM.PlayerStatus)Player.GetInfo(anna.Guid).Status + ", visit checked: " + Db.Scalar(file, "SELECT Checked FROM VisitCheckInfo WHERE Pid = @p0", visit));
            BLL.Common.RunAtForm = false;

            foreach (TaskInfo task in Task.TaskListGet(new Arguments.CRM.TaskQuery { PlayerLevel = anna.PlayerLevel }))
                Console.WriteLine("Anna's task: " + task.Comment + " every " + task.ContactCyc + " days");
            foreach (Model.PlayerLog log in BLL.CRM.PlayerLog.LogGet(new Arguments.CRM.PlayerLogQuery { PlayerGuid = anna.Guid }))
                Console.WriteLine("Anna's log: " + log.ManageName + ": " + log.LogContent);
        }
    }
}
