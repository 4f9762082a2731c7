/*
 * Appends timestamped lines to ERPU_Upgrade.log in the application base directory, creating the
 * file if it is missing.
 */
using System;
using System.IO;

namespace Melralia.ERPiU.Log
{
    /// <summary>
    /// 프로그램 폴더의 로그파일(ERPU_Upgrade.log)에 시간과 함께 한줄씩 남긴다.
    /// </summary>
    public static class LogWriter
    {
        /// <summary>
        /// Serializes writers inside this process so concurrent lines don't interleave; it does not
        /// coordinate with other processes.
        /// </summary>
        private static readonly object _lock = new object();

        public static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ERPU_Upgrade.log"); }
        }

        public static void Writer(string text)
        {
            lock (_lock)
            {
                File.AppendAllText(FilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
            }
        }
    }
}
