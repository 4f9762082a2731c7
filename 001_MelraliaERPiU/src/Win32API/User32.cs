/*
 * Declares three user32.dll functions: register a window message id, broadcast a message and find
 * child windows. Calling them where user32.dll is absent throws DllNotFoundException.
 */
using System;
using System.Runtime.InteropServices;

namespace Melralia.ERPiU.Win32API
{
    /// <summary>
    /// user32.dll
    /// </summary>
    public static class User32
    {
        [DllImport("user32.dll")]
        public static extern int RegisterWindowMessage(string lpString);

        [DllImport("user32.dll")]
        public static extern int BroadcastSystemMessage(int dwFlags, ref int lpdwRecipients, int uiMessage, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
    }
}
