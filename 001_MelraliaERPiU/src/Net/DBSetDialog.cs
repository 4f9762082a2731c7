/*
 * Lets the user edit database connection settings and hands the edited values back through
 * read-only properties. OnShown copies the current values from the shared SettingVariable.Instance
 * into the controls. OnClosing refuses an OK close while the server, login or password is blank,
 * and OnClosed then copies every control into the private-set properties. The dialog never writes
 * back to SettingVariable, so the caller reads DBType, DBServer and the rest after ShowDialog
 * returns. OnClosed copies the values on every close, Cancel included, so the caller must check
 * DialogResult before using them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// SQL 접속 정보 설정하는 폼
    /// </summary>
    public class DBSetDialog : Form
    {
        private ComboBox _cbDB;
        private Label label1;
        private TextBox _txtDBServer;
        private Label label2;
        private Label label3;
        private TextBox _txtID;
        private Label label4;
        private TextBox _txtPwd;
        private Label label5;
        private TextBox _txtPort;
        private CheckBox _ckRun;
        private CheckBox _ckAutoDB;
        private Button _bnPatchPathSelect;
        private TextBox _txtPatchPath;
        private Label label20;
        private Button _bnOk;
        private Button _bnCancel;
        private CheckBox _chEnlist;
        /// <summary>
        /// Backing fields for the public properties, which stay null or false until OnClosed fills
        /// them.
        /// </summary>
        private ERPUDBType datatype;
        private string _dbserver = null;
        private string dbid = null;
        private string dbpwd = null;
        private string dbport = null;
        private bool autopatch = false;
        private string patchpath = null;
        private bool runscript = false;
        private bool useenlist = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// SQL 접속 정보 설정 폼
        /// </summary>
        public DBSetDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 폼이 보여질때 호출된다.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // Every control is seeded from SettingVariable.Instance, and setting
            // _cbDB.SelectedItem can fire OnDBSelectedIndexChanged. An AUTOPATCHDB value that is
            // empty or "2" leaves the auto-run box unchecked, and any other value checks it.
            base.OnShown(e);

            // DB종류    
            _cbDB.SelectedItem = SettingVariable.Instance.DBTYPE.ToString();

            // DB서버            
            _txtDBServer.Text = SettingVariable.Instance.DBSERVER;

            // DB아이디            
            _txtID.Text = SettingVariable.Instance.DBID;

            // DB암호            
            _txtPwd.Text = SettingVariable.Instance.DBPWD;

            // 포트
            _txtPort.Text = SettingVariable.Instance.DBPort;

            // 자동업데이트여부            
            if (string.IsNullOrEmpty(SettingVariable.Instance.AUTOPATCHDB) || SettingVariable.Instance.AUTOPATCHDB == "2")
                _ckAutoDB.Checked = false;
            else
                _ckAutoDB.Checked = true;

            // 패치 폴더            
            _txtPatchPath.Text = SettingVariable.Instance.PATCHPATH;

            // These two lines replace the designer defaults, so _ckRun's initial Checked=true is
            // overwritten once the settings are loaded.
            _ckRun.Checked = SettingVariable.Instance.RunScript;
            _chEnlist.Checked = SettingVariable.Instance.UseEnlist;
        }

        /// <summary>
        /// 폼이 닫혀질때 호출된다.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // Index 0 maps to MSSQL, and any other index, including -1 when nothing is selected,
            // maps to ORACLE.
            DBType = (_cbDB.SelectedIndex == 0 ? ERPUDBType.MSSQL : ERPUDBType.ORACLE);
            DBServer = _txtDBServer.Text;
            DBID = _txtID.Text;
            DBPassword = _txtPwd.Text;
            DBPort = _txtPort.Text;
            AutoPatch = _ckAutoDB.Checked;
            RunScript = _ckRun.Checked;
            PatchPath = _txtPatchPath.Text;
            UseEnlist = _chEnlist.Checked;
            // The base call raises Closed after the properties are set, so Closed handlers already
            // see the new values.
            base.OnClosed(e);
        }

        /// <summary>
        /// 폼이 닫혀질때 호출된다.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The checks run only for an OK result, from the OK button or from Enter through
            // AcceptButton. Cancel and Escape close without them, and the port is never checked.
            if (DialogResult == DialogResult.OK)
            {
                // Fields are tested in the order server, login, password, and only the first blank
                // one gets focus. For example, a blank login and a blank password focus the login
                // box.
                if (_txtDBServer.Text.Trim() == string.Empty)
                {
                    _txtDBServer.Focus();
                    // Cancelling keeps the dialog open, so OnClosed does not run and the
                    // properties keep their earlier values.
                    e.Cancel = true;
                }
                else if (_txtID.Text.Trim() == string.Empty)
                {
                    _txtID.Focus();
                    e.Cancel = true;
                }
                else if (_txtPwd.Text.Trim() == string.Empty)
                {
                    _txtPwd.Focus();
                    e.Cancel = true;
                }
            }
            // Raised after e.Cancel is set, so Closing subscribers see this decision.
            base.OnClosing(e);
        }

        #region Public Properties

        /// <summary>
        /// 데이타 베이스 종류
        /// </summary>
        public ERPUDBType DBType
        {
            get { return datatype; }
            private set { datatype = value; }
        }

        /// <summary>
        /// 데이타베이스 서버 이름
        /// </summary>
        public string DBServer
        {
            get { return _dbserver; }
            private set { _dbserver = value; }
        }

        /// <summary>
        /// 데이타베이스 사용자 ID
        /// </summary>
        public string DBID
        {
            get { return dbid; }
            private set { dbid = value; }
        }

        /// <summary>
        /// 데이타베이스 사용자 암호
        /// </summary>
        public string DBPassword
        {
            get { return dbpwd; }
            private set { dbpwd = value; }
        }

        /// <summary>
        /// 데이타베이스 포트        
        /// </summary>
        public string DBPort
        {
            get { return dbport; }
            private set { dbport = value; }
        }

        /// <summary>
        /// 패치파일을 자동실행할지 여부
        /// </summary>
        public bool AutoPatch
        {
            get { return autopatch; }
            private set { autopatch = value; }
        }

        /// <summary>
        /// 모듈 패치 경로
        /// </summary>
        public string PatchPath
        {
            get { return patchpath; }
            private set { patchpath = value; }
        }

        /// <summary>
        /// 스크립트 실행
        /// </summary>
        public bool RunScript
        {
            get { return runscript; }
            private set { runscript = value; }
        }

        /// <summary>
        /// Enlist=false 사용
        /// </summary>
        public bool UseEnlist
        {
            get { return useenlist; }
            private set { useenlist = value; }
        }
        #endregion

        /// <summary>
        /// 패치파일폴더 선택 버튼을 클릭하였을때 호출된다.
        /// </summary>
        private void OnPatchPathSelectClick(object sender, EventArgs e)
        {            
            // The using block disposes the folder browser once it closes.
            using (FolderBrowserDialog folder = new FolderBrowserDialog())
            {
                folder.RootFolder = Environment.SpecialFolder.MyComputer;
                // The browser starts at the current path. The text box is read-only, so this
                // button is the only way to change the path.
                folder.SelectedPath = _txtPatchPath.Text;
                folder.ShowNewFolderButton = true;
                if (folder.ShowDialog() == DialogResult.OK)
                {
                    // Only OK in the browser changes the path, and cancelling leaves the old text.
                    _txtPatchPath.Text = folder.SelectedPath;                                
                }            
            }
        }

        /// <summary>
        /// DB 콤보박스가 변경되었을때 호출된다.
        /// </summary>
        private void OnDBSelectedIndexChanged(object sender, EventArgs e)
        {
            // The port box is enabled only for MSSQL at index 0. ORACLE disables it, but OnClosed
            // still copies its text to DBPort.
            _txtPort.Enabled = (_cbDB.SelectedIndex == 0);
        }

        #region Windows Form Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so base.Dispose disposes the child controls
            // through the Controls collection.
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
            this._cbDB = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._txtDBServer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._txtID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._txtPwd = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this._txtPort = new System.Windows.Forms.TextBox();
            this._ckRun = new System.Windows.Forms.CheckBox();
            this._ckAutoDB = new System.Windows.Forms.CheckBox();
            this._bnPatchPathSelect = new System.Windows.Forms.Button();
            this._txtPatchPath = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this._bnOk = new System.Windows.Forms.Button();
            this._bnCancel = new System.Windows.Forms.Button();
            this._chEnlist = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _cbDB
            // 
            this._cbDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbDB.FormattingEnabled = true;
            this._cbDB.Items.AddRange(new object[] {
            "MSSQL",
            "ORACLE"});
            this._cbDB.Location = new System.Drawing.Point(135, 12);
            this._cbDB.Name = "_cbDB";
            this._cbDB.Size = new System.Drawing.Size(121, 20);
            this._cbDB.TabIndex = 0;
            this._cbDB.SelectedIndexChanged += new System.EventHandler(this.OnDBSelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "데이타베이스 종류";
            // 
            // _txtDBServer
            // 
            this._txtDBServer.Location = new System.Drawing.Point(135, 38);
            this._txtDBServer.Name = "_txtDBServer";
            this._txtDBServer.Size = new System.Drawing.Size(192, 21);
            this._txtDBServer.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(60, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "서버 이름";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(76, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "로그인";
            // 
            // _txtID
            // 
            this._txtID.Location = new System.Drawing.Point(135, 65);
            this._txtID.Name = "_txtID";
            this._txtID.Size = new System.Drawing.Size(192, 21);
            this._txtID.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(88, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "암호";
            // 
            // _txtPwd
            // 
            this._txtPwd.Location = new System.Drawing.Point(135, 92);
            this._txtPwd.Name = "_txtPwd";
            this._txtPwd.PasswordChar = '●';
            this._txtPwd.Size = new System.Drawing.Size(192, 21);
            this._txtPwd.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(88, 122);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 15;
            this.label5.Text = "포트";
            // 
            // _txtPort
            // 
            this._txtPort.Location = new System.Drawing.Point(135, 119);
            this._txtPort.Name = "_txtPort";
            this._txtPort.Size = new System.Drawing.Size(192, 21);
            this._txtPort.TabIndex = 4;
            // 
            // _ckRun
            // 
            this._ckRun.AutoSize = true;
            this._ckRun.Checked = true;
            this._ckRun.CheckState = System.Windows.Forms.CheckState.Checked;
            this._ckRun.Location = new System.Drawing.Point(116, 163);
            this._ckRun.Name = "_ckRun";
            this._ckRun.Size = new System.Drawing.Size(96, 16);
            this._ckRun.TabIndex = 6;
            this._ckRun.Text = "스크립트실행";
            this._ckRun.UseVisualStyleBackColor = true;
            // 
            // _ckAutoDB
            // 
            this._ckAutoDB.AutoSize = true;
            this._ckAutoDB.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this._ckAutoDB.Location = new System.Drawing.Point(14, 163);
            this._ckAutoDB.Name = "_ckAutoDB";
            this._ckAutoDB.Size = new System.Drawing.Size(96, 16);
            this._ckAutoDB.TabIndex = 5;
            this._ckAutoDB.Text = "자동실행여부";
            this._ckAutoDB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ckAutoDB.UseVisualStyleBackColor = true;
            // 
            // _bnPatchPathSelect
            // 
            this._bnPatchPathSelect.Location = new System.Drawing.Point(295, 214);
            this._bnPatchPathSelect.Name = "_bnPatchPathSelect";
            this._bnPatchPathSelect.Size = new System.Drawing.Size(32, 22);
            this._bnPatchPathSelect.TabIndex = 8;
            this._bnPatchPathSelect.Text = "...";
            this._bnPatchPathSelect.Click += new System.EventHandler(this.OnPatchPathSelectClick);
            // 
            // _txtPatchPath
            // 
            this._txtPatchPath.Location = new System.Drawing.Point(73, 215);
            this._txtPatchPath.Name = "_txtPatchPath";
            this._txtPatchPath.ReadOnly = true;
            this._txtPatchPath.Size = new System.Drawing.Size(216, 21);
            this._txtPatchPath.TabIndex = 7;
            this._txtPatchPath.TabStop = false;
            // 
            // label20
            // 
            this.label20.AllowDrop = true;
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label20.Location = new System.Drawing.Point(12, 218);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(61, 12);
            this.label20.TabIndex = 16;
            this.label20.Text = "파일경로 :";
            // 
            // _bnOk
            // 
            this._bnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._bnOk.Location = new System.Drawing.Point(162, 252);
            this._bnOk.Name = "_bnOk";
            this._bnOk.Size = new System.Drawing.Size(75, 32);
            this._bnOk.TabIndex = 9;
            this._bnOk.Text = "확인";
            this._bnOk.UseVisualStyleBackColor = true;
            // 
            // _bnCancel
            // 
            this._bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._bnCancel.Location = new System.Drawing.Point(252, 252);
            this._bnCancel.Name = "_bnCancel";
            this._bnCancel.Size = new System.Drawing.Size(75, 32);
            this._bnCancel.TabIndex = 10;
            this._bnCancel.Text = "취소";
            this._bnCancel.UseVisualStyleBackColor = true;
            // 
            // _chEnlist
            // 
            this._chEnlist.AutoSize = true;
            this._chEnlist.Location = new System.Drawing.Point(14, 185);
            this._chEnlist.Name = "_chEnlist";
            this._chEnlist.Size = new System.Drawing.Size(88, 16);
            this._chEnlist.TabIndex = 17;
            this._chEnlist.Text = "Enlist=false";
            this._chEnlist.UseVisualStyleBackColor = true;
            // 
            // DBSetDialog
            // 
            this.AcceptButton = this._bnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._bnCancel;
            this.ClientSize = new System.Drawing.Size(351, 299);
            this.Controls.Add(this._chEnlist);
            this.Controls.Add(this._bnCancel);
            this.Controls.Add(this._bnOk);
            this.Controls.Add(this._ckRun);
            this.Controls.Add(this._ckAutoDB);
            this.Controls.Add(this._bnPatchPathSelect);
            this.Controls.Add(this._txtPatchPath);
            this.Controls.Add(this.label20);
            this.Controls.Add(this._txtPort);
            this.Controls.Add(this.label5);
            this.Controls.Add(this._txtPwd);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._txtID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._txtDBServer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._cbDB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBSetDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "데이타베이스설정";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
