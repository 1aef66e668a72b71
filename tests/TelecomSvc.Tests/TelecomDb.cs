using System;
using System.Diagnostics;
using System.IO;
using AccreditInfoStub;
using CommonFuns;
using Example;
using Xunit;

namespace TelecomSvc.Tests
{
    /// <summary>One fresh database for all the tests; the site's settings point at it.</summary>
    public class TelecomDb : IDisposable
    {
        public readonly string File;
        public readonly string MailFolder;

        public TelecomDb()
        {
            File = Db.Create("TelecomSvc");
            MailFolder = Path.Combine(Path.GetDirectoryName(File), "mail");
            Directory.CreateDirectory(MailFolder);
            Db.SetAppSetting("Websharp.ConnectionString", Db.ConnectionString(File));
            Db.SetAppSetting("Websharp.Procedures", "BLL.StoredProcedures, TelecomSvc");
            foreach (string setting in new[] { "DBConnString", "employeeDBConnString", "eFormDBConnstring" })
                Db.SetAppSetting(setting, new Encrypt().Encode(Db.ConnectionString(File)));
            Db.SetAppSetting("EnableConfigurationCache", "false");
            Db.SetAppSetting("MailPickupDirectory", MailFolder);
            Db.SetAppSetting("MailFrom", "eservices@service.example");
            // (the port is not looked up: a first read of the config, which a socket makes, would keep
            // the settings set after it from being seen)
            string approvals = "http://127.0.0.1:" + (20000 + Process.GetCurrentProcess().Id % 20000) + "/info/accreditinfo.asmx";
            Db.SetAppSetting("BLL_com_dalbero_wf_AccreditInfo", approvals);
            KeepHostConfig();
            Approvals = new AccreditInfoServer(approvals);
        }

        /// <summary>The approval server that the AccreditInfo proxy asks.</summary>
        public readonly AccreditInfoServer Approvals;

        public void Dispose()
        {
            Approvals.Dispose();
        }

        /// <summary>
        /// Once Mono's System.Web is in use (by the SOAP proxy and by pages) it reads the settings; in a
        /// process with no entry assembly, as the test host, it reads them from System.Web.dll.config beside
        /// the tests, so the test host's settings are copied there (they are all set before).
        /// </summary>
        private static void KeepHostConfig()
        {
            System.IO.File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Web.dll.config"), true);
        }

        public void Exec(string sql, params object[] values)
        {
            Db.Exec(File, sql, values);
        }

        public object Scalar(string sql, params object[] values)
        {
            return Db.Scalar(File, sql, values);
        }
    }

    [CollectionDefinition("TelecomSvc")]
    public class TelecomCollection : ICollectionFixture<TelecomDb>
    {
    }
}
