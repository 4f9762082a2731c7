/*
 * Drives the main form's settings dialogs, module receive, About box and tray icon through the
 * form's private handlers, then checks the stored settings and the labels shown afterwards. Each
 * test runs inside WithMain, which resets the settings, stores a product number and opens the main
 * form. The test then registers a dialog watcher with On and fires one handler with Do. On must
 * come before its Do because the handler opens the dialog modally, and only the watcher fills it
 * in and closes it. A failure inside a watcher cancels the dialog, and Do rethrows that failure
 * once the handler has returned.
 */
using System;
using System.Linq;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Melralia.ERPiU.DDMS;
using Melralia.ERPiU.Log;
using Melralia.ERPiU.Net;
using Melralia.ERPiU.Net.ERPUUpdater;
using Xunit;

namespace ERPiU.Tests
{
    /// <summary>Jobs 2, 3, 4, 5, 9, 12, 23: the main form's settings dialogs, module receive, About and tray icon.</summary>
    public class DialogJobTests
    {
        [Fact]
        public void ProductNumber_DialogShowsStoredNumber_RefusesBlank_KeepsAndShowsNewNumber()
        {
            WithMain("1234567890", (form, s) =>
            {
                On("CertificateConfigDialog", f =>
                {
                    // The dialog opens with the number WithMain stored. Two spaces must be
                    // refused, and the accepted value must be stored and shown without its
                    // surrounding spaces.
                    Assert.Equal("1234567890", Text(f, "_txtCertificate"));
                    Set(f, "_txtCertificate", "  ");
                    Refused(f, "_bnOk");
                    Set(f, "_txtCertificate", " NU1200-Z01-000001 ");
                    Click(f, "_bnOk");
                });
                Do(form, "OnCertificateClick");
                Assert.Equal("NU1200-Z01-000001", s.CertificateCode);
                Assert.Equal("NU1200-Z01-000001", Ui.Run(() => Text(form, "_lbCertificate")));
            });
        }

        [Theory]
        [InlineData("NU1200-Z01-000001")] // product number: NSM licence path
        [InlineData("1234567890")]        // business number: old licence path
        public void ReceiveModules_LicenceRefused_ShowsRefusal_LeavesNoModule(string certificate)
        {
            WithMain(certificate, (form, s) =>
            {
                ListBox modules = Ui.Get<ListBox>(form, "_lstmodule");
                // The list gets one module and the status text is cleared first, so the empty list
                // and the message checked below can only come from this receive.
                Ui.Run(() =>
                {
                    // The list a customer had while the licence still passed.
                    Repository repo = new Repository();
                    repo.AddDBCode("회계_제조");
                    modules.DataSource = new BindingSource { DataSource = repo.ModuleDIC };
                    modules.ValueMember = "Key";
                    modules.DisplayMember = "Value";
                    Ui.Get<ToolStripStatusLabel>(form, "_tsMessage").Text = "";
                });
                Do(form, "OnReceiveClick");
                Ui.Run(() =>
                {
                    Assert.Equal("인증 정보가 없습니다. 제품번호를 확인하세요.", Ui.Get<ToolStripStatusLabel>(form, "_tsMessage").Text);
                    Assert.Empty(modules.Items);
                });
            });
        }

