/*
 * Tests for mail server settings, mail task templates, unpaid-order reminders and queued sending,
 * all run against the shared GoldTrade database fixture. Each test uses its own site mark (mail1
 * to mail4), so rows one test adds never match another test's lookups. Task templates hold
 * double-brace placeholders that the mail code fills from an order row or from objects passed in a
 * Hashtable. The last test points the pickup-folder and queue settings at local places before
 * sending, then reads the written .eml file back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BLL.Mail;
using BLL.Sys;
using Example;
using MailModel;
using Model;
using Xunit;

namespace GoldTrade.Tests
{
    /// <summary>Mail server settings, mail tasks, the unpaid-order reminders and mail sending
    /// through the message queue (its replacement delivers to SmtpClient's pickup folder).</summary>
    [Collection("GoldTrade")]
    public class SysMailTests
    {
        /// <summary>
        /// Shared fixture whose File path is used both for raw SQL inserts and to place the pickup
        /// folder beside the database.
        /// </summary>
        private readonly GoldTradeDb db;

        public SysMailTests(GoldTradeDb db)
        {
            this.db = db;
        }

        [Fact]
        public void MailServersAreKeptASite()
        {
            // The server is added on port 25 and updated to 587, so reading 587 back through
            // GetModel shows the update was stored and not just held in the object.
            EmailServices server = new EmailServices { Guid = Guid.NewGuid(), WebSiteMark = "mail1", SmtpServer = "127.0.0.1", SmtpPort = 25, FromEmail = "shop@example.com" };
            Assert.Equal(1, EmailService.AddEmailService(server));
            server.SmtpPort = 587;
            Assert.Equal(1, EmailService.UpdateEmailService(server));
            Assert.Equal(587, EmailService.GetModel("mail1").SmtpPort);
            Assert.Contains(EmailService.GetServiceList(), s => s.Guid == server.Guid);
            Assert.Equal(1, EmailService.DeleteEmailService(server.Guid));
            Assert.Null(EmailService.GetModel(server.Guid));
        }

        [Fact]
        public void UnpaidOrdersGetOneReminderFromTheSitesTemplate()
        {
            // The placeholders name order fields, so the S100 row below should give the subject
            // "Order S100" and the body "Please pay 12.5 for 013,X".
            Assert.True(Email.insertEmailTask(new EmailTask { Guid = Guid.NewGuid(), WebSiteMark = "mail2", MailTaskName = "订单未付款", MailTaskType = "周期", Enabled = true,
                Subject = "Order {{Code}}", Body = "Please pay {{OrderSaleTotalPrice}} for {{GameServerCode}}", Interval = 0, Addtime = DateTime.Now, StrDatetime = DateTime.Now }));
            Guid order = Guid.NewGuid();
            // An order awaiting payment, created an hour ago and carrying a buyer email, is the
            // one the reminder should find.
            Db.Exec(db.File, "INSERT INTO SaleOrderInfo (Guid, Code, WebSiteMark, Email, Status, SaleTotalPrice, SaleTotalValue, GameServerCode, CreateTime) VALUES (@p0, 'S100', 'mail2', 'buyer@example.com', @p1, 12.5, 1000, '013,X', @p2)",
                order, (int)Arguments.Named.SaleOrderStatus.WaitPayment, DateTime.Now.AddHours(-1));
            // A completed order on the same site must not produce a reminder, which is what lets
            // Assert.Single on the next call pass.
            Db.Exec(db.File, "INSERT INTO SaleOrderInfo (Guid, Code, WebSiteMark, Status, CreateTime) VALUES (@p0, 'S101', 'mail2', @p1, @p2)", Guid.NewGuid(), (int)Arguments.Named.SaleOrderStatus.Complete, DateTime.Now);

            MissionInfo mission = Assert.Single(Email.getSaleSendEmail());
            Assert.Equal("Order S100", mission.Subject);
            Assert.Equal("Please pay 12.5 for 013,X", mission.Body);
            Assert.Equal(new[] { "buyer@example.com" }, mission.SendToList);
            Assert.True(Email.insertSaleOrderEmailInfo(mission));
            // Once the sent reminder is recorded for the order, the same query returns null rather
            // than an empty list, so each unpaid order is mailed only once.
            Assert.Null(Email.getSaleSendEmail());
        }

        [Fact]
        public void ImmediateMailsFillTheTemplateOfTheSitesTask()
        {
            Email.insertEmailTask(new EmailTask { Guid = Guid.NewGuid(), WebSiteMark = "mail3", MailTaskName = "发货", Subject = "Hi {{UserName}}", Body = "{{FullName}} of {{WebSiteMark}}", IsBodyHtml = true, Addtime = DateTime.Now, StrDatetime = DateTime.Now });
            // The "UserWebLogin" entry feeds the UserName, FullName and WebSiteMark placeholders,
            // giving "Hi hank" and "Hank Hill of mail3".
            Hashtable ht = new Hashtable { { "UserWebLogin", new UserWebLogin { Username = "hank", Fullname = "Hank Hill", WebSiteMark = "mail3" } } };
            MissionInfo mail = Email.EmailSaleSendNow("mail3", Guid.NewGuid(), Guid.Empty, new List<string> { "hank@example.com" }, "发货", ht);
            Assert.Equal("Hi hank", mail.Subject);
            Assert.Equal("Hank Hill of mail3", mail.Body);
            // A task name the site has no template for gives null, even though the call shape
            // matches the successful one.
            Assert.Null(Email.EmailSaleSendNow("mail3", Guid.NewGuid(), Guid.Empty, new List<string>(), "nothing", ht));
            // This lookup takes lowercase keys "websitemark" and "typename" and returns the
            // template under the key "mailtemplete".
            Assert.Equal("发货", ((EmailTask)Email.GetMailServerAndMailTemplate(new Dictionary<string, object> { { "websitemark", "mail3" }, { "typename", "发货" } })["mailtemplete"]).MailTaskName);
        }

        [Fact]
        public void SentMailGoesThroughTheQueueToThePickupFolder()
        {
            string folder = Path.Combine(Path.GetDirectoryName(db.File), "pickup");
            Directory.CreateDirectory(folder);
            // The pickup directory is set before sending, so the mail lands as a file that the
            // test can read.
            Db.SetAppSetting("MailPickupDirectory", folder);
            using (Stubs.MessageQueue queue = new Stubs.MessageQueue())
            {
                Db.SetAppSetting("SynchroMessageQueue", queue.Url);
                // The send runs while the queue stub is alive; the folder is read only after the
                // using block has disposed the stub.
                Assert.True(Email.Value.SentMail("mail4", "Your gold", "sent today", false, "ivy@example.com"));
            }
            // Exactly one .eml file is expected, so the folder must hold no mail from other sends.
            string eml = File.ReadAllText(Assert.Single(Directory.GetFiles(folder, "*.eml")));
            Assert.Contains("To: ivy@example.com", eml);
            Assert.Contains("Subject: Your gold", eml);
        }
    }
}
