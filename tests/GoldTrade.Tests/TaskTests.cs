/*
 * Tests CRM task plans through their life cycle: adding records the acting user and writes a
 * player log entry, updating keeps fields left empty, listing filters on creation time, and
 * deleting removes the plan so a later read returns null.
 */
using System;
using System.Linq;
using Arguments.CRM;
using BLL.CRM;
using Entity;
using Example;
using Model;
using Xunit;

namespace GoldTrade.Tests
{
    [Collection("GoldTrade")]
    public class TaskTests
    {
        private readonly GoldTradeDb db;

        public TaskTests(GoldTradeDb db)
        {
            this.db = db;
        }

        private static SysUser User()
        {
            // Only the user name is set; Add stores it as the plan's ManageName.
            return new SysUser(new UserSystemInfo { Username = "kefu01" });
        }

        [Fact]
        public void AddStoresThePlanAndLogsIt()
        {
            TaskInfo info = new TaskInfo { Guid = Guid.NewGuid(), Comment = "call back", PlayerLevel = "VIP", TaskType = 1, TaskColor = "16711680" };
            Assert.True(Task.Add(info, User()));

            TaskInfo stored = Task.TaskGet(info.Guid);
            Assert.Equal("call back", stored.Comment);
            Assert.Equal("kefu01", stored.ManageName);
            // Add writes one PlayerLog line holding the player level.
            Assert.Equal(1L, Db.Scalar(db.File, "SELECT COUNT(*) FROM PlayerLog WHERE LogContent = @p0", "计划配置添加。用户等级：VIP"));
        }

        [Fact]
        public void UpdateChangesOnlyTheGivenFields()
        {
            TaskInfo info = new TaskInfo { Guid = Guid.NewGuid(), Comment = "first", PlayerLevel = "1", TaskType = 2, TaskColor = "255" };
            Task.Add(info, User());

            // Empty strings and a TaskType of 0 count as not given: the colour stays "255" and the
            // type stays 2.
            Assert.True(Task.Update(new TaskInfo { Guid = info.Guid, Comment = "second", PlayerLevel = string.Empty, TaskColor = string.Empty }, User()));
            TaskInfo stored = Task.TaskGet(info.Guid);
            Assert.Equal("second", stored.Comment);
            Assert.Equal("255", stored.TaskColor);
            Assert.Equal(2, stored.TaskType);
        }

        [Fact]
        public void ListFiltersByCreationTimeAndColorsMapLevels()
        {
            // A fresh level per run keeps this plan alone under its level in the list and colour
            // lookups.
            string level = Guid.NewGuid().ToString("N");
            TaskInfo info = new TaskInfo { Guid = Guid.NewGuid(), Comment = "weekly", PlayerLevel = level, TaskType = 1, TaskColor = "65280", Status = 1 };
            Task.Add(info, User());

            Assert.Equal(info.Guid, Task.TaskListGet(new TaskQuery { PlayerLevel = level, StartTime = DateTime.Today.AddDays(-1), EndTime = DateTime.Today.AddDays(2) }).Single().Guid);
            // A window with no matching plan gives null, not an empty list.
            Assert.Null(Task.TaskListGet(new TaskQuery { PlayerLevel = level, StartTime = DateTime.Today.AddDays(2), EndTime = DateTime.Today.AddDays(3) }));
            // ColorGet maps each player level to its colour read as a number, "65280" to 65280.
            Assert.Equal(65280, Task.ColorGet()[level]);
            Assert.True(Task.Delete(info.Guid, User()));
            Assert.Null(Task.TaskGet(info.Guid));
        }

        [Fact]
        public void AddAndGetRefuseAnEmptyGuid()
        {
            // A plan with no Guid is refused, and reading Guid.Empty gives null.
            Assert.False(Task.Add(new TaskInfo(), User()));
            Assert.Null(Task.TaskGet(Guid.Empty));
        }
    }
}
