/*
 * Shows a dialog that edits the proxy settings held in SettingVariable.Instance. OnShown loads the
 * current values into the controls. OnClosing blocks an OK close when proxy use is checked but the
 * address or port is blank. SaveProxyConfig copies the controls back into the settings. The dialog
 * never calls SaveProxyConfig itself, so the caller must do so after an OK result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// 프록시 서버 정보를 설정하는 폼
    /// </summary>
    public class ProxyConfigDialog : Form
    {
        private CheckBox _ckUseProxy;
        private Label label1;
        private IPcontrol.IPcontrol _txtProxyIP;
        private Label label2;
        private IPcontrol.IPcontrol _txtProxyPort;
        private Label label3;
        private TextBox _txtProxyID;
        private Label label4;
        private TextBox _txtProxyPwd;
        private Button _bnOk;
        private Button _bnCancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 프록시 설정 폼
        /// </summary>
        public ProxyConfigDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 입력한 값을 설정값(SettingVariable.Instance)에 넣는다. 파일 저장은 하지 않는다.
        /// </summary>
        public void SaveProxyConfig()
        {
            SettingVariable s = SettingVariable.Instance;
            s.UseProxy = _ckUseProxy.Checked;
            // Address and port are trimmed, but the ID and password are kept exactly as typed, so
            // spaces in a password survive.
            s.ProxyIP = _txtProxyIP.Text.Trim();
            s.ProxyPort = _txtProxyPort.Text.Trim();
            s.ProxyID = _txtProxyID.Text;
            s.ProxyPassword = _txtProxyPwd.Text;
        }

        /// <summary>
        /// 폼이 보여질때 호출된다.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SettingVariable s = SettingVariable.Instance;
            _ckUseProxy.Checked = s.UseProxy;
            _txtProxyIP.Text = s.ProxyIP;
            _txtProxyPort.Text = s.ProxyPort;
            _txtProxyID.Text = s.ProxyID;
            _txtProxyPwd.Text = s.ProxyPassword;
            // Called directly because setting Checked raises CheckedChanged only when the value
            // changes. When UseProxy is false on a fresh form, no event fires, and without this
            // call the fields would stay enabled.
            OnUseProxyCheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 폼이 닫혀질때 호출된다. 프록시 사용으로 확인하면 주소와 포트가 있어야 닫힌다.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Checks stop at the first blank field, so an empty address takes focus even when the
            // port is also empty. With proxy use unchecked, blank fields are accepted.
            if (DialogResult == DialogResult.OK && _ckUseProxy.Checked)
            {
                if (_txtProxyIP.Text.Trim() == string.Empty)
                {
                    _txtProxyIP.Focus();
                    e.Cancel = true;
                }
                else if (_txtProxyPort.Text.Trim() == string.Empty)
                {
                    _txtProxyPort.Focus();
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// 프록시 사용 체크가 바뀌었을때 호출된다.
        /// </summary>
        private void OnUseProxyCheckedChanged(object sender, EventArgs e)
        {
            // Disabling the fields does not clear them, so earlier entries are still copied by
            // SaveProxyConfig when proxy use is off.
            _txtProxyIP.Enabled = _txtProxyPort.Enabled = _txtProxyID.Enabled = _txtProxyPwd.Enabled = _ckUseProxy.Checked;
        }

        #region Windows Form Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ckUseProxy = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this._txtProxyIP = new IPcontrol.IPcontrol(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this._txtProxyPort = new IPcontrol.IPcontrol(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this._txtProxyID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._txtProxyPwd = new System.Windows.Forms.TextBox();
            this._bnOk = new System.Windows.Forms.Button();
            this._bnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _ckUseProxy
            // 
            this._ckUseProxy.AutoSize = true;
            this._ckUseProxy.Location = new System.Drawing.Point(14, 12);
            this._ckUseProxy.Name = "_ckUseProxy";
            this._ckUseProxy.Size = new System.Drawing.Size(84, 16);
            this._ckUseProxy.TabIndex = 0;
            this._ckUseProxy.Text = "프록시 사용";
            this._ckUseProxy.UseVisualStyleBackColor = true;
            this._ckUseProxy.CheckedChanged += new System.EventHandler(this.OnUseProxyCheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "주소";
            // 
            // _txtProxyIP
            // 
            this._txtProxyIP.ControlMask = IPcontrol.IPcontrol.ControlType.IPAddress;
            this._txtProxyIP.Location = new System.Drawing.Point(75, 38);
            this._txtProxyIP.Name = "_txtProxyIP";
            this._txtProxyIP.Size = new System.Drawing.Size(140, 21);
            this._txtProxyIP.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(225, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "포트";
            // 
            // _txtProxyPort
            // 
            this._txtProxyPort.ControlMask = IPcontrol.IPcontrol.ControlType.PortNumber;
            this._txtProxyPort.Location = new System.Drawing.Point(260, 38);
            this._txtProxyPort.MaxLength = 5;
            this._txtProxyPort.Name = "_txtProxyPort";
            this._txtProxyPort.Size = new System.Drawing.Size(67, 21);
            this._txtProxyPort.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "아이디";
            // 
            // _txtProxyID
            // 
            this._txtProxyID.Location = new System.Drawing.Point(75, 65);
            this._txtProxyID.Name = "_txtProxyID";
            this._txtProxyID.Size = new System.Drawing.Size(252, 21);
            this._txtProxyID.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "암호";
            // 
            // _txtProxyPwd
            // 
            this._txtProxyPwd.Location = new System.Drawing.Point(75, 92);
            this._txtProxyPwd.Name = "_txtProxyPwd";
            this._txtProxyPwd.PasswordChar = '*';
            this._txtProxyPwd.Size = new System.Drawing.Size(252, 21);
            this._txtProxyPwd.TabIndex = 4;
            // 
            // _bnOk
            // 
            this._bnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._bnOk.Location = new System.Drawing.Point(162, 128);
            this._bnOk.Name = "_bnOk";
            this._bnOk.Size = new System.Drawing.Size(75, 32);
            this._bnOk.TabIndex = 5;
            this._bnOk.Text = "확인";
            this._bnOk.UseVisualStyleBackColor = true;
            // 
            // _bnCancel
            // 
            this._bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._bnCancel.Location = new System.Drawing.Point(252, 128);
            this._bnCancel.Name = "_bnCancel";
            this._bnCancel.Size = new System.Drawing.Size(75, 32);
            this._bnCancel.TabIndex = 6;
            this._bnCancel.Text = "취소";
            this._bnCancel.UseVisualStyleBackColor = true;
            // 
            // ProxyConfigDialog
            // 
            this.AcceptButton = this._bnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._bnCancel;
            this.ClientSize = new System.Drawing.Size(341, 174);
            this.Controls.Add(this._bnCancel);
            this.Controls.Add(this._bnOk);
            this.Controls.Add(this._txtProxyPwd);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._txtProxyID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._txtProxyPort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._txtProxyIP);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._ckUseProxy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxyConfigDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "프록시설정";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