        [Fact]
        public void UpgradeSettings_AreTakenAndShown_BlankOtherModuleRefused()
        {
            string folder = TestEnv.NewFolder();
            WithMain("1234567890", (form, s) =>
            {
                string refusal = null;
                // This MessageBoxForm watcher is registered while the settings dialog is open,
                // within the same Do. Its run number therefore still matches when the refused OK
                // raises the message box.
                On("UpgradeSettingForm", f =>
                {
                    Assert.Equal(s.UpdateServer, Text(f, "_txtUpdateServer"));
                    // The reset settings give hour 02. Choosing 04 and 30 here must come back
                    // joined as 04:30.
                    Assert.Equal("02", Ui.Get<ComboBox>(f, "_cbUpdateHour").SelectedItem);
                    Ui.Get<ComboBox>(f, "_cbUpdateHour").SelectedItem = "04";
                    Ui.Get<ComboBox>(f, "_cbMinute").SelectedItem = "30";
                    Set(f, "_txtUpdateServer", "http://upgrade.test/ERPU");
                    Set(f, "_txtSetupPath", folder);
                    Ui.Get<CheckBox>(f, "_ckbschedule").Checked = true;
                    Ui.Get<RadioButton>(f, "_rdoRETC").Checked = true;
                    // OK refuses the other-module option when its name is blank. The message box
                    // text is captured before the box is closed.
                    Set(f, "_txtRETC", " ");
                    On("MessageBoxForm", m => { refusal = Ui.Get<string>(m, "msgbox_text"); m.Close(); });
                    Refused(f, "_bnOK");
                    Set(f, "_txtRETC", "HANA");
                    Click(f, "_bnOK");
                });
                Do(form, "OnSetUpgradeClick");
                Assert.Equal("모듈명이 입력되지 않았습니다.", refusal);
                // NotUseSchedule is compared through ToString. The checked schedule box must give
                // True in the settings, while the main form's label shows the not-used text.
                Assert.Equal(new[] { "04:30", "http://upgrade.test/ERPU", folder, "HANA", "True" },
                             new[] { s.TIME, s.UpdateServer, s.DownPath, s.PrivateModule, s.NotUseSchedule.ToString() });
                Assert.Equal(new[] { "04:30", "http://upgrade.test/ERPU", folder, "HANA", "사용하지 않음" },
                             Ui.Run(() => new[] { "_lbUpdateTime", "_txtServerURL", "_txtSetupPath", "_lbPrivateMoude", "_lbSchedule" }.Select(n => Text(form, n)).ToArray()));

                // a stored time with a one-digit hour is shown and kept
                s.TIME = "9:05";
                On("UpgradeSettingForm", f =>
                {
                    // A stored 9:05 must appear as 09 and 05 in the combos. Pressing OK without
                    // changes writes back the padded 09:05.
                    Assert.Equal(new object[] { "09", "05" }, new[] { Ui.Get<ComboBox>(f, "_cbUpdateHour").SelectedItem, Ui.Get<ComboBox>(f, "_cbMinute").SelectedItem });
                    Click(f, "_bnOK");
                });
                Do(form, "OnSetUpgradeClick");
                Assert.Equal("09:05", s.TIME);
            });
        }

        [Fact]
        public void DatabaseSettings_AreTakenAndShown_BlankServerLoginPasswordRefused_OracleKept()
        {
            WithMain("1234567890", (form, s) =>
            {
                On("DBSetDialog", f =>
                {
                    // The dialog starts from the reset settings, and the password box must mask
                    // what it holds.
                    Assert.Equal(new[] { "MSSQL", "127.0.0.1", "sa", TestEnv.DbPassword, s.DBPort },
                                 new[] { "_cbDB", "_txtDBServer", "_txtID", "_txtPwd", "_txtPort" }.Select(n => Text(f, n)).ToArray());
                    Assert.NotEqual('\0', Ui.Get<TextBox>(f, "_txtPwd").PasswordChar);
                    // Each required field is blanked alone and then restored, so each refusal
                    // comes from that field only. The port is not in this list.
                    foreach (string field in new[] { "_txtDBServer", "_txtID", "_txtPwd" })
                    {
                        string kept = Text(f, field);
                        Set(f, field, " ");
                        Refused(f, "_bnOk");
                        Set(f, field, kept);
                    }
                    Ui.Get<ComboBox>(f, "_cbDB").SelectedItem = "ORACLE";
                    Set(f, "_txtDBServer", "orahost");
                    Set(f, "_txtID", "neoe");
                    Set(f, "_txtPwd", "pw1");
                    Set(f, "_txtPort", "1521");
                    Click(f, "_bnOk");
                });
                Do(form, "OnDBSetClick");
                Assert.Equal(new[] { "ORACLE", "orahost", "neoe", "pw1", "1521" },
                             new[] { s.DBTYPE.ToString(), s.DBSERVER, s.DBID, s.DBPWD, s.DBPort });
                Assert.Equal(new[] { "ORACLE", "orahost", "neoe", "pw1", "1521" },
                             Ui.Run(() => new[] { "_lbDB", "_lbDBServer", "_lbDBID", "_txtDBPWD", "_lbDBPort" }.Select(n => Text(form, n)).ToArray()));

                // Reopening the dialog and cancelling must show ORACLE selected, so the dialog
                // starts from the stored database type.
                object reopened = null;
                On("DBSetDialog", f => { reopened = Ui.Get<ComboBox>(f, "_cbDB").SelectedItem; Click(f, "_bnCancel"); });
                Do(form, "OnDBSetClick");
                Assert.Equal("ORACLE", reopened);
            });
        }

