/*
 * Starts the Python server processes the tests talk to and resets the program's settings between
 * tests. Sql and Update each start their process on first access, on a port the process picks and
 * announces on its first output line, and reuse it for the rest of the run; a domain unload
 * handler kills both. ResetSettings clears the settings singleton and its file, then points the
 * database and update server settings at those processes, starting them if needed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Melralia.ERPiU.Net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ERPiU.Tests
{
    /// <summary>
    /// The stand-ins the tests run against (started once, on first use, on free ports) and the
    /// program's settings reset between tests.
    /// </summary>
    static class TestEnv
    {
        public const string DbUser = "sa";
        public const string DbPassword = "erpiu-test";

        /// <summary>
        /// Null until Sql or Update is first read.
        /// </summary>
        static StandIn _sql, _update;

        static TestEnv()
        {
            // Kills both processes when the test domain unloads; a process never started is null
            // and skipped.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { Stop(_sql); Stop(_update); };
        }

        public static string RepoRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the test binaries' folder to the first folder holding ERPiU.sln.
                while (!File.Exists(Path.Combine(dir, "ERPiU.sln")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
                return dir;
            }
        }

        /// <summary>A new empty folder under the temp folder.</summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "erpiu-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The SQL Server stand-in, with its SQLite file and statement record.</summary>
        public static StandIn Sql
        {
            get
            {
                if (_sql == null)
                {
                    string dir = NewFolder();
                    // The server keeps its database in a SQLite file and records statements in
                    // record.log, both inside the new folder.
                    _sql = StandIn.Start("stubs/sqlserver/sqlserver_standin.py", dir,
                        string.Format("--user {0} --password {1} --db \"{2}\" --log \"{3}\"", DbUser, DbPassword,
                                      Path.Combine(dir, "neoe.sqlite"), Path.Combine(dir, "record.log")));
                }
                return _sql;
            }
        }

        /// <summary>The update server and update service stand-in, serving a copy of its www folder.</summary>
        public static StandIn Update
        {
            get
            {
                if (_update == null)
                {
                    string dir = NewFolder();
                    // The www tree is copied, so the server serves files from its own folder
                    // rather than the repository's.
                    CopyTree(Path.Combine(RepoRoot, "stubs/updateserver/www"), Path.Combine(dir, "www"));
                    _update = StandIn.Start("stubs/updateserver/update_server.py", dir,
                        string.Format("--root \"{0}\" --record \"{1}\"", Path.Combine(dir, "www"), Path.Combine(dir, "record.log")));
                }
                return _update;
            }
        }

        /// <summary>Forgets the settings singleton and its file, then points the DB settings at the stand-in.</summary>
        public static SettingVariable ResetSettings()
        {
            // Deleting the file and nulling _instance makes Instance build fresh defaults, so no
            // test inherits another's settings.
            File.Delete(SettingVariable.FilePath);
            typeof(SettingVariable).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            SettingVariable s = SettingVariable.Instance;
            s.DBTYPE = ERPUDBType.MSSQL;
            s.DBSERVER = "127.0.0.1";
            // Reading Sql and Update here starts their processes if they are not running yet.
            s.DBPort = Sql.Port.ToString();
            s.DBID = DbUser;
            s.DBPWD = DbPassword;
            s.UpdateServer = Update.Url + "/ERPU";
            return s;
        }

        public static void CopyTree(string from, string to)
        {
            // Paths are mapped by replacing the source prefix, e.g. from/a/b.txt becomes
            // to/a/b.txt; folders are made before files so each copy has its folder, and existing
            // files are overwritten.
            foreach (string d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(d.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(f, f.Replace(from, to), true);
        }

        static void Stop(StandIn s)
        {
            // Errors while killing are swallowed so a failure on one process does not keep the
            // other from being killed.
            try { if (s != null && !s.Process.HasExited) s.Process.Kill(); } catch { }
        }
    }

    class StandIn
    {
        public Process Process;
        public int Port;
        public string Folder;

        public string Url { get { return "http://127.0.0.1:" + Port; } }
        /// <summary>
        /// Empty until the server has written its first record.
        /// </summary>
        public string Record { get { return File.Exists(Path.Combine(Folder, "record.log")) ? File.ReadAllText(Path.Combine(Folder, "record.log")) : string.Empty; } }

        public static StandIn Start(string script, string folder, string args)
        {
            // --port 0 lets the script pick a free port; the chosen port is read back from its
            // output below.
            ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("\"{0}\" --port 0 {1}", Path.Combine(TestEnv.RepoRoot, script), args));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            StandIn s = new StandIn { Process = Process.Start(info), Folder = folder };
            // Blocks until the first output line arrives; no line or a line without the address
            // makes Start throw.
            Match m = Regex.Match(s.Process.StandardOutput.ReadLine() ?? string.Empty, @"listening on 127\.0\.0\.1:(\d+)");
            if (!m.Success) throw new InvalidOperationException(script + " did not start");
            s.Port = int.Parse(m.Groups[1].Value);
            return s;
        }
    }
}
