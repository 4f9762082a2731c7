/*
 * Checks the main form's remaining jobs: the connection test, server grid, save and reload, update
 * log, trace window, UI update, patch fetch and service panel. It also checks the UI updater's
 * file outputs directly. The form tests reset the settings, open the main form, call a private
 * handler by name and read the controls back. Their finally blocks close the form and remove any
 * files or connection pools the test created. UIUpdaterApp points the updater classes at a fresh
 * install folder through the config file they read. Touch creates the one-byte files whose write
 * times appear in the generated AssemblyInfo and version log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Melralia.ERPiU.Log;
using Melralia.ERPiU.Net;
using Melralia.ERPiU.UIUpdater;
using Xunit;

namespace ERPiU.Tests
{
    /// <summary>Main-form jobs 6, 7, 8, 10, 11, 13, 14, 24a and the UI-update rules.</summary>
    public class FormJobTests
    {
        [Fact]
        public void ConnectTest_ReportsSuccessWithRightPassword_FailureWithWrong()
        {
            SettingVariable s = TestEnv.ResetSettings();
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                // The first attempt uses the reset password, and setting a wrong DBPWD afterwards
                // must turn the status to failure. The status label and the trace line are checked
                // separately because the status text has no final period.
                Ui.Run(() => Ui.Call(form, "OnConnectTestClick", null, EventArgs.Empty));
                Assert.Equal("접속에 성공 했습니다.", Status(form));
                Assert.Contains("접속에 성공 했습니다.", Trace(form));

                s.DBPWD = "wrong";
                Ui.Run(() => Ui.Call(form, "OnConnectTestClick", null, EventArgs.Empty));
                Assert.Equal("접속에 실패 했습니다", Status(form));
                Assert.Contains("접속에 실패 했습니다.", Trace(form));
            }
            finally
            {
                Forms.Close(form);
                // ClearAllPools empties SqlClient's connection pools, so connections opened here
                // are not reused by later tests.
                System.Data.SqlClient.SqlConnection.ClearAllPools();
            }
        }

        [Fact]
        public void DBConTest_FillsGridWithUpgradeServers_EnablesUpdateButtons()
        {
            TestEnv.ResetSettings();
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                Ui.Run(() =>
                {
                    // Both update buttons are disabled first, so finding them enabled proves that
                    // OnDBConTestClick turned them on.
                    Ui.Get<Button>(form, "_bnStartUpdate").Enabled = Ui.Get<Button>(form, "_bnUpdateFetch").Enabled = false;
                    Ui.Call(form, "OnDBConTestClick", null, EventArgs.Empty);
                    DataTable dt = (DataTable)Ui.Get<DataGridView>(form, "_grid").DataSource;
                    // The server keys are sorted before comparing, so the check does not depend on
                    // row order.
                    Assert.Equal(new[] { "SVR01", "SVR02" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["SERVER_KEY"]).OrderBy(k => k));
                    Assert.Equal(@"C:\ERPiU\App", dt.Rows[0]["APP_PATH"]);
                    Assert.True(Ui.Get<Button>(form, "_bnStartUpdate").Enabled);
                    Assert.True(Ui.Get<Button>(form, "_bnUpdateFetch").Enabled);
                });
            }
            finally
            {
                Forms.Close(form);
            }
        }

        [Fact]
        public void Save_WritesSettingsAndServiceXml_RestartShowsSameValues()
        {
            // Creates the Run key under LocalMachine so it exists before Save runs. Close releases
            // the key handle at once.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Close();
            SettingVariable s = TestEnv.ResetSettings();
            string down = TestEnv.NewFolder();
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                s.DownPath = down;
                s.TIME = "03:30";
                s.PrivateModule = "EFIS";
                s.CertificateCode = "1234567890";
                s.RunScript = true;
                s.NotUseSchedule = true;
                // Save must write both the settings file and ERPU_Upgrade.xml in DownPath. That
                // XML's UpdateTime holds the time set above, and its Setup holds the program's
                // folder.
                Ui.Run(() => Ui.Call(form, "OnSaveClick", null, EventArgs.Empty));
                Assert.Contains("업그레이드 설정이 저장 되었습니다.", Trace(form));
                Assert.True(File.Exists(SettingVariable.FilePath));
                XmlDocument xml = new XmlDocument();
                xml.Load(Path.Combine(down, "ERPU_Upgrade.xml"));
                Assert.Equal("03:30", xml.SelectSingleNode("Upgrade/UpdateTime").InnerText);
                Assert.Equal(Application.StartupPath, xml.SelectSingleNode("Upgrade/Setup").InnerText);
            }
            finally
            {
                Forms.Close(form);
            }

            // Clearing SettingVariable's private static _instance drops the object this test
            // edited. The reopened form's values must then come back through what Save stored.
            typeof(SettingVariable).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            form = Forms.OpenMain();
            try
            {
                Ui.Run(() =>
                {
                    Assert.Equal(down, Ui.Get<TextBox>(form, "_txtSetupPath").Text);
                    Assert.Equal("03:30", Ui.Get<Label>(form, "_lbUpdateTime").Text);
                    Assert.Equal("EFIS", Ui.Get<Label>(form, "_lbPrivateMoude").Text);
                    Assert.Equal("1234567890", Ui.Get<Label>(form, "_lbCertificate").Text);
                    Assert.Equal("실행", Ui.Get<Label>(form, "_lbRunScript").Text);
                    Assert.Equal("사용하지 않음", Ui.Get<Label>(form, "_lbSchedule").Text);
                    Assert.Equal("127.0.0.1", Ui.Get<Label>(form, "_lbDBServer").Text);
                    Assert.Equal(TestEnv.Sql.Port.ToString(), Ui.Get<Label>(form, "_lbDBPort").Text);
                    Assert.Equal(TestEnv.Update.Url + "/ERPU", Ui.Get<TextBox>(form, "_txtServerURL").Text);
                });
            }
            finally
            {
                Forms.Close(form);
            }
        }

        [Fact]
        public void UpdateLog_ListsUpInfoRowsOfEachKind_ShowsDbErrorInLabel()
        {
            SettingVariable s = TestEnv.ResetSettings();
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                List<string> w = null, d = null;
                string error = null;
                Ui.OnDialog("UpdateLogDialog", f =>
                {
                    w = LogRows(f);
                    // Choosing index 1 of the kind combo switches the grid to rows marked D. The
                    // rows read before the switch must all be W.
                    Ui.Get<ComboBox>(f, "_cbKind").SelectedIndex = 1;
                    d = LogRows(f);
                    f.Close();
                });
                Ui.Run(() => Ui.Call(form, "OnMenuClick", Ui.Get<ToolStripMenuItem>(form, "_tsUpdateLog"), EventArgs.Empty));
                // Each row is read as UG_KEY/GUBUN. Only keys with the checked prefix are
                // compared, and they are compared in order.
                Assert.Equal(new[] { "UG20261201/W", "UG20261202/W" }, w.Where(r => r.StartsWith("UG2026120")));
                Assert.All(w, r => Assert.EndsWith("/W", r));
                Assert.Contains("UG20261203/D", d);
                Assert.All(d, r => Assert.EndsWith("/D", r));

                // With a wrong password the dialog must still open, show an error in its message
                // label and list no rows.
                s.DBPWD = "wrong";
                Ui.OnDialog("UpdateLogDialog", f =>
                {
                    error = Ui.Get<Label>(f, "_lbMessage").Text;
                    w = LogRows(f);
                    f.Close();
                });
                Ui.Run(() => Ui.Call(form, "OnMenuClick", Ui.Get<ToolStripMenuItem>(form, "_tsUpdateLog"), EventArgs.Empty));
                Assert.NotEmpty(error);
                Assert.Empty(w);
            }
            finally
            {
                Forms.Close(form);
                System.Data.SqlClient.SqlConnection.ClearAllPools();
            }
        }

        [Fact]
        public void TraceWindow_F12TogglesIt_LogLinesAppearInIt()
        {
            TestEnv.ResetSettings();
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                Ui.Run(() =>
                {
                    TraceWindow trace = Ui.Get<TraceWindow>(form, "_traceWindow");
                    // 0x100 is the Windows key-down message. ProcessCmdKey returning true means
                    // the form handled F12, and the trace window must be hidden afterwards.
                    Message msg = Message.Create(form.Handle, 0x100, (IntPtr)Keys.F12, IntPtr.Zero);
                    Assert.True((bool)Ui.Call(form, "ProcessCmdKey", msg, Keys.F12));
                    Assert.False(trace.Visible);
                    // A line logged while the window is hidden must be in its text once the Trace
                    // menu item shows it.
                    Common.Wirte_Log("trace line while hidden");
                    Ui.Call(form, "OnMenuClick", Ui.Get<ToolStripMenuItem>(form, "_tsTrace"), EventArgs.Empty);
                    Assert.True(trace.Visible);
                    Assert.Contains("trace line while hidden", Trace(form));
                });
            }
            finally
            {
                Forms.Close(form);
            }
        }

        [Fact]
        public void UIUpdate_WritesResourceInfo_AssemblyInfo_VersionLog_CloudXml()
        {
            SettingVariable s = TestEnv.ResetSettings();
            string app = UIUpdaterApp.Use(), down = TestEnv.NewFolder();
            s.DownPath = down;
            s.PrivateModule = "EFIS";
            // Creates one byte-long file with a fixed write time. The module file below puts
            // shared/browser under Core.
            UIUpdaterApp.Touch(app, @"shared\browser\a.dll", new DateTime(2020, 1, 1, 10, 0, 0));
            File.WriteAllText(Path.Combine(app, "dCloudModule.xml"), "<Setup><Core Path=\"shared/browser\" /><Menus /></Setup>");
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                Ui.Run(() => Ui.Call(form, "OnUIUpdateClick", null, EventArgs.Empty));
                // The resource info must name the resource dll of the private module EFIS. Each
                // AssemblyInfo line has the form #name|folder/||write time as year-to-second
                // digits|size; here that is a.dll in shared/browser/ with size 1.
                Assert.Equal("Melralia.BizOn.Erpu.Resource.EFIS.dll", File.ReadAllText(Path.Combine(down, "shared/browser/NeoWeb.Resource.Info")));
                Assert.Equal("#a.dll|shared/browser/||20200101100000|1", File.ReadAllText(Path.Combine(app, "shared/componentinfo/AssemblyInfo.txt")).Trim());
                Assert.NotEmpty(Directory.GetFiles(Path.Combine(app, "Log/VersionMng"), "*.xml"));
                Assert.Contains("Name=\"a.dll\"", File.ReadAllText(Path.Combine(app, "shared/componentinfo/AssemblyInfo.xml")));
                Assert.Contains("UIUpdate 완료", Trace(form));
            }
            finally
            {
                Forms.Close(form);
                UIUpdaterApp.Remove();
            }
        }

        [Fact]
        public void UpdatePatch_RunsUpdatePatcherWithServer_ThenWithProxy()
        {
            SettingVariable s = TestEnv.ResetSettings();
            string patcher = Path.Combine(Application.StartupPath, "UpdatePatcher.exe");
            string record = Path.Combine(Application.StartupPath, "UpdatePatcher.args.log");
            // Copies the UpdatePatcher.exe built beside the tests into the program's folder. The
            // argument record is deleted so that only this test's two fetches are read.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdatePatcher.exe"), patcher, true);
            File.Delete(record);
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                Ui.Run(() => Ui.Call(form, "OnUpdateFetchClick", null, EventArgs.Empty));
                s.UseProxy = true;
                s.ProxyIP = "127.0.0.1";
                s.ProxyPort = "8080";
                s.ProxyID = "pid";
                s.ProxyPassword = "ppw";
                Ui.Run(() => Ui.Call(form, "OnUpdateFetchClick", null, EventArgs.Empty));
                // The record must hold one line per fetch. The first line is the update server
                // alone; the second is the server followed by the proxy address, port, user and
                // password, separated by spaces.
                Assert.Equal(new[] { s.UpdateServer, s.UpdateServer + " 127.0.0.1 8080 pid ppw" }, File.ReadAllLines(record));
            }
            finally
            {
                Forms.Close(form);
                File.Delete(patcher);
                File.Delete(record);
            }
        }

        [Fact]
        public void ServicePanel_ShowsStoppedService_PlayStartsIt_StopStopsIt()
        {
            // services.txt beside the program is the list ServiceController reads, and here the
            // service starts as Stopped.
            string services = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "services.txt");
            File.WriteAllText(services, "ERPU_UpgradeService Stopped\n");
            TestEnv.ResetSettings();
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                Ui.Run(() =>
                {
                    Label state = Ui.Get<Label>(form, "_lblServiceState");
                    Button play = Ui.Get<Button>(form, "_bnServicePlay"), stop = Ui.Get<Button>(form, "_bnServiceStop");
                    // Selects the tab that holds the service buttons first. PerformClick only
                    // clicks a button that can be selected, and a button on a hidden tab cannot
                    // be.
                    TabPage page = (TabPage)play.Parent.Parent;
                    ((TabControl)page.Parent).SelectedTab = page;
                    // Calls the timer tick directly so the state label refreshes after each
                    // change.
                    Ui.Call(form, "OnServiceTimerTick", null, EventArgs.Empty);
                    Assert.Equal("중지됨", state.Text);

                    play.PerformClick();
                    Ui.Call(form, "OnServiceTimerTick", null, EventArgs.Empty);
                    Assert.Equal("실행중", state.Text);
                    // Play must have gone through Start, which rewrites services.txt with the
                    // service marked Running.
                    Assert.Equal("ERPU_UpgradeService Running", File.ReadAllText(services).Trim());

                    stop.PerformClick();
                    Ui.Call(form, "OnServiceTimerTick", null, EventArgs.Empty);
                    Assert.Equal("중지됨", state.Text);
                });
            }
            finally
            {
                Forms.Close(form);
                File.Delete(services);
            }
        }

        [Fact]
        public void AssemblyInfo_ListsSubfoldersNotHidden_VersionLogMarksRewrittenAndNewFiles()
        {
            // Use gives a fresh install folder and reruns the generators' static setup for it.
            string app = UIUpdaterApp.Use();
            try
            {
                DateTime t = new DateTime(2020, 1, 1, 10, 0, 0);
                UIUpdaterApp.Touch(app, @"shared\browser\a.dll", t);
                UIUpdaterApp.Touch(app, @"shared\browser\b.dll", t);
                UIUpdaterApp.Touch(app, @"shared\browser\sub\c.dll", t);
                UIUpdaterApp.Touch(app, @"shared\browser\.hidden.dll", t); // Mono marks dot files Hidden
                UpdateXmlGenerator.Generator();
                // c.dll is listed with its subfolder path, and .hidden.dll is left out. Each line
                // ends with the write-time digits and size 1.
                Assert.Equal(new[] { "#a.dll|shared/browser/||20200101100000|1", "#b.dll|shared/browser/||20200101100000|1",
                                     "#c.dll|shared/browser/sub/||20200101100000|1" },
                             File.ReadAllLines(Path.Combine(app, "shared/componentinfo/AssemblyInfo.txt")).OrderBy(l => l));

                // a.dll keeps its write time (its access time differs), b.dll is rewritten, d.dll is new.
                File.SetLastWriteTime(Path.Combine(app, "shared/browser/b.dll"), t.AddDays(1));
                UIUpdaterApp.Touch(app, @"shared\browser\d.dll", t);
                // The second Generator run is compared against the first. Exactly one version log
                // file must exist, and its Checking items map each file name to None, Update or
                // Add.
                UpdateXmlGenerator.Generator();
                XmlDocument log = new XmlDocument();
                log.Load(Directory.GetFiles(Path.Combine(app, "Log/VersionMng"), "*.xml").Single());
                Dictionary<string, string> types = log.SelectNodes("ROOT/Checking/Item").Cast<XmlNode>()
                    .ToDictionary(n => n["Name"].InnerText, n => n["Type"].InnerText);
                Assert.Equal("None", types["a.dll"]);
                Assert.Equal("Update", types["b.dll"]);
                Assert.Equal("Add", types["d.dll"]);
            }
            finally
            {
                UIUpdaterApp.Remove();
            }
        }

        [Fact]
        public void CloudXml_FromCreatedModuleFile_ListsCoreRecursively_MenusTopLevelOnly()
        {
            string app = UIUpdaterApp.Use();
            try
            {
                DateTime t = new DateTime(2020, 1, 1, 10, 0, 0);
                UIUpdaterApp.Touch(app, @"shared\browser\core.dll", t);
                UIUpdaterApp.Touch(app, @"shared\browser\js\x.js", t);
                UIUpdaterApp.Touch(app, @"Human\h.dll", t);
                UIUpdaterApp.Touch(app, @"Human\sub\deep.dll", t);
                // Creates the module file for the Human menu first; Generator then writes
                // AssemblyInfo.xml from that file.
                UpdateCloudXmlGenerator.CreatedCloudModuleFile(new List<string> { "Human" });
                UpdateCloudXmlGenerator.Generator();

                XmlDocument xml = new XmlDocument();
                xml.Load(Path.Combine(app, "shared/componentinfo/AssemblyInfo.xml"));
                Func<string, string[]> files = p => xml.SelectNodes(p).Cast<XmlElement>()
                    .Select(e => e.GetAttribute("Path") + "|" + e.GetAttribute("Name") + "|" + e.GetAttribute("Size")).OrderBy(x => x, StringComparer.Ordinal).ToArray();
                // Path is relative to the Core folder, so x.js gets the separator plus js and
                // core.dll gets an empty path. Ordinal sorting puts the js entry first because
                // either separator sorts before '|'.
                Assert.Equal(new[] { Path.DirectorySeparatorChar + "js|x.js|1", "|core.dll|1" }, files("root/Core/File"));
                // The Human menu lists only h.dll, and deep.dll in its subfolder is left out.
                Assert.Equal(new[] { "|h.dll|1" }, files("root/Menu/Human/File"));
            }
            finally
            {
                UIUpdaterApp.Remove();
            }
        }

        static string Status(ERPU_Upgrade form)
        {
            return Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "_tsMessage").Text);
        }

        static string Trace(ERPU_Upgrade form)
        {
            // Reads the trace text from the _txtLog box inside the main form's trace window.
            return Ui.Run(() => Ui.Get<RichTextBox>(Ui.Get<TraceWindow>(form, "_traceWindow"), "_txtLog").Text);
        }

        static List<string> LogRows(Form dialog)
        {
            DataTable dt = Ui.Get<DataGridView>(dialog, "_dgvLog").DataSource as DataTable;
            // Returns an empty list when the grid's DataSource is not a DataTable.
            return dt == null ? new List<string>() : dt.Rows.Cast<DataRow>().Select(r => r["UG_KEY"] + "/" + r["GUBUN"]).ToList();
        }
    }

    /// <summary>
    /// The install folder the UI updater finds through C:\dzdw.config (AppPath), a path relative to the working
    /// folder under Mono: the folder "C:" (and "c:", as UpdateXmlGenerator spells it), plus a link whose name
    /// is "C:\dzdw.config" itself, because Mono's File.Exists does not map '\' in a relative path. The updater
    /// classes read the file in their static constructors, so those are run again for each new folder.
    /// </summary>
    static class UIUpdaterApp
    {
        /// <summary>
        /// The link's whole name, backslash included, used as a single file name in the working
        /// folder.
        /// </summary>
        const string Link = @"C:\dzdw.config";

        [DllImport("libc")] static extern int symlink(string target, string link);
        [DllImport("libc")] static extern int unlink(string path);

        public static string Use()
        {
            string app = TestEnv.NewFolder();
            foreach (string drive in new[] { "C:", "c:" })
            {
                Directory.CreateDirectory(drive);
                File.WriteAllText(drive + "/dzdw.config",
                    "<configuration><appSettings><add key=\"AppPath\" value=\"" + app + "\" /></appSettings></configuration>");
            }
            // Removes any link left by an earlier Use first, because symlink does not replace an
            // existing name.
            unlink(Link);
            symlink("C:/dzdw.config", Link);
            foreach (Type t in new[] { typeof(UpdateXmlGenerator), typeof(UpdateCloudXmlGenerator) })
            {
                // RunClassConstructor makes sure the runtime's one-time initialization has
                // happened. Invoke then runs the static constructor again, so it reads the AppPath
                // just written.
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                t.TypeInitializer.Invoke(null, null);
            }
            return app;
        }

        public static void Remove()
        {
            // Remove undoes Use in reverse: first the link, then both folders with their contents.
            unlink(Link);
            foreach (string drive in new[] { "C:", "c:" })
                if (Directory.Exists(drive)) Directory.Delete(drive, true);
        }

        /// <summary>A one-byte file with the given write time and a different access time.</summary>
        public static void Touch(string app, string relative, DateTime writeTime)
        {
            // Backslashes in the relative path become the platform's separator.
            string path = Path.Combine(app, relative.Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "x");
            File.SetLastWriteTime(path, writeTime);
            // The access time is set two years after the write time, so a check that read the
            // access time instead of the write time would see every file as changed.
            File.SetLastAccessTime(path, writeTime.AddYears(2));
        }
    }
}
