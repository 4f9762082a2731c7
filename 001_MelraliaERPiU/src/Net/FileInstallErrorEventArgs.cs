using System;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// Event data for FileInstallError. It carries the exception that stopped Install, so handlers
    /// can report the cause.
    /// </summary>
    public class FileInstallErrorEventArgs : EventArgs
    {
        private Exception _e;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="e"></param>
        public FileInstallErrorEventArgs(Exception e)
        {
            this._e = e;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// exception raised while installing a file
        /// </summary>
        public Exception Exception
        {
            get
            {
                return _e;
            }
        }

        #endregion
    }
}
