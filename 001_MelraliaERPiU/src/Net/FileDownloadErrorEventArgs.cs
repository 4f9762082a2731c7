/*
 * Carries the exception from a failed file download to event handlers, which read it through the
 * read-only Exception property.
 */
using System;

namespace Melralia.ERPiU.Net
{
    public class FileDownloadErrorEventArgs : EventArgs
    {
        private Exception _e = null;

        public FileDownloadErrorEventArgs(Exception e)
        {
            _e = e;
        }

        public Exception Exception
        {
            get { return _e; }
        }
    }
}
