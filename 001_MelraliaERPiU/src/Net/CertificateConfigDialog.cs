/*
 * Shows a modal dialog for entering the product number. When shown, it pre-fills the box from
 * SettingVariable.Instance.CertificateCode. It refuses an OK close while the trimmed text is
 * empty. After an OK close it exposes the trimmed text through CertificateKey, and it leaves the
 * stored setting unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// 제품번호(인증키)를 설정하는 폼
    /// </summary>
    public class CertificateConfigDialog : Form
    {
        private Label label1;
        private TextBox _txtCertificate;
        private Button _bnOk;
        private Button _bnCancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 제품번호 설정 폼
        /// </summary>
        public CertificateConfigDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 입력한 제품번호 (확인으로 닫혔을 때만 채워진다. 앞뒤 공백 제거)
        /// </summary>
        public string CertificateKey { get; private set; }

        /// <summary>
        /// 폼이 보여질때 호출된다.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Filled here rather than in the constructor, so the current setting is read every
            // time the dialog appears.
            _txtCertificate.Text = SettingVariable.Instance.CertificateCode;
        }

        /// <summary>
        /// 폼이 닫혀질때 호출된다. 확인인데 제품번호가 비어 있으면 닫지 않는다.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // DialogResult is OK here because _bnOk, which is also the AcceptButton, carries
            // DialogResult.OK. For example, "   " trims to empty, so focus returns to the box and
            // the dialog stays open.
            if (DialogResult == DialogResult.OK && _txtCertificate.Text.Trim() == string.Empty)
            {
                _txtCertificate.Focus();
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// 폼이 닫힌 뒤 호출된다. 확인이면 제품번호를 보관한다.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // After a Cancel or a window close, CertificateKey keeps its previous value, which is
            // null for a new dialog.
            if (DialogResult == DialogResult.OK)
                CertificateKey = _txtCertificate.Text.Trim();
            base.OnClosed(e);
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
            this.label1 = new System.Windows.Forms.Label();
            this._txtCertificate = new System.Windows.Forms.TextBox();
            this._bnOk = new System.Windows.Forms.Button();
            this._bnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "제품번호";
            // 
            // _txtCertificate
            // 
            this._txtCertificate.Location = new System.Drawing.Point(75, 15);
            this._txtCertificate.Name = "_txtCertificate";
            this._txtCertificate.Size = new System.Drawing.Size(252, 21);
            this._txtCertificate.TabIndex = 0;
            // 
            // _bnOk
            // 
            this._bnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._bnOk.Location = new System.Drawing.Point(162, 52);
            this._bnOk.Name = "_bnOk";
            this._bnOk.Size = new System.Drawing.Size(75, 32);
            this._bnOk.TabIndex = 1;
            this._bnOk.Text = "확인";
            this._bnOk.UseVisualStyleBackColor = true;
            // 
            // _bnCancel
            // 
            this._bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._bnCancel.Location = new System.Drawing.Point(252, 52);
            this._bnCancel.Name = "_bnCancel";
            this._bnCancel.Size = new System.Drawing.Size(75, 32);
            this._bnCancel.TabIndex = 2;
            this._bnCancel.Text = "취소";
            this._bnCancel.UseVisualStyleBackColor = true;
            // 
            // CertificateConfigDialog
            // 
            this.AcceptButton = this._bnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._bnCancel;
            this.ClientSize = new System.Drawing.Size(341, 98);
            this.Controls.Add(this._bnCancel);
            this.Controls.Add(this._bnOk);
            this.Controls.Add(this._txtCertificate);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CertificateConfigDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "제품번호설정";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
