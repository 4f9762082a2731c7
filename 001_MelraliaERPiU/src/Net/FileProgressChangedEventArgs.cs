/*
 * Declares delegate types and event-argument classes for reporting download and install progress.
 * It also declares four log delegates whose signatures mirror the TraceWriter.Write overloads.
 * Both argument classes are read-only after construction.
 */
using System;
using System.Drawing;

namespace Melralia.ERPiU.Net
{
    #region Delegates

    public delegate void FileDownloadProgressChangedEventHandler(object sender, FileDownloadProgressChangedEventArgs e);
    public delegate void FileDownloadErrorEventHandler(object sender, FileDownloadErrorEventArgs e);
    public delegate void FileInstallProgressChangedEventHandler(object sender, FileInstallProgressChangedEventArgs e);
    public delegate void FileInstallErrorEventHandler(object sender, FileInstallErrorEventArgs e);

    // TraceWindow.Writer.Write 의 네가지 형태
    public delegate void LogWrite1(string log);
    /// <summary>
    /// Each parameter list matches one Write overload exactly, so the matching TraceWriter method
    /// group converts to it.
    /// </summary>
    public delegate void LogWrite2(string log, Color color);
    public delegate void LogWrite3(string title, string value, Color textColor);
    public delegate void LogWrite4(string value, Color textColor, bool writeTime);

    #endregion

    /// <summary>
    /// 파일 다운로드 진행 정보
    /// </summary>
    public class FileDownloadProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Nothing is derived or validated here. Percent, the byte totals and the file counts are
        /// stored exactly as passed, so keeping them consistent is the raiser's job.
        /// </summary>
        public FileDownloadProgressChangedEventArgs(string fileName, long bytesReceived, long totalBytesToReceive, int downloadedFileCount, int totalFileCount, int percent)
        {
            FileName = fileName;
            BytesReceived = bytesReceived;
            TotalBytesToReceive = totalBytesToReceive;
            DownloadedFileCount = downloadedFileCount;
            TotalFileCount = totalFileCount;
            Percent = percent;
        }

        public string FileName { get; private set; }
        public long BytesReceived { get; private set; }
        public long TotalBytesToReceive { get; private set; }
        public int DownloadedFileCount { get; private set; }
        public int TotalFileCount { get; private set; }
        public int Percent { get; private set; }
    }

    /// <summary>
    /// 파일 설치 진행 정보
    /// </summary>
    public class FileInstallProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Stores raw counts only; a handler computes ratios such as 3 of 12 itself.
        /// </summary>
        public FileInstallProgressChangedEventArgs(string fileName, int installCount, int totalCount)
        {
            FileName = fileName;
            InstallCount = installCount;
            TotalCount = totalCount;
        }

        public string FileName { get; private set; }
        public int InstallCount { get; private set; }
        public int TotalCount { get; private set; }
    }
}
