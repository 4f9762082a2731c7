/*
 * Shows update log rows in a read-only grid, filtered by the kind chosen in the combo box. On
 * first show it selects the first kind, which raises SelectedIndexChanged and loads the log
 * through that handler. If a kind is already selected, it loads directly. A failed query clears
 * the grid and puts the exception message in the red bottom label.
 */
using System;
using System.Windows.Forms;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// 업데이트 로그(UG_UPINFO)를 구분(파일/DB 스크립트)별로 보여주는 폼
    /// </summary>
    public class UpdateLogDialog : Form
    {
        private Panel _pnTop;
        private Label label1;
        private ComboBox _cbKind;
        private DataGridView _dgvLog;
        private Panel _pnBottom;
        private Label _lbMessage;
        private Button _bnClose;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 업데이트 로그 폼
        /// </summary>
        public UpdateLogDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 폼이 보여질때 호출된다. 처음 구분(파일)의 로그를 읽는다.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Changing the index from -1 to 0 fires the change event, which already calls LoadLog.
            // Loading here as well would query twice. Re-setting an unchanged index fires nothing,
            // so the else branch loads directly.
            if (_cbKind.SelectedIndex < 0)
                _cbKind.SelectedIndex = 0;
            else
                LoadLog();
        }

        /// <summary>
        /// 구분이 바뀌었을때 호출된다.
        /// </summary>
        private void OnKindSelectedIndexChanged(object sender, EventArgs e)
        {
            LoadLog();
        }

        /// <summary>
        /// 선택한 구분(W: 파일, D: DB 스크립트)의 로그를 그리드에 채운다. DB 오류는 아래 라벨에 보여준다.
        /// </summary>
        private void LoadLog()
        {
            // Clears the previous error so that it does not stay beside a successful result.
            _lbMessage.Text = string.Empty;
            // Windows paints the form here before the query, which can block until the connection
            // timeout (15 s by default); Mono raises Shown before mapping the window, so it stays unseen.
            Cursor.Current = Cursors.WaitCursor;
            // Forces the cleared label and the wait cursor to paint before the query blocks the UI
            // thread.
            Refresh();
            try
            {
                // Index 1 sends "D"; index 0, or any other, sends "W".
                _dgvLog.DataSource = new Common().UpgradeLogSelect(_cbKind.SelectedIndex == 1 ? "D" : "W");
            }
            catch (Exception ex)
            {
                // The grid is emptied so that rows of the previous kind are not shown under the
                // error.
                _dgvLog.DataSource = null;
                _lbMessage.Text = ex.Message;
            }
            // Reached after both success and failure because the catch absorbs the exception.
            Cursor.Current = Cursors.Default;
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
            this._pnTop = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._cbKind = new System.Windows.Forms.ComboBox();
            this._dgvLog = new System.Windows.Forms.DataGridView();
            this._pnBottom = new System.Windows.Forms.Panel();
            this._lbMessage = new System.Windows.Forms.Label();
            this._bnClose = new System.Windows.Forms.Button();
            this._pnTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvLog)).BeginInit();
            this._pnBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnTop
            // 
            this._pnTop.Controls.Add(this._cbKind);
            this._pnTop.Controls.Add(this.label1);
            this._pnTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnTop.Location = new System.Drawing.Point(0, 0);
            this._pnTop.Name = "_pnTop";
            this._pnTop.Size = new System.Drawing.Size(584, 36);
            this._pnTop.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "구분";
            // 
            // _cbKind
            // 
            this._cbKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbKind.FormattingEnabled = true;
            this._cbKind.Items.AddRange(new object[] {
            "파일",
            "DB 스크립트"});
            this._cbKind.Location = new System.Drawing.Point(52, 8);
            this._cbKind.Name = "_cbKind";
            this._cbKind.Size = new System.Drawing.Size(121, 20);
            this._cbKind.TabIndex = 0;
            this._cbKind.SelectedIndexChanged += new System.EventHandler(this.OnKindSelectedIndexChanged);
            // 
            // _dgvLog
            // 
            this._dgvLog.AllowUserToAddRows = false;
            this._dgvLog.AllowUserToDeleteRows = false;
            this._dgvLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._dgvLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvLog.Location = new System.Drawing.Point(0, 36);
            this._dgvLog.Name = "_dgvLog";
            this._dgvLog.ReadOnly = true;
            this._dgvLog.RowTemplate.Height = 23;
            this._dgvLog.Size = new System.Drawing.Size(584, 280);
            this._dgvLog.TabIndex = 1;
            // 
            // _pnBottom
            // 
            this._pnBottom.Controls.Add(this._bnClose);
            this._pnBottom.Controls.Add(this._lbMessage);
            this._pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnBottom.Location = new System.Drawing.Point(0, 316);
            this._pnBottom.Name = "_pnBottom";
            this._pnBottom.Size = new System.Drawing.Size(584, 46);
            this._pnBottom.TabIndex = 2;
            // 
            // _lbMessage
            // 
            this._lbMessage.ForeColor = System.Drawing.Color.Red;
            this._lbMessage.Location = new System.Drawing.Point(12, 7);
            this._lbMessage.Name = "_lbMessage";
            this._lbMessage.Size = new System.Drawing.Size(470, 32);
            this._lbMessage.TabIndex = 1;
            this._lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _bnClose
            // 
            this._bnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._bnClose.Location = new System.Drawing.Point(497, 7);
            this._bnClose.Name = "_bnClose";
            this._bnClose.Size = new System.Drawing.Size(75, 32);
            this._bnClose.TabIndex = 0;
            this._bnClose.Text = "닫기";
            this._bnClose.UseVisualStyleBackColor = true;
            // 
            // UpdateLogDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._bnClose;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this._dgvLog);
            this.Controls.Add(this._pnBottom);
            this.Controls.Add(this._pnTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateLogDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "업데이트로그";
            this._pnTop.ResumeLayout(false);
            this._pnTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvLog)).EndInit();
            this._pnBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
