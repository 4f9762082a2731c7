/*
 * Manages COM+ applications on the local machine through one shared admin catalog, and installs
 * assemblies by launching a tool from the download folder's bin directory. The static constructor
 * connects the catalog and builds the component path list before any member runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melralia.ERPiU.Net;

namespace Melralia.ERPiU.InteropServices
{
    public class COMPlusHelper
    {
        private static COMAdminCatalogClass _catalog;
        private static List<string> _complusList;

        static COMPlusHelper()
        {
            _catalog = new COMAdminCatalogClass();
            _catalog.Connect(Environment.MachineName);

            string bin = string.Format("{0}\\bin\\", SettingVariable.Instance.DownPath);
            
            string[] list = { "coParameter.dll", "DzDbAgent.dll", "ComBase.dll", "Common_TX.dll", "Common_NTX.dll" };

            _complusList = new List<string>();
            foreach (string item in list)
            {
                // Each path is lowercased, so comparisons against this list only match lowercase
                // input.
                string item2 = string.Format("{0}\\{1}", bin, item).ToLower();

                _complusList.Add(item2);
            }
        }

        public static void StartApplication(string applicationName)
        {
            if (_catalog != null)
                _catalog.StartApplication(applicationName);
        }

        public static void ShutdownApplication(string applicationName)
        {
            if (_catalog != null)
                _catalog.ShutdownApplication(applicationName);
        }

        public static void RunGactutil(string name, bool Is64BitOS = false)
        {
            string gactusil = string.Format("{0}\\bin\\gactuil.exe", SettingVariable.Instance.DownPath);
            string dll = string.Format("{0}\\bin\\{1}", SettingVariable.Instance.DownPath, name);

            // Quoting keeps a DLL path containing spaces as one argument.
            ProcessStartInfo info = new ProcessStartInfo(gactusil, "-i \"" + dll + "\"");
            info.UseShellExecute = false;
            // The tool isn't awaited, so it may still be running when this returns.
            using (Process cmd = new Process())
            {
                cmd.StartInfo = info;
                cmd.Start();
            }
        }

        public static List<string> COMPlusList
        {
            // Returns the shared list itself, so caller changes are seen everywhere.
            get { return _complusList; }
        }
    }
}
