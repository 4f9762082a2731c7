/*
 * Gathers OS facts into static properties for reporting to the update service: version, service
 * pack, caption, bitness and UI language LCID. When the Visual Basic ComputerInfo class works, it
 * also records physical memory and the full OS name.
 */
using System;
using System.Globalization;
using Microsoft.VisualBasic.Devices;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// 업데이트 서비스로 보내는 서버 OS 정보. 읽지 못한 값은 비워두고 예외를 던지지 않는다.
    /// </summary>
    public static class OSInfomation
    {
        public static bool IsInit { get; private set; }
        public static ulong MemorySize { get; private set; }
        public static int OSLang { get; private set; }
        public static string Version { get; private set; }
        public static string CSD_VERSION { get; private set; }
        public static string Caption { get; private set; }
        public static bool Is64Bit { get; private set; }

        public static void CreateInstance()
        {
            try
            {
                // Values are assigned in order. If a step fails partway, earlier values stay set
                // while IsInit becomes false.
                Version = Environment.OSVersion.Version.ToString();
                CSD_VERSION = Environment.OSVersion.ServicePack;
                Caption = Environment.OSVersion.VersionString;
                Is64Bit = Environment.Is64BitOperatingSystem;
                OSLang = CultureInfo.InstalledUICulture.LCID;
                try
                {
                    // Failures here are swallowed separately. MemorySize stays at its previous
                    // value, 0 on the first call, and Caption keeps the VersionString text, yet
                    // IsInit still becomes true.
                    ComputerInfo info = new ComputerInfo();
                    MemorySize = info.TotalPhysicalMemory;
                    Caption = info.OSFullName;
                }
                catch
                { //Ignore
                }
                IsInit = true;
            }
            catch
            {
                IsInit = false;
            }
        }
    }
}
