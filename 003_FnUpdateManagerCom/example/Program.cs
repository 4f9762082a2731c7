using System;
using System.Runtime.CompilerServices;
using System.Threading;
using FnUpdateManagerCom;

namespace FnUpdateExample
{
    /// <summary>
    /// Drives the FnUpdateManager COM component: create, add a module, check, then download and
    /// install while printing every event.
    /// </summary>
    internal static class Program
    {
        /// <param name="args">args[0]: update server URL, args[1]: install folder</param>
        [STAThread]
        private static int Main(string[] args)
        {
            string serverUrl = args.Length > 0 ? args[0] : "http://127.0.0.1/update/";
            string installPath = args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory;

            CFileUpdateObjectClass updater;
            try
            {
                updater = Create();
            }
            catch (Exception ex)
            {
                // Unregistered class on Windows (COMException 0x80040154), or no COM at all on Mono.
                Console.Error.WriteLine("The FnUpdateManager COM component is not registered or COM is not available here: "
                    + ex.GetType().Name + ": " + ex.Message);
                return 1;
            }

            // WaitOne on an STA thread pumps COM messages, so events raised on this thread arrive.
            ManualResetEvent done = new ManualResetEvent(false);
            updater.foCanceledByTheUser += () => { Console.WriteLine("canceled by the user"); done.Set(); };
            updater.foDownloadComplete += () => Console.WriteLine("download complete");
            updater.foDownloadError += message => { Console.WriteLine("download error: " + message); done.Set(); };
            updater.foDownloadStatus += (file, received, total, perSecond, remain, status, header) =>
                Console.WriteLine("download " + file + " " + received + "/" + total + " " + status);
            updater.foInstallComplete += () => { Console.WriteLine("install complete"); done.Set(); };
            updater.foInstallError += message => { Console.WriteLine("install error: " + message); done.Set(); };
            updater.foInstallStatus += (file, installed, total) => Console.WriteLine("install " + file + " " + installed + "/" + total);

            updater.foCreate2(serverUrl, installPath);
            updater.foAddModule("Human");
            Console.WriteLine("foCheckUpdate: " + updater.foCheckUpdate());
            updater.foStartDownload2(true);
            Console.WriteLine(done.WaitOne(TimeSpan.FromMinutes(10)) ? "finished" : "timed out");
            return 0;
        }

        /// <summary>
        /// Kept out of Main so a failure to load or create the COM class is thrown inside Main's try.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CFileUpdateObjectClass Create()
        {
            return new CFileUpdateObjectClass();
        }
    }
}
