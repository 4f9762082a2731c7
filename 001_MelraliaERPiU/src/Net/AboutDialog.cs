/*
 * Shows a fixed-size dialog with a banner image, three notice labels and a read-only release
 * history, and its OK button closes it. InitializeComponent builds and places the controls in the
 * constructor. The history text is filled in later, from OnShown, once the form is first
 * displayed. The form reads no data and returns none, so callers only show it and let it close.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// ERPiU Upgrade 정보 표시
    /// </summary>
    public class AboutDialog : Form
    {
        private Button _ok;
        private Label label17;
        private Label label18;
        private Label label19;
        private PictureBox pictureBox1;
        /// <summary>
        /// Borderless, read-only history box that starts empty and gets its whole text in OnShown.
        /// </summary>
        private RichTextBox _txtHistory;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ERPiU Upgrade 정보 표시
        /// </summary>
        public AboutDialog()
        {
            // Creates every child control and wires the OK button's Click to OnOkClick.
            // _txtHistory must exist before OnShown writes to it.
            InitializeComponent();                     
        }

        /// <summary>
        /// 폼이 화면에 표시될때 호출된다.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // Calling the base first raises Shown before the history is filled in.
            base.OnShown(e);
            // Builds the release history as one string, newest entry first, one entry per line.
            StringBuilder message = new StringBuilder();
            message.AppendLine("1.4.8.0(20160906) : WFP iU 배포 모듈 추가");
            message.AppendLine("1.4.7.5(20140701) : 리소스정보파일 변경될때만 생성하도록 수정");                        
            message.AppendLine("1.4.7.3(20140224) : Private Cloud 정보파일 생성 기능 추가");       
            message.AppendLine("1.4.7.2(20140121) : Enlist=false 옵션 추가");   
            message.AppendLine("1.4.7.1(20131015) : 데이타베이스 스크립트 버전관리 기능 추가");
            message.AppendLine("1.4.6.0(20130910) : 모듈정보 서버에서 가져오도록 변경");
            message.AppendLine("1.4.5.5(20130722) : 신규 제품에 따른 처리 추가");
            message.AppendLine("1.4.5.4(20130213) : 가이드 기능 추가");
            message.AppendLine("1.4.5.3(20120710) : 위젯및 새로운 모듈추가");
            message.AppendLine("1.4.4.3(20111123) : 압축파일 예외처리 강화");            
            message.AppendLine("1.4.4.3(20111122) : 인증 서버 변경 처리");
            message.AppendLine("1.4.4.2(20110920) : 일부 버그 수정");
            message.AppendLine("1.4.4.1(20110831) : 제품키 반영");
            message.AppendLine("1.4.4.0(20110816) : 신서버용 자동업데이트");
            message.AppendLine("1.4.3.6(20110813) : 신서버용 자동업데이트");
            message.AppendLine("1.4.3.6(20110813) : 접속정보 변경(서버변경)");
            message.AppendLine("1.4.3.5(20110729) : 스크립트 속도개선");
            message.AppendLine("1.4.3.4(20110720) : 로그기능 강화");
            message.AppendLine("1.4.3.3(20110630) : 저장방식 변경");
            message.AppendLine("1.4.3.1(20110614) : 업체전용,선 배포기능 내장");
            message.AppendLine("1.4.2.2(20110529) : 업데이트 파일 정보 생성기능 추가");
            message.AppendLine("1.4.2.1(20110520) : COM+ 등록기능 추가");
            message.AppendLine("1.4.2.0(20110501) : 로그기능 강화, Window Service 기능 추가");            
            message.AppendLine("1.4.1.1(20110111) : MS-SQL 스크립트 실행중에러날경우 롤백기능 추가");
            message.AppendLine("1.4.1.0(20110110) : 윈도우서비스기능추가로 서비스 제어기능추가");
            message.AppendLine("1.4.0.4(20110102) : 일부잘못된파일 읽을때 발생하는 에러수정");
            message.AppendLine("1.4.0.3(20101223) : ORACLE 스크립트 실행 속도 향상");
            message.AppendLine("1.4.0.2(20101217) : ORACLE 일부 DB스크립트 실행시 에러는 현상 수정");
            message.AppendLine("1.4.0.1(20101216) : DB스크립트 에러보고 기능 향상");
            message.AppendLine("1.3.2.0(20100813) : SQL Server 스크립트 실행 기능향상");
            message.AppendLine("1.3.1.0(20100713) : 긴급업데이트 추가");
            message.AppendLine("1.3.0.5(20100706) : 제품 모듈 추가");            
            message.AppendLine("1.3.0.4(20100629) : 파일 압축 효율 향상");
            message.AppendLine("1.3.0.3(20100610) : 신규 모듈 반영");
            message.AppendLine("1.3.0.0(20100501) : 프로시져 모듈별 분리, 로컬 저장기능 추가");
            // The last entry uses Append instead of AppendLine, so the text has no trailing line
            // break and the box shows no empty final line.
            message.Append("1.2.2.1(20091224) : 프록시사용시 업데이트 안되던 문제 수정");                        

            // One assignment replaces the box's whole content, and the ReadOnly flag set in
            // InitializeComponent stops the user from editing it.
            _txtHistory.Text = message.ToString();
        }

        /// <summary>
        /// 확인 버튼 클릭시 호출된다.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            // Closing is the button's only effect, since nothing is read back from this form.
            Close();
        }
        #region Windows Form Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch is skipped and
            // base.Dispose disposes the child controls through the Controls collection.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this._ok = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._txtHistory = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _ok
            // 
            this._ok.Location = new System.Drawing.Point(454, 318);
            this._ok.Name = "_ok";
            this._ok.Size = new System.Drawing.Size(75, 30);
            this._ok.TabIndex = 4;
            this._ok.Text = "확인";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this.OnOkClick);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(2, 277);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(481, 12);
            this.label17.TabIndex = 1;
            this.label17.Text = "* 본 프로그램은 (주)예시소프트 패키지 배포를 위해 만들어졌으며 무단사용을 금합니다.";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(2, 327);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(285, 12);
            this.label18.TabIndex = 3;
            this.label18.Text = "All Program content is property of EXAMPLESOFT.";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(2, 300);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(189, 12);
            this.label19.TabIndex = 2;
            this.label19.Text = "Copyright(c) by EXAMPLESOFT. ";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(4, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(525, 151);
            this.pictureBox1.TabIndex = 33;
            this.pictureBox1.TabStop = false;
            // 
            // _txtHistory
            // 
            this._txtHistory.BackColor = System.Drawing.Color.White;
            this._txtHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txtHistory.Location = new System.Drawing.Point(4, 158);
            this._txtHistory.Name = "_txtHistory";
            this._txtHistory.ReadOnly = true;
            this._txtHistory.Size = new System.Drawing.Size(525, 113);
            this._txtHistory.TabIndex = 34;
            this._txtHistory.Text = "";
            // 
            // AboutDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(534, 354);
            this.Controls.Add(this._txtHistory);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label19);
            this.Controls.Add(this._ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ERPiU Upgrade 정보";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
