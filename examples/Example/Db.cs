using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Example
{
    /// <summary>
    /// Makes a fresh SQLite database from a part's src/&lt;Part&gt;/schema.sql and points the caller's
    /// settings at it; shared by the example program and the test projects.
    /// </summary>
    public static class Db
    {
        /// <summary>The checkout's root: the folder that holds Enterprise.sln.</summary>
        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (dir != null && !File.Exists(Path.Combine(dir, "Enterprise.sln")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                if (dir == null) throw new DirectoryNotFoundException("Enterprise.sln not found above " + AppDomain.CurrentDomain.BaseDirectory);
                return dir;
            }
        }

        /// <summary>Creates a new database file in a temp folder from src/&lt;folder&gt;/schema.sql and returns its path.</summary>
        public static string Create(string folder)
        {
            string dir = Path.Combine(Path.GetTempPath(), "enterprise-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, folder + ".db");
            using (SqliteConnection conn = new SqliteConnection(ConnectionString(file)))
            {
                conn.Open();
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(Root, "src", folder, "schema.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
            return file;
        }

        /// <summary>The ADO.NET connection string of a database file.</summary>
        public static string ConnectionString(string file)
        {
            return "Data Source=" + file;
        }

        /// <summary>Sets an appSettings key of the running program's config, as its config file would.</summary>
        public static void SetAppSetting(string key, string value)
        {
            Configuration cfg = OpenConfig();
            cfg.AppSettings.Settings.Remove(key);
            cfg.AppSettings.Settings.Add(key, value);
            cfg.Save(ConfigurationSaveMode.Modified);
            Refresh("appSettings");
        }

        /// <summary>Sets a connectionStrings entry of the running program's config, as its config file would.</summary>
        public static void SetConnectionString(string name, string value)
        {
            Configuration cfg = OpenConfig();
            cfg.ConnectionStrings.ConnectionStrings.Remove(name);
            cfg.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(name, value));
            cfg.Save(ConfigurationSaveMode.Modified);
            Refresh("connectionStrings");
        }

        /// <summary>Runs one statement with positional parameters (@p0, @p1...) on a database file.</summary>
        public static int Exec(string file, string sql, params object[] values)
        {
            return (int)Run(file, sql, values, false);
        }

        /// <summary>Reads one value with positional parameters (@p0, @p1...) from a database file.</summary>
        public static object Scalar(string file, string sql, params object[] values)
        {
            return Run(file, sql, values, true);
        }

        private static object Run(string file, string sql, object[] values, bool scalar)
        {
            using (SqliteConnection conn = new SqliteConnection(ConnectionString(file)))
            {
                conn.Open();
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                    return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
                }
            }
        }

        // Mono's RefreshSection keeps the configuration it has read: drop it so that the file is read again.
        private static void Refresh(string section)
        {
            ConfigurationManager.RefreshSection(section);
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo cached = system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance);
            if (cached != null) cached.SetValue(system, null);
        }

        private static Configuration OpenConfig()
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }
    }
}
