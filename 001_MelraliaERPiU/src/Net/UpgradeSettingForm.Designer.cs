namespace Melralia.ERPiU.Net
{
    partial class UpgradeSettingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        private void InitializeComponent()
        {
            this._txtUpdateServer = new System.Windows.Forms.TextBox();
            this._txtSetupPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._bnFind = new System.Windows.Forms.Button();
            this._cbUpdateHour = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this._cbCycle = new System.Windows.Forms.ComboBox();
            this._bnOK = new System.Windows.Forms.Button();
            this._bnCancel = new System.Windows.Forms.Button();
            this._cbMinute = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._txtRETC = new System.Windows.Forms.TextBox();
            this._rdoRETC = new System.Windows.Forms.RadioButton();
            this._rdoREFIS = new System.Windows.Forms.RadioButton();
            this._rdoRERPU = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this._ckbschedule = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _txtUpdateServer
            // 
            this._txtUpdateServer.Location = new System.Drawing.Point(120, 12);
            this._txtUpdateServer.Name = "_txtUpdateServer";
            this._txtUpdateServer.Size = new System.Drawing.Size(361, 21);
            this._txtUpdateServer.TabIndex = 0;
            // 
            // _txtSetupPath
            // 
            this._txtSetupPath.BackColor = System.Drawing.Color.White;
            this._txtSetupPath.Location = new System.Drawing.Point(120, 39);
            this._txtSetupPath.Name = "_txtSetupPath";
            this._txtSetupPath.ReadOnly = true;
            this._txtSetupPath.Size = new System.Drawing.Size(310, 21);
            this._txtSetupPath.TabIndex = 1;
            this._txtSetupPath.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "업데이트 서버주소";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "설치 경로";
            // 
            // _bnFind
            // 
            this._bnFind.Location = new System.Drawing.Point(436, 37);
            this._bnFind.Name = "_bnFind";
            this._bnFind.Size = new System.Drawing.Size(45, 23);
            this._bnFind.TabIndex = 2;
            this._bnFind.Text = "...";
            this._bnFind.UseVisualStyleBackColor = true;
            this._bnFind.Click += new System.EventHandler(this.OnFindClick);
            // 
            // _cbUpdateHour
            // 
            this._cbUpdateHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbUpdateHour.FormattingEnabled = true;
            this._cbUpdateHour.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23"});
            this._cbUpdateHour.Location = new System.Drawing.Point(186, 70);
            this._cbUpdateHour.Name = "_cbUpdateHour";
            this._cbUpdateHour.Size = new System.Drawing.Size(59, 20);
            this._cbUpdateHour.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "업데이트 시간";
            // 
            // _cbCycle
            // 
            this._cbCycle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbCycle.Enabled = false;
            this._cbCycle.FormattingEnabled = true;
            this._cbCycle.Items.AddRange(new object[] {
            "매일",
            "일주일"});
            this._cbCycle.Location = new System.Drawing.Point(121, 70);
            this._cbCycle.Name = "_cbCycle";
            this._cbCycle.Size = new System.Drawing.Size(59, 20);
            this._cbCycle.TabIndex = 4;
            // 
            // _bnOK
            // 
            this._bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._bnOK.Location = new System.Drawing.Point(335, 155);
            this._bnOK.Name = "_bnOK";
            this._bnOK.Size = new System.Drawing.Size(75, 38);
            this._bnOK.TabIndex = 7;
            this._bnOK.Text = "확인";
            this._bnOK.UseVisualStyleBackColor = true;
            // 
            // _bnCancel
            // 
            this._bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._bnCancel.Location = new System.Drawing.Point(416, 155);
            this._bnCancel.Name = "_bnCancel";
            this._bnCancel.Size = new System.Drawing.Size(75, 38);
            this._bnCancel.TabIndex = 8;
            this._bnCancel.Text = "취소";
            this._bnCancel.UseVisualStyleBackColor = true;
            // 
            // _cbMinute
            // 
            this._cbMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbMinute.FormattingEnabled = true;
            this._cbMinute.Location = new System.Drawing.Point(274, 70);
            this._cbMinute.Name = "_cbMinute";
            this._cbMinute.Size = new System.Drawing.Size(53, 20);
            this._cbMinute.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(251, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "시";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(333, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "분";
            // 
            // _txtRETC
            // 
            this._txtRETC.Location = new System.Drawing.Point(288, 97);
            this._txtRETC.Name = "_txtRETC";
            this._txtRETC.Size = new System.Drawing.Size(118, 21);
            this._txtRETC.TabIndex = 18;
            // 
            // _rdoRETC
            // 
            this._rdoRETC.AutoSize = true;
            this._rdoRETC.Location = new System.Drawing.Point(235, 99);
            this._rdoRETC.Name = "_rdoRETC";
            this._rdoRETC.Size = new System.Drawing.Size(47, 16);
            this._rdoRETC.TabIndex = 17;
            this._rdoRETC.TabStop = true;
            this._rdoRETC.Text = "기타";
            this._rdoRETC.UseVisualStyleBackColor = true;
            this._rdoRETC.CheckedChanged += new System.EventHandler(this.OnRdoRETCCheckedChanged);
            // 
            // _rdoREFIS
            // 
            this._rdoREFIS.AutoSize = true;
            this._rdoREFIS.Location = new System.Drawing.Point(180, 99);
            this._rdoREFIS.Name = "_rdoREFIS";
            this._rdoREFIS.Size = new System.Drawing.Size(49, 16);
            this._rdoREFIS.TabIndex = 16;
            this._rdoREFIS.TabStop = true;
            this._rdoREFIS.Text = "EFIS";
            this._rdoREFIS.UseVisualStyleBackColor = true;
            // 
            // _rdoRERPU
            // 
            this._rdoRERPU.AutoSize = true;
            this._rdoRERPU.Location = new System.Drawing.Point(121, 99);
            this._rdoRERPU.Name = "_rdoRERPU";
            this._rdoRERPU.Size = new System.Drawing.Size(58, 16);
            this._rdoRERPU.TabIndex = 15;
            this._rdoRERPU.TabStop = true;
            this._rdoRERPU.Text = "ERPiU";
            this._rdoRERPU.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 100);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "업체전용설정";
            // 
            // _ckbschedule
            // 
            this._ckbschedule.AutoSize = true;
            this._ckbschedule.Location = new System.Drawing.Point(11, 124);
            this._ckbschedule.Name = "_ckbschedule";
            this._ckbschedule.Size = new System.Drawing.Size(192, 16);
            this._ckbschedule.TabIndex = 19;
            this._ckbschedule.Text = "업데이트 스케쥴 사용하지 않음";
            this._ckbschedule.UseVisualStyleBackColor = true;
            // 
            // UpgradeSettingForm
            // 
            this.AcceptButton = this._bnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._bnCancel;
            this.ClientSize = new System.Drawing.Size(503, 205);
            this.Controls.Add(this._ckbschedule);
            this.Controls.Add(this._txtRETC);
            this.Controls.Add(this._rdoRETC);
            this.Controls.Add(this._rdoREFIS);
            this.Controls.Add(this._rdoRERPU);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._cbMinute);
            this.Controls.Add(this._bnCancel);
            this.Controls.Add(this._bnOK);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._cbCycle);
            this.Controls.Add(this._cbUpdateHour);
            this.Controls.Add(this._bnFind);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._txtSetupPath);
            this.Controls.Add(this._txtUpdateServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgradeSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "업데이트설정";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox _txtUpdateServer;
        private System.Windows.Forms.TextBox _txtSetupPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button _bnFind;
        private System.Windows.Forms.ComboBox _cbUpdateHour;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox _cbCycle;
        private System.Windows.Forms.Button _bnOK;
        private System.Windows.Forms.Button _bnCancel;
        private System.Windows.Forms.ComboBox _cbMinute;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox _txtRETC;
        private System.Windows.Forms.RadioButton _rdoRETC;
        private System.Windows.Forms.RadioButton _rdoREFIS;
        private System.Windows.Forms.RadioButton _rdoRERPU;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox _ckbschedule;
    }
}
