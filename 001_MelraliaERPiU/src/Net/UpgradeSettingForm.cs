/*
 * Dialog that edits the update settings. OnShown copies the stored values from
 * SettingVariable.Instance into the controls, OnClosing can refuse an OK close, and OnClosed
 * copies the controls into the read-only properties, but only when the result is OK. A caller
 * reads those properties after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melralia.ERPiU.Net
{
    public partial class UpgradeSettingForm 
        : System.Windows.Forms.Form
    {
        #region 생성자 및 기본 이벤트

        public UpgradeSettingForm()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The cycle list is disabled in the designer, so this only shows its first item.
            this._cbCycle.SelectedIndex = 0;

            this._txtUpdateServer.Text = SettingVariable.Instance.UpdateServer;
            this._txtSetupPath.Text = SettingVariable.Instance.DownPath;

            // Fills the minute list with "00" to "59", two digits each, so that stored minutes
            // match the items as strings.
            for (int i = 0; i < 60; i++)
            {
                this._cbMinute.Items.Add(string.Format("{0:00}", i));
            }
            // The pattern is not anchored: the first "H:MM" or "HH:MM" found anywhere in the stored
            // time is used, the hour padded to two digits as the list holds it.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("(?<HOUR>\\d{1,2}):(?<MINUTE>\\d{2})");
            System.Text.RegularExpressions.Match m = reg.Match(SettingVariable.Instance.TIME);
            string minute;
            if (m.Success)
            {
                _cbUpdateHour.SelectedItem = m.Groups["HOUR"].Value.PadLeft(2, '0');
                minute = m.Groups["MINUTE"].Value;
                // Two digits can read "60", which is in no list, so it is shown as "00"; for
                // example "3:60" becomes hour "03", minute "00".
                this._cbMinute.SelectedItem = minute == "60" ? "00" : minute;
            }
            else
            {
                // With no "H:MM" in the text, the first two characters are tried as the hour, so
                // "0230" gives "02"; text of two characters or fewer falls back to "02".
                if (SettingVariable.Instance.TIME.Length > 2)
                    _cbUpdateHour.SelectedItem = SettingVariable.Instance.TIME.Substring(0, 2);
                else
                    this._cbUpdateHour.SelectedItem = "02";
                this._cbMinute.SelectedItem = "00";
            }
            // An hour or minute that is in no list (such as "25:00") is shown as the default, so
            // that OK always has a time to store.
            if (_cbUpdateHour.SelectedItem == null)
                _cbUpdateHour.SelectedItem = "02";
            if (_cbMinute.SelectedItem == null)
                _cbMinute.SelectedItem = "00";

            this._ckbschedule.Checked = SettingVariable.Instance.NotUseSchedule;


            // The stored name must match an enum name exactly, because List.Contains compares
            // case-sensitively. Any other text is shown as a custom module in the text box.
            List<string> items = new List<string>(Enum.GetNames(typeof(PrivateModule)));
            if (items.Contains(SettingVariable.Instance.PrivateModule))
            {
                switch ((PrivateModule)Enum.Parse(typeof(PrivateModule), SettingVariable.Instance.PrivateModule))
                {
                    case PrivateModule.COMMON:
                        this._rdoRERPU.Checked = true;
                        _txtRETC.Enabled = false;
                        break;
                    case PrivateModule.EFIS:
                        this._rdoREFIS.Checked = true;
                        _txtRETC.Enabled = false;
                        break;
                    case PrivateModule.ETC:
                        _rdoRETC.Checked = true;
                        _txtRETC.Enabled = true;
                        break;
                }
            }
            else
            {
                // Checking this radio also raises OnRdoRETCCheckedChanged, which enables the text
                // box.
                _rdoRETC.Checked = true;
                _txtRETC.Text = SettingVariable.Instance.PrivateModule;
            }
        }

        // 찾기 버튼
        private void OnFindClick(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.RootFolder = Environment.SpecialFolder.MyComputer;
            // Browsing starts from the stored path, not from the text box, and the text box
            // changes only if the user confirms.
            dialog.SelectedPath = SettingVariable.Instance.DownPath;
            dialog.ShowNewFolderButton = true;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this._txtSetupPath.Text = dialog.SelectedPath;
            }
        }

        // 창이 닫히는 시점을 가로채기
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Only an OK close is checked. A name of only spaces counts as empty, and e.Cancel
                // keeps the dialog open, so OnClosed does not store anything.
                if (this._rdoRETC.Checked && _txtRETC.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("모듈명이 입력되지 않았습니다.");
                    this._txtRETC.Focus();

                    e.Cancel = true;
                }
            }

            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // 필요한 값들을 저장해 두자
                this.UpdateURL = this._txtUpdateServer.Text;
                this.SetupPath = this._txtSetupPath.Text;
                // Stored as "HH:MM", such as "02:00", which the regex in OnShown reads back.
                // OnShown always selects both items, so neither is null here.
                this.UpdateHour = string.Format("{0}:{1}", _cbUpdateHour.SelectedItem.ToString(), this._cbMinute.SelectedItem.ToString());
                if (this._rdoRETC.Checked)
                    this.PrivateModuleInfo = this._txtRETC.Text;
                else
                    this.PrivateModuleInfo = this._rdoRERPU.Checked ? PrivateModule.COMMON.ToString() : PrivateModule.EFIS.ToString();

                this.NotUseSchedule = this._ckbschedule.Checked;
            }

            base.OnClosed(e);
        }

        #endregion 생성자 및 기본 이벤트

        #region 프로퍼티

        /// <summary>
        /// These are set only in OnClosed after an OK close; otherwise they stay null or false.
        /// </summary>
        public string UpdateURL { get; private set; }

        public string SetupPath { get; private set; }

        public string UpdateHour { get; private set; }

        public string PrivateModuleInfo { get; private set; }

        public bool NotUseSchedule { get; private set; }

        #endregion 프로퍼티

        private void OnRdoRETCCheckedChanged(object sender, EventArgs e)
        {
            // Radios in the same container exclude each other, so choosing either other radio
            // disables the custom name box again.
            this._txtRETC.Enabled = this._rdoRETC.Checked;
        }
    }
}