        [Fact]
        public void ProxySettings_AreSavedAndAppliedToUpdateService_BlankAddressRefused()
        {
            WithMain("1234567890", (form, s) =>
            {
                // The proxy port is taken from the test update server's port.
                string port = TestEnv.Update.Port.ToString();
                ERPUUpdateService updater = Ui.Get<ERPUUpdateService>(form, "_updater");
                On("ProxyConfigDialog", f =>
                {
                    Ui.Get<CheckBox>(f, "_ckUseProxy").Checked = true;
                    Set(f, "_txtProxyPort", port);
                    // The proxy is switched on with a port but no address, and OK must refuse
                    // that.
                    Refused(f, "_bnOk");
                    Set(f, "_txtProxyIP", "127.0.0.1");
                    Set(f, "_txtProxyID", "proxyuser");
                    Set(f, "_txtProxyPwd", "proxypw");
                    Click(f, "_bnOk");
                });
                Do(form, "OnProxyConfigClick");
                Assert.Equal(new[] { "True", "127.0.0.1", port, "proxyuser", "proxypw" },
                             new[] { s.UseProxy.ToString(), s.ProxyIP, s.ProxyPort, s.ProxyID, s.ProxyPassword });
                WebProxy proxy = Assert.IsType<WebProxy>(updater.Proxy);
                Assert.Equal(new Uri("http://127.0.0.1:" + port), proxy.Address);
                NetworkCredential cred = (NetworkCredential)proxy.Credentials;
                Assert.Equal("proxyuser/proxypw", cred.UserName + "/" + cred.Password);

                On("ProxyConfigDialog", f =>
                {
                    Assert.Equal("127.0.0.1", Text(f, "_txtProxyIP"));
                    // Turning the proxy off must also set the update service's Proxy to null, not
                    // only clear the stored flag.
                    Ui.Get<CheckBox>(f, "_ckUseProxy").Checked = false;
                    Click(f, "_bnOk");
                });
                Do(form, "OnProxyConfigClick");
                Assert.False(s.UseProxy);
                Assert.Null(updater.Proxy);
            });
        }

        [Fact]
        public void About_ShowsDialogWithHistory()
        {
            WithMain("1234567890", (form, s) =>
            {
                string history = null;
                // The watcher reads the history text and closes the box. Only the first and last
                // entries are checked.
                On("AboutDialog", f => { history = Text(f, "_txtHistory"); f.Close(); });
                Do(form, "OnMenuAboutClick");
                Assert.StartsWith("1.4.8.0(20160906) : WFP iU 배포 모듈 추가", history);
                Assert.EndsWith("1.2.2.1(20091224) : 프록시사용시 업데이트 안되던 문제 수정", history);
            });
        }

