using System;
using System.Windows.Forms;
using Melralia.ERPiU.Net;
using Melralia.ERPiU.Net.ERPUUpdater;

namespace ERPiU.Tests
{
    /// <summary>Opens the main form as the program does, with its update service pointed at the stand-in.</summary>
    static class Forms
    {
        public static ERPU_Upgrade OpenMain()
        {
            return Ui.Run(() =>
            {
                ERPU_Upgrade f = new ERPU_Upgrade();
                Ui.Get<ERPUUpdateService>(f, "_updater").Url = TestEnv.Update.Url + "/ERPUUpdate2/ERPUUpdateService.asmx";
                f.Show();
                // The 1-second main timer runs the scheduled jobs (GetModule at :00:00, :10, :30, :50);
                // the scheduled-run test drives its tick itself.
                Ui.Get<Timer>(f, "_mainTimer").Stop();
                return f;
            });
        }

        public static void Close(ERPU_Upgrade form)
        {
            Ui.Run(() =>
            {
                form.GetType().GetField("_systemShutdown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, true);
                form.Close();
            });
        }
    }
}
