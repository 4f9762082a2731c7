/*
 * Drives the update form through its normal, emergency, first-apply, scheduled and reporting runs,
 * then checks UpdateManager's date, script and merge rules directly. Serve writes module XML
 * listings and file contents into the test update server's www folder. Open resets
 * SettingVariable.Instance, gives the form a fresh download folder and fills its module list. Ui
 * then invokes private members on the UI thread, and Wait polls until the background work sets
 * _updateProgress or leaves a trace. Assertions read files under the download folder, database
 * rows through Rows, and only the part of TestEnv.Update.Record appended since the test began.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Melralia.ERPiU.DDMS;
using Melralia.ERPiU.Log;
using Melralia.ERPiU.Net;
using Xunit;

namespace ERPiU.Tests
{
    /// <summary>
    /// Jobs 15, 16, 17, 22, 24 (the update runs and the reports) through the main form, each started right after
    /// the licence check with the module list a licensed customer would have; then the UpdateManager rules they
    /// rest on, against the update server stand-in.
    /// </summary>
    public class UpdateJobTests
    {
        /// <summary>
        /// Open copies Cert into the settings, and the reports test requires that it never appears
        /// quoted in the record. Day2 is one day after Day1, so a listing dated Day2 is the newer
        /// one in merge checks.
        /// </summary>
        const string Cert = "1234567890", Day1 = "2026-12-01 10:00:00", Day2 = "2026-12-02 10:00:00";
        /// <summary>
        /// Read on each use so it follows TestEnv.Update; callers append server names as path
        /// segments.
        /// </summary>
        static string Url { get { return TestEnv.Update.Url; } }

        // ---- jobs through the form ----------------------------------------------------------------------------

        [Fact]
        public void ProgramUpdate_InstallsNewFiles_ExceptExcluded_RunsScripts_DeletesListed_SendsMenu()
        {
            // A third field after the date becomes the file's content under UserFolder.
            // Custom.Other.dll is served but must not be installed, and deleteFile.txt names the
            // t3old.dll planted below.
            Serve("ERPU", "Cost", @"bin\t3cost.dll|" + Day1 + "|new", @"bin\Custom.Other.dll|" + Day1 + "|x",
                  @"Script\SQL_20261201_01_CO_A.sql|" + Day1 + "|INSERT INTO MA_COMPANY VALUES ('T3-15', 'N')",
                  @"shared\browser\deleteFile.txt|" + Day1 + "|t3old.dll");
            string down;
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "services.txt"));   // no service registered
            // The module name is bound into the form's module list, and down receives the fresh
            // download folder the assertions inspect.
            ERPU_Upgrade f = Open("원가", out down);
            try
            {
                // Marks where this test's service calls begin in the shared record, so earlier
                // tests' calls cannot satisfy the checks.
                int start = TestEnv.Update.Record.Length;
                // Script running is switched on and pointed at the download's Script folder, where
                // the served SQL file lands; the MA_COMPANY row checked later depends on it
                // running.
                SettingVariable.Instance.RunScript = true;
                SettingVariable.Instance.PATCHPATH = Path.Combine(down, "Script");
                // Planted so that removal of the file listed in deleteFile.txt can be asserted
                // afterwards.
                string old = Put(down, @"shared\browser\t3old.dll", "old");
                Ui.Run(() =>
                {
                    // SetInfo must return true before Upgrade is called. The same exclusion list
                    // feeds both CheckUpdate and Upgrade, with except set to true.
                    Assert.True((bool)Ui.Call(f, "SetInfo"));
                    List<string> list = f.GetOtherCustomerFile();
                    UpdateManager fo = Ui.Get<UpdateManager>(f, "_fo");
                    Ui.Call(f, "Upgrade", fo, fo.CheckUpdate(list, true), list, true);
                });
                string dll = Path.Combine(down, "bin", "t3cost.dll");
                // The first wait needs both the installed file and the finished-progress flag. The
                // second needs a particular trace entry before any assertion runs, and both report
                // the trace text if they time out.
                Wait(() => File.Exists(dll) && Ui.Get<bool>(f, "_updateProgress"), () => TraceText(f));
                Wait(() => TraceText(f).Contains("업데이트 저장"), () => TraceText(f));

                Assert.Equal("new", File.ReadAllText(dll));
                Assert.False(File.Exists(Path.Combine(down, "bin", "Custom.Other.dll")), "file excluded by the update service");
                Assert.Equal(1, Rows("UG_DOWNFILE WHERE UG_KEY = 't3cost.dll'"));
                // No UG_UPINFO row with GUBUN 'W' may be left at YN 'N' once the run has finished.
                Assert.Equal(0, Rows("UG_UPINFO WHERE GUBUN = 'W' AND YN = 'N'"));
                Assert.Equal(1, Rows("MA_COMPANY WHERE CD_COMPANY = 'T3-15'"));
                Assert.False(File.Exists(old));
                Assert.True(File.Exists(Path.Combine(down, "shared", "browser", "NeoWeb.Resource.Info")));
                // Each of the four method names must appear as a JSON "method" entry among this
                // test's calls.
                string record = TestEnv.Update.Record.Substring(start);
                foreach (string m in new[] { "CanMenuInsert", "InsertMenu", "SetUpdaterLog", "InsertNewUpdateLog" })
                    Assert.Contains("\"method\": \"" + m + "\"", record);
            }
            finally { Forms.Close(f); }
        }

        [Fact]
        public void ProgramUpdate_FileMissingOnServer_ReportsDownloadError_InstallsNothing_NextRunFree()
        {
            // With only two fields, Serve writes no content, so the listed file has nothing to
            // download.
            Serve("ERPU", "Trade", @"bin\t3missing.dll|" + Day1);   // listed, but no zip on the server
            string down;
            ERPU_Upgrade f = Open("무역", out down);
            try
            {
                int start = TestEnv.Update.Record.Length;
                Ui.Run(() =>
                {
                    Assert.True((bool)Ui.Call(f, "SetInfo"));
                    UpdateManager fo = Ui.Get<UpdateManager>(f, "_fo");
                    Ui.Call(f, "Upgrade", fo, fo.CheckUpdate(new List<string>(), true), new List<string>(), true);
                });
                // The error report reaching the service, together with the progress flag, marks
                // the end of the failed run.
                Wait(() => TestEnv.Update.Record.Substring(start).Contains("InsertUpdateError") && Ui.Get<bool>(f, "_updateProgress"));

                Assert.StartsWith("에러 : ", Ui.Run(() => Ui.Get<Control>(f, "_lbSetupInfo").Text));
                // Neither a partial zip nor a UG_DOWNFILE row may remain, which leaves the next
                // run with nothing left over.
                Assert.False(File.Exists(Path.Combine(down, "bin", "t3missing.dll.zip")));
                Assert.Equal(0, Rows("UG_DOWNFILE WHERE UG_KEY = 't3missing.dll'"));
            }
            finally { Forms.Close(f); }
        }

        [Fact]
        public void EmergencyUpdate_TakesTheNewerOfNormalAnd119()
        {
            // Newer date wins per file: t3a is Day2 on the normal server and Day1 on the _119
            // server, so "normal" is installed; for t3b the dates are reversed, so "119" is
            // installed.
            Serve("ERPU", "OutsideOrder", @"bin\t3a.dll|" + Day2 + "|normal", @"bin\t3b.dll|" + Day1 + "|normal");
            Serve("ERPU_119", "OutsideOrder", @"bin\t3a.dll|" + Day1 + "|119", @"bin\t3b.dll|" + Day2 + "|119");
            string down;
            ERPU_Upgrade f = Open("외주", out down);
            try
            {
                Ui.Run(() =>
                {
                    Assert.True((bool)Ui.Call(f, "EmergencySetInfo"));
                    // The configured server address plus "_119" reaches the listing written by
                    // Serve("ERPU_119", ...).
                    string server = SettingVariable.Instance.UpdateServer;
                    UpdateManager fo = Ui.Get<UpdateManager>(f, "_fo119");
                    Ui.Call(f, "Upgrade", fo, fo.CheckMergeUpdate(server, server + "_119"), f.GetOtherCustomerFile(), true);
                });
                string a = Path.Combine(down, "bin", "t3a.dll"), b = Path.Combine(down, "bin", "t3b.dll");
                Wait(() => File.Exists(a) && File.Exists(b) && Ui.Get<bool>(f, "_updateProgress"));

                Assert.Equal("normal", File.ReadAllText(a));
                Assert.Equal("119", File.ReadAllText(b));
                // The t3b row taken from the _119 side is recorded with UG_FG '2'.
                Assert.Equal(1, Rows("UG_DOWNFILE WHERE UG_KEY = 't3b.dll' AND UG_FG = '2'"));
            }
            finally { Forms.Close(f); }
        }

        [Fact]
        public void FirstApply_InstallsOnlyTheListedFiles_FromTheApplyServer()
        {
            // the stand-in's www/service/MyFirstApply.txt lists Human.Sample.dll
            Serve("ERPU_APPLY", "CA", @"bin\Human.Sample.dll|" + Day1 + "|apply", @"bin\t3notlisted.dll|" + Day1 + "|x");
            string down;
            ERPU_Upgrade f = Open("연결", out down);
            try
            {
                Ui.Run(() =>
                {
                    Assert.True((bool)Ui.Call(f, "ApplySetInfo"));
                    // Two files are served, but the first-apply list names only one, and
                    // CheckUpdate with except false counts just that file.
                    List<string> list = f.GetMyFirstApplyFile();
                    UpdateManager fo = Ui.Get<UpdateManager>(f, "_foapply");
                    int count = fo.CheckUpdate(list, false);
                    Assert.Equal(1, count);
                    Ui.Call(f, "Upgrade", fo, count, list, false);
                });
                string dll = Path.Combine(down, "bin", "Human.Sample.dll");
                Wait(() => File.Exists(dll) && Ui.Get<bool>(f, "_updateProgress"));

                Assert.Equal("apply", File.ReadAllText(dll));
                Assert.False(File.Exists(Path.Combine(down, "bin", "t3notlisted.dll")));
                // Compared in upper case so the row matches whatever case UG_KEY is stored in;
                // this run records UG_FG '3'.
                Assert.Equal(1, Rows("UG_DOWNFILE WHERE UPPER(UG_KEY) = 'HUMAN.SAMPLE.DLL' AND UG_FG = '3'"));
            }
            finally { Forms.Close(f); }
        }

        [Fact]
        public void ScheduledRuns_StopAtTheLicence_PatcherCheckedFiveMinutesBefore()
        {
            // A far-future date keeps the patcher file newer than any local copy, so its check
            // always finds one file.
            Serve(@"ERPU\UpdatePatcher", "UpdatePatcher", "UpdatePatcher.exe|2099-01-01 00:00:00");
            string down;
            // No licensed module is bound, so the runs below are expected to stop at the licence.
            ERPU_Upgrade f = Open(null, out down);
            try
            {
                // the tick does not follow an update time past midnight: run both ticks after it
                DateTime now = DateTime.Now;
                // Example: at 23:56:00 only 4 minutes remain, so the test sleeps until 00:00:01;
                // after that, now + 5 minutes falls on the same day.
                TimeSpan left = now.Date.AddDays(1) - now;
                if (left < TimeSpan.FromMinutes(5.5))
                    Thread.Sleep(left + TimeSpan.FromSeconds(1));
                // The message for the "NONE" code is what a refused run leaves in the status
                // label.
                string refused = DDMSInfo.GetErrorMessage("NONE");

                Assert.Equal(refused, Tick(f, 0));                   // the set time: normal update
                Tick(f, 5);                                          // five minutes before: patcher check
                // The patcher check runs even without a licence and counts exactly the one served
                // file.
                Assert.Equal(1, Ui.Get<int>(Ui.Get<UpdateManager>(f, "_patcher"), "_count"));
                foreach (string run in new[] { "UpdateEmergency", "UpdateApply" })  // :00:00 and :10/:30/:50
                    Assert.Equal(refused, Ui.Run(() => { Status(f).Text = ""; Ui.Call(f, run); return Status(f).Text; }));
                // No folder created under the download path shows that none of the refused runs
                // installed anything.
                Assert.Empty(Directory.GetDirectories(down));
            }
            finally { Forms.Close(f); }
        }

        [Fact]
        public void Reports_ReachTheUpdateService_WithTheProductNumberEncrypted()
        {
            string down;
            ERPU_Upgrade f = Open("회계", out down);
            try
            {
                // Only calls made after this point are searched.
                int start = TestEnv.Update.Record.Length;
                Ui.Run(() =>
                {
                    f.SendServerInfo();
                    f.SendClientInfomation();
                    // Empty arguments are enough for each report to reach the service.
                    f.SendServerKey("", "", "");
                    f.SendDBInfo();
                    f.SendUpdateError("t3 error", "", "", "");
                });
                string record = TestEnv.Update.Record.Substring(start);
                foreach (string m in new[] { "UpdateServerInfo", "BringClientInfomation", "InsertServerKey", "InsertDBInfo", "InsertUpdateError" })
                    Assert.Contains("\"method\": \"" + m + "\"", record);
                // The certificate code must not appear as a plain quoted value in any request.
                Assert.DoesNotContain("\"" + Cert + "\"", record);
            }
            finally { Forms.Close(f); }
        }

        // ---- UpdateManager rules -------------------------------------------------------------------------------

        [Theory]
        [InlineData(null, 1)]   // not installed
        [InlineData(-1, 1)]     // installed one minute before the server date
        [InlineData(0, 0)]      // same minute
        public void CheckUpdate_CountsAFileOnlyWhenTheServerDateIsNewer(int? localMinutes, int expected)
        {
            string install = TestEnv.NewFolder();
            // Null leaves the file absent. -1 writes 09:59:30 against a server date of 10:00:00,
            // so the file is counted. 0 writes 10:00:30, inside the same minute, so it is not
            // counted.
            if (localMinutes.HasValue)
                File.SetLastWriteTime(Put(install, @"bin\t3date.dll", "old"), DateTime.Parse(Day1).AddMinutes(localMinutes.Value).AddSeconds(30));
            Assert.Equal(expected, Check("T3", install, null, true, "T3Date", @"bin\t3date.dll|" + Day1));
        }

        [Theory]
        [InlineData("SQL_20261201_01_HU_A.sql", 1)]
        [InlineData("SQL_20261201120000_01_HU_A.sql", 1)]
        [InlineData("SQL_20261201_01_SA_A.sql", 0)]   // module not licensed
        [InlineData("ORA_20261201_01_HU_A.sql", 0)]   // Oracle script, MSSQL database
        public void CheckUpdate_UpgradeScripts_OnlyWellNamedOnesOfAddedModules(string script, int expected)
        {
            // The reset settings select MSSQL, so the ORA_ script does not match.
            TestEnv.ResetSettings();   // MSSQL
            // Human is added beside Upgrade, so the HU script counts while SA does not. Both the
            // 8-digit and the 14-digit date forms are accepted.
            Assert.Equal(expected, Check("T3UP", TestEnv.NewFolder(), null, true, "Upgrade", @"Upgrade\" + script + "|" + Day1, "Human"));
        }

        [Fact]
        public void CheckMergeUpdate_NewerDateWins_FilesOnOneSideKept()
        {
            // Expected merge: a comes from T3M (Day2) and b from T3M_119 (Day2). p and u each
            // exist on one side only and are kept. o comes from a second module on T3M, and the
            // script from T3M_119, giving 6 files.
            Serve("T3M", "T3Merge", @"bin\a.dll|" + Day2, @"bin\b.dll|" + Day1, @"bin\p.dll|" + Day1);
            Serve("T3M_119", "T3Merge", @"bin\a.dll|" + Day1, @"bin\b.dll|" + Day2, @"bin\u.dll|" + Day1);
            Serve("T3M", "T3Only", @"bin\o.dll|" + Day1);
            Serve("T3M_119", "Upgrade", @"Upgrade\SQL_20261201120000_01_T3_A.sql|" + Day1);   // 26-character script name
            // The constructor's URL is the _119 server, but CheckMergeUpdate receives both server
            // URLs explicitly.
            UpdateManager um = new UpdateManager(Url + "/T3M_119", TestEnv.NewFolder());
            um.AddModule("T3Merge");
            um.AddModule("T3Only");
            um.AddModule("Upgrade");

            Assert.Equal(6, um.CheckMergeUpdate(Url + "/T3M", Url + "/T3M_119"));
            // The private _xmlInfo holds, per module, the files chosen and the server each will
            // come from.
            var info = Ui.Get<Dictionary<string, List<UpdateFileInfo>>>(um, "_xmlInfo");
            // Substring drops the base URL and its slash, leaving only the server name. The
            // default culture ordering places "SQL_..." between p.dll and u.dll.
            string from = string.Join(" ", info.Values.SelectMany(l => l).OrderBy(i => i.Name).Select(i => i.Name + "@" + i.ServerUrl.Substring(Url.Length + 1)));
            Assert.Equal("a.dll@T3M b.dll@T3M_119 o.dll@T3M p.dll@T3M SQL_20261201120000_01_T3_A.sql@T3M_119 u.dll@T3M_119", from);
        }

        // ---- helpers -------------------------------------------------------------------------------------------

        /// <summary>Serves www/&lt;server&gt;/&lt;module&gt;.xml listing "path\name|date[|content]" files, each with content under UserFolder.</summary>
        static void Serve(string server, string module, params string[] files)
        {
            // A backslash in the server name becomes a nested folder, as for "ERPU\UpdatePatcher".
            string www = Path.Combine(TestEnv.Update.Folder, "www", server.Replace('\\', '/'));
            StringBuilder xml = new StringBuilder("<NewDataSet>");
            foreach (string[] p in files.Select(x => x.Split('|')))
            {
                // Keeps only the directory part, in backslash form: "bin\t3cost.dll" gives "bin"
                // and "shared\browser\deleteFile.txt" gives "shared\browser".
                string path = Path.GetDirectoryName(p[0].Replace('\\', '/')).Replace('/', '\\');
                // Every entry gets the same fixed values for folderType, version, size and the
                // three flags; only name, date and path vary.
                xml.AppendFormat("<File><name>{0}</name><date>{1}</date><path>{2}</path><folderType>0</folderType><version>1.0</version>" +
                                 "<size>1</size><selfregister>0</selfregister><hidden>0</hidden><readonly>0</readonly></File>",
                                 Path.GetFileName(p[0].Replace('\\', '/')), p[1], path);
                // Content is written only when a third field exists, which is how the missing-file
                // test gets a listed file with nothing behind it.
                if (p.Length > 2) Put(Path.Combine(www, "UserFolder"), p[0], p[2]);
            }
            Put(www, module + ".xml", xml.Append("</NewDataSet>").ToString());
        }

        static string Put(string folder, string rel, string text)
        {
            // Backslashes are converted before combining so that nested relative paths resolve;
            // the directory is created first and the full path is returned.
            string file = Path.Combine(folder, rel.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// A null list is replaced by an empty one before CheckUpdate, and except is passed through
        /// unchanged.
        /// </summary>
        static int Check(string server, string install, List<string> list, bool except, string module, string file, string otherModule = null)
        {
            Serve(server, module, file);
            UpdateManager um = new UpdateManager(Url + "/" + server, install);
            um.AddModule(module);
            if (otherModule != null) um.AddModule(otherModule);
            return um.CheckUpdate(list ?? new List<string>(), except);
        }

        /// <summary>The main form after its licence check, given the modules a licence would (Repository.AddDBCode).</summary>
        static ERPU_Upgrade Open(string licensed, out string down)
        {
            // Settings are reset and filled before the form opens, so each form starts from the
            // same state with its own download folder.
            SettingVariable s = TestEnv.ResetSettings();
            s.CertificateCode = Cert;
            s.DownPath = down = TestEnv.NewFolder();
            ERPU_Upgrade f = Forms.OpenMain();
            // With null the module list is left as the form created it.
            if (licensed != null)
            {
                Repository repo = new Repository();
                repo.AddDBCode(licensed);
                Ui.Run(() =>
                {
                    ListBox l = Ui.Get<ListBox>(f, "_lstmodule");
                    // The dictionary's keys become the list values and its values the display
                    // text, as a licence check would bind them.
                    l.DataSource = new BindingSource { DataSource = repo.ModuleDIC };
                    l.ValueMember = "Key";
                    l.DisplayMember = "Value";
                });
            }
            return f;
        }

        /// <summary>Sets the update time to now + minutes (HH:mm:ss) and runs the main timer tick within that second.</summary>
        static string Tick(ERPU_Upgrade f, int minutes)
        {
            while (DateTime.Now.Millisecond > 300) Thread.Sleep(10);
            // Sleeping until the first 300 ms of a second keeps this HH:mm:ss value on the same
            // second as the tick; at 14:03:07.120 with minutes 5 it gives "14:08:07".
            SettingVariable.Instance.TIME = DateTime.Now.AddMinutes(minutes).ToString("HH:mm:ss");
            // The label is cleared first, so the returned text comes only from this tick.
            return Ui.Run(() => { Status(f).Text = ""; Ui.Call(f, "OnMainTimerTick", f, EventArgs.Empty); return Status(f).Text; });
        }

        static ToolStripStatusLabel Status(ERPU_Upgrade f) { return Ui.Get<ToolStripStatusLabel>(f, "_tsMessage"); }

        static string TraceText(ERPU_Upgrade f)
        {
            return Ui.Run(() => Ui.Get<RichTextBox>(Ui.Get<TraceWindow>(f, "_traceWindow"), "_txtLog").Text);
        }

        /// <summary>
        /// The argument is appended after FROM and may carry its own WHERE clause; only the row
        /// count is returned.
        /// </summary>
        static int Rows(string from) { return DACHelper.ExecuteTable("SELECT * FROM " + from).Rows.Count; }

        static void Wait(Func<bool> done, Func<string> why = null)
        {
            // Polls up to 300 times at 100 ms, about 30 seconds in total.
            for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
            // The condition is checked once more after the loop, and the why text is evaluated
            // only for the failure message.
            Assert.True(done(), "timed out " + (why == null ? "" : why()));
        }
    }
}
