/*
 * Starts the main form the way the program does and checks what the first start produces: the
 * window title, the visible trace window, the default schedule time, the licence refusal in the
 * status bar, the start line in the log file and the start-up requests to the update server. The
 * log file is deleted and the server record's length is noted first, so only output from this
 * start is examined.
 */
using System;
using System.Windows.Forms;
using Melralia.ERPiU.Log;
using Melralia.ERPiU.Net;
using Xunit;

namespace ERPiU.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_OpensMainAndTraceWindow_ShowsLicenceRefusal_SendsStartEvent()
        {
            SettingVariable s = TestEnv.ResetSettings();
            s.CertificateCode = "1234567890";
            System.IO.File.Delete(LogWriter.FilePath);
            int start = TestEnv.Update.Record.Length;
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                Ui.Run(() =>
                {
                    Assert.Equal("ERPiU Upgrade", form.Text);
                    Assert.True(Ui.Get<TraceWindow>(form, "_traceWindow").Visible);
                    Assert.Equal("02:00", s.TIME);
                    Assert.Equal(DDMSInfoMessage("NONE"), Ui.Get<ToolStripStatusLabel>(form, "_tsMessage").Text);
                });
                Assert.Contains("프로그램 구동됨", System.IO.File.ReadAllText(LogWriter.FilePath));
                string record = TestEnv.Update.Record.Substring(start);
                Assert.Contains("InsertReadyLog", record);
                Assert.Contains("UpdateServerInfo", record);
            }
            finally
            {
                Forms.Close(form);
            }
        }

        static string DDMSInfoMessage(string code)
        {
            // GetErrorMessage is fetched by reflection from the program's assembly and called with
            // the code.
            return (string)typeof(ERPU_Upgrade).Assembly.GetType("Melralia.ERPiU.DDMS.DDMSInfo").GetMethod("GetErrorMessage").Invoke(null, new object[] { code });
        }
    }
}
