/*
 * Holds one file download's state as a read-only record: the wait handle to signal, the file name,
 * and its position Count out of Total. All four values are set once in the constructor.
 */
using System;
using System.Threading;

namespace Melralia.Deploy.Net
{
    /// <summary>
    /// 비동기 다운로드 한 건의 상태 (WebClient의 UserState로 넘겨진다)
    /// </summary>
    public class DownLoadInfo
    {
        public DownLoadInfo(EventWaitHandle eventWaitHandle, string fileName, int count, int total)
        {
            EventWaitHandle = eventWaitHandle;
            FileName = fileName;
            Count = count;
            Total = total;
        }

        public EventWaitHandle EventWaitHandle { get; private set; }
        public string FileName { get; private set; }
        public int Count { get; private set; }
        public int Total { get; private set; }
    }
}
