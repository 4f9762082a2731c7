/*
 * Provides a log window holding a read-only rich text box, and a writer that appends coloured
 * lines to that box. The form creates its TraceWriter only after the designer code has built the
 * box, and hands it out through Writer. When the user closes the window it is only hidden, so the
 * form and its accumulated text live on until the application disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melralia.ERPiU.Log
{
    /// <summary>
    /// 메인창 옆에 뜨는 로그 창. 닫기 버튼은 창을 숨긴다 (메뉴가 Visible을 토글한다).
    /// </summary>
    public class TraceWindow : Form
    {
        private RichTextBox _txtLog;
        private TraceWriter _writer;
        private System.ComponentModel.IContainer components = null;

        public TraceWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because before that call _txtLog is still null.
            _writer = new TraceWriter(_txtLog);
        }

        /// <summary>
        /// 로그를 쓰는 객체
        /// </summary>
        public TraceWriter Writer
        {
            get { return _writer; }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only user-initiated closes are cancelled; application exit or Windows shutdown close
            // the form normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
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
            this._txtLog = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // _txtLog
            // 
            this._txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtLog.Name = "_txtLog";
            this._txtLog.ReadOnly = true;
            this._txtLog.BackColor = System.Drawing.Color.White;
            this._txtLog.TabIndex = 0;
            // 
            // TraceWindow
            // 
            this.ClientSize = new System.Drawing.Size(400, 500);
            this.Controls.Add(this._txtLog);
            this.Name = "TraceWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TraceWindow";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }

    /// <summary>
    /// TraceWindow의 RichTextBox에 한줄씩 쓴다.
    /// </summary>
    public class TraceWriter
    {
        private RichTextBox _box;

        public TraceWriter(RichTextBox box)
        {
            _box = box;
        }

        /// <summary>
        /// The shorter overloads all funnel into the four-argument Write; black with no time is the
        /// default.
        /// </summary>
        public void Write(string log)
        {
            Write(log, Color.Black, false);
        }

        public void Write(string log, Color color)
        {
            Write(log, color, false);
        }

        /// <summary>
        /// This is the only overload that adds a time. For example, Write("DB", "ok", Color.Red)
        /// appends "12:30:05 [DB] ok" in red.
        /// </summary>
        public void Write(string title, string value, Color textColor)
        {
            Write(string.Format("[{0}] {1}", title, value), textColor, true);
        }

        /// <summary>
        /// Works on the control directly, so it must be called on the thread that owns the window.
        /// </summary>
        public void Write(string value, Color textColor, bool writeTime)
        {
            if (writeTime)
                value = string.Format("{0:HH:mm:ss} {1}", DateTime.Now, value);

            // Placing an empty selection at the end makes SelectionColor apply only to the
            // appended text, leaving the colours of earlier lines untouched.
            _box.SelectionStart = _box.TextLength;
            _box.SelectionLength = 0;
            _box.SelectionColor = textColor;
            _box.AppendText(value + Environment.NewLine);
            // Keeps the newest line in view.
            _box.ScrollToCaret();
        }
    }
}
