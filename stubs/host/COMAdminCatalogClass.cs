// Stand-in for the COM+ catalog (COMAdmin.COMAdminCatalogClass), which exists only on Windows.
// It connects to nothing and starts or stops no application.
using System;

namespace Melralia.ERPiU.InteropServices
{
    /// <summary>
    /// COM+ 카탈로그 대신 (동작 없음)
    /// </summary>
    public class COMAdminCatalogClass
    {
        public object Connect(string machineName)
        {
            return null;
        }

        public void StartApplication(string applicationName)
        {
        }

        public void ShutdownApplication(string applicationName)
        {
        }
    }
}