        [Fact]
        public void TrayIcon_CloseHides_DoubleClickAndActivateShow_ExitAsksThenCloses()
        {
            WithMain("1234567890", (form, s) =>
            {
                TraceWindow trace = Ui.Get<TraceWindow>(form, "_traceWindow");
                Func<bool> visible = () => Ui.Run(() => form.Visible);
                // Closing the main form must hide it rather than dispose it, and the trace window
                // must stay hidden too.
                Ui.Run(() => form.Close());
                Assert.False(visible());
                Assert.False(Ui.Run(() => trace.Visible || form.IsDisposed));
                Do(form, "OnNotifyIconDoubleClick");
                Assert.True(visible());

                Ui.Run(() => form.Close());
                // The Activate menu item is passed as the sender, because the shared menu handler
                // chooses its action from the item.
                Do(form, "OnContextMenuClick", Ui.Get<ToolStripMenuItem>(form, "_tsActivate"));
                Assert.True(visible());

                string question = null;
                // Answering No to the exit question keeps the form visible. Answering Yes disposes
                // the form, which is why WithMain checks IsDisposed before closing it.
                On("MessageBoxForm", m => { question = Ui.Get<string>(m, "msgbox_text"); m.DialogResult = DialogResult.No; });
                Do(form, "OnContextMenuClick", Ui.Get<ToolStripMenuItem>(form, "_tsExit"));
                Assert.Equal("정말로 종료하시겠습니까?", question);
                Assert.True(visible());
                On("MessageBoxForm", m => m.DialogResult = DialogResult.Yes);
                Do(form, "OnContextMenuClick", Ui.Get<ToolStripMenuItem>(form, "_tsExit"));
                Assert.True(Ui.Run(() => form.IsDisposed));
            });
        }

        // ---- helpers -------------------------------------------------------------------------

        static Exception _fault;
        static int _handlerRuns; // a dialog watcher left over from an earlier handler (that never opened it) does nothing

        /// <summary>Fresh settings with the given product number, the main form open for the body, then closed.</summary>
        static void WithMain(string certificate, Action<ERPU_Upgrade, SettingVariable> body)
        {
            // The body gets the same settings object the test reset, so it can change values
            // before a handler runs and check what the handler wrote.
            SettingVariable s = TestEnv.ResetSettings();
            s.CertificateCode = certificate;
            ERPU_Upgrade form = Forms.OpenMain();
            // The finally block skips closing when the body has already disposed the form, as the
            // tray exit does.
            try { body(form, s); }
            finally { if (!Ui.Run(() => form.IsDisposed)) Forms.Close(form); }
        }

        /// <summary>Ui.OnDialog for the next Do only; a failure inside cancels the dialog and is rethrown by Do.</summary>
        static void On(string type, Action<Form> act)
        {
            // The run number is captured at registration. After Do fires its handler the counter
            // moves on, so a watcher whose dialog never opened ignores later dialogs of the same
            // type.
            int run = _handlerRuns;
            Ui.OnDialog(type, f =>
            {
                if (run != _handlerRuns) return;
                // Only the first failure is kept. Setting Cancel ends the modal dialog, so the
                // handler can return and Do can rethrow.
                try { act(f); }
                catch (Exception e) { _fault = _fault ?? e; f.DialogResult = DialogResult.Cancel; }
            });
        }

        /// <summary>Runs a main-form handler as the menu / button / icon does.</summary>
        static void Do(ERPU_Upgrade form, string handler, object sender = null)
        {
            _fault = null;
            // _fault is cleared first, so only this run's failures are rethrown, and the counter
            // is increased even when the handler throws. The sender defaults to the form when none
            // is given.
            try { Ui.Run(() => Ui.Call(form, handler, sender ?? form, EventArgs.Empty)); }
            finally { _handlerRuns++; }
            // ExceptionDispatchInfo rethrows the watcher's own exception with its original stack
            // trace instead of wrapping it.
            if (_fault != null) ExceptionDispatchInfo.Capture(_fault).Throw();
        }

        /// <summary>
        /// The owner may be a dialog or the main form, because any object with a named control
        /// field can be passed.
        /// </summary>
        static string Text(object owner, string field) { return Ui.Get<Control>(owner, field).Text; }

        static void Set(Form f, string field, string text) { Ui.Get<Control>(f, field).Text = text; }

        static void Click(Form f, string button) { Ui.Get<Button>(f, button).PerformClick(); }

        /// <summary>OK is pressed and the close is cancelled: the dialog stays up with no result.</summary>
        static void Refused(Form f, string okButton)
        {
            Click(f, okButton);
            // A refused OK leaves the dialog visible with DialogResult None. The assertion message
            // names the dialog that failed.
            Assert.True(f.Visible && f.DialogResult == DialogResult.None, f.Name + ": OK was not refused");
        }
    }
}
