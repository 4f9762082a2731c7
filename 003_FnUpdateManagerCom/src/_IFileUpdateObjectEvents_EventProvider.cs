/*
 * Connects managed event handlers to a COM object's outgoing events through the standard
 * connection point mechanism. The provider receives the object as an IConnectionPointContainer,
 * and on the first handler it looks up a single connection point by a fixed interface id. Every
 * add creates a separate sink helper holding only that handler, advises it, and keeps its cookie
 * in a shared list. Every remove unadvises the first helper whose matching delegate equals the
 * handler, releasing the connection point once the list empties. All add, remove and Dispose calls
 * lock on the provider instance, so they run one at a time.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace FnUpdateManagerCom
{
    /// <summary>
    /// Every advised helper receives every callback from the COM object, but each one forwards only
    /// the event whose delegate was set when it was created.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IFileUpdateObjectEvents_SinkHelper : _IFileUpdateObjectEvents
    {
        /// <summary>
        /// Holds the cookie returned by Advise; Unadvise needs it to disconnect exactly this
        /// helper.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// A helper has at most one of these seven delegates set, and only the add method for that
        /// event sets it, so the other six stay null.
        /// </summary>
        public _IFileUpdateObjectEvents_foCanceledByTheUserEventHandler m_foCanceledByTheUserDelegate;
        public _IFileUpdateObjectEvents_foDownloadCompleteEventHandler m_foDownloadCompleteDelegate;
        public _IFileUpdateObjectEvents_foDownloadErrorEventHandler m_foDownloadErrorDelegate;
        public _IFileUpdateObjectEvents_foDownloadStatusEventHandler m_foDownloadStatusDelegate;
        public _IFileUpdateObjectEvents_foInstallCompleteEventHandler m_foInstallCompleteDelegate;
        public _IFileUpdateObjectEvents_foInstallErrorEventHandler m_foInstallErrorDelegate;
        public _IFileUpdateObjectEvents_foInstallStatusEventHandler m_foInstallStatusDelegate;
        /// <summary>
        /// Fires for every advised helper, but only helpers created by add_foCanceledByTheUser have
        /// a non-null delegate here; the others ignore the call.
        /// </summary>
        public void foCanceledByTheUser()
        {
            if (m_foCanceledByTheUserDelegate != null)
            {
                m_foCanceledByTheUserDelegate();
            }
        }
        public void foDownloadComplete()
        {
            if (m_foDownloadCompleteDelegate != null)
            {
                m_foDownloadCompleteDelegate();
            }
        }
        /// <summary>
        /// The error string from the COM object is passed to the handler unchanged.
        /// </summary>
        public void foDownloadError([In, MarshalAs(UnmanagedType.BStr)] string sError)
        {
            if (m_foDownloadErrorDelegate != null)
            {
                m_foDownloadErrorDelegate(sError);
            }
        }
        /// <summary>
        /// All seven callback values, including the unsigned byte and time counters, pass to the
        /// handler without conversion.
        /// </summary>
        public void foDownloadStatus([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName, [In] uint dwBytesReceived, [In] uint dwTotalBytesToReceive, [In] uint dwBytesPerSecond, [In] uint dwRemainTimeInSeconds, [In, MarshalAs(UnmanagedType.BStr)] string bstrStatusMessage, [In, MarshalAs(UnmanagedType.BStr)] string bstrServerResponceHeader)
        {
            if (m_foDownloadStatusDelegate != null)
            {
                m_foDownloadStatusDelegate(bstrFileName, dwBytesReceived, dwTotalBytesToReceive, dwBytesPerSecond, dwRemainTimeInSeconds, bstrStatusMessage, bstrServerResponceHeader);
            }
        }
        public void foInstallComplete()
        {
            if (m_foInstallCompleteDelegate != null)
            {
                m_foInstallCompleteDelegate();
            }
        }
        public void foInstallError([In, MarshalAs(UnmanagedType.BStr)] string sError)
        {
            if (m_foInstallErrorDelegate != null)
            {
                m_foInstallErrorDelegate(sError);
            }
        }
        /// <summary>
        /// The description and the two 16-bit counts go to the handler as received.
        /// </summary>
        public void foInstallStatus([In, MarshalAs(UnmanagedType.BStr)] string bstrDescription, [In] ushort wInstallCountCompleted, [In] ushort wInstallCountNeeded)
        {
            if (m_foInstallStatusDelegate != null)
            {
                m_foInstallStatusDelegate(bstrDescription, wInstallCountCompleted, wInstallCountNeeded);
            }
        }
        /// <summary>
        /// The constructor is internal, so only code in this assembly creates helpers. The explicit
        /// zero and null values are the same as the field defaults.
        /// </summary>
        internal _IFileUpdateObjectEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_foCanceledByTheUserDelegate = null;
            m_foDownloadCompleteDelegate = null;
            m_foDownloadErrorDelegate = null;
            m_foDownloadStatusDelegate = null;
            m_foInstallCompleteDelegate = null;
            m_foInstallErrorDelegate = null;
            m_foInstallStatusDelegate = null;
        }
    }

    /// <summary>
    /// Serves as the event provider for the COM class's events, translating each handler add or
    /// remove into Advise or Unadvise on one shared connection point.
    /// </summary>
    internal sealed class _IFileUpdateObjectEvents_EventProvider : _IFileUpdateObjectEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and used only by Init to look up the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per added handler. It is null exactly while m_ConnectionPoint is
        /// null, because Init creates both and every release path clears both.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Init runs only while m_ConnectionPoint is null. FindConnectionPoint reports a failing
        /// HRESULT as an exception, which leaves m_ConnectionPoint null, so a later add tries Init
        /// again.
        /// </summary>
        void Init()
        {
            IConnectionPoint pCP = null;
            Guid riid = new Guid(new byte[] { 12, 184, 114, 86, 102, 0x8f, 0xdd, 0x4c, 0x94, 0xdd, 0xa5, 0x42, 0xb9, 40, 0x36, 0xf2 });
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out pCP);
            m_ConnectionPoint = (IConnectionPoint)pCP;
            // Starts a new empty list, which is valid because any earlier list was nulled together
            // with the connection point.
            m_aEventSinkHelpers = new ArrayList();
        }
        
        public void add_foCanceledByTheUser(_IFileUpdateObjectEvents_foCanceledByTheUserEventHandler handler)
        {
            // Taking the lock on this serializes every add, remove and Dispose on this provider,
            // so the lazy Init and the list edits cannot interleave.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                // Every add makes a new helper, even for a handler that is already attached.
                // Adding the same handler twice therefore gives two helpers, the handler runs
                // twice per event, and two removes are needed to detach it.
                _IFileUpdateObjectEvents_SinkHelper helper = new _IFileUpdateObjectEvents_SinkHelper();
                int pdwCookie = 0;
                // If Advise throws, the helper is never stored and the list is unchanged. Until
                // the delegate is assigned below, callbacks that reach this helper find a null
                // delegate and do nothing.
                m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_foCanceledByTheUserDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first matching helper. A handler that is not found, or a call made
        /// before any add or after Dispose, changes nothing.
        /// </summary>
        public void remove_foCanceledByTheUser(_IFileUpdateObjectEvents_foCanceledByTheUserEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    // The count is read before the loop, but the loop breaks right after RemoveAt,
                    // so the shortened list is never indexed with the old count.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IFileUpdateObjectEvents_SinkHelper helper = (_IFileUpdateObjectEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate Equals compares target and method, so an equal delegate built
                        // separately still matches; helpers for other events fail the null check
                        // and are skipped.
                        if ((helper.m_foCanceledByTheUserDelegate != null) && helper.m_foCanceledByTheUserDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // A count of 1 means the removed helper was the only one, so releasing
                            // the connection point and nulling both fields returns the provider to
                            // its initial state. Example: with one DownloadComplete and one
                            // DownloadError helper, removing the error handler sees count 2 and
                            // keeps the connection, and removing the complete handler then sees
                            // count 1 and releases it.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Follows the same lazy Init, Advise and record pattern as add_foCanceledByTheUser,
        /// storing the handler in the helper's download-complete slot.
        /// </summary>
        public void add_foDownloadComplete(_IFileUpdateObjectEvents_foDownloadCompleteEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IFileUpdateObjectEvents_SinkHelper helper = new _IFileUpdateObjectEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_foDownloadCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches only helpers whose download-complete delegate equals the handler. As in the
        /// other removes, the last removal releases the shared connection point.
        /// </summary>
        public void remove_foDownloadComplete(_IFileUpdateObjectEvents_foDownloadCompleteEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IFileUpdateObjectEvents_SinkHelper helper = (_IFileUpdateObjectEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_foDownloadCompleteDelegate != null) && helper.m_foDownloadCompleteDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates and advises a new helper whose only delegate is the download-error handler.
        /// </summary>
        public void add_foDownloadError(_IFileUpdateObjectEvents_foDownloadErrorEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IFileUpdateObjectEvents_SinkHelper helper = new _IFileUpdateObjectEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_foDownloadErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose download-error delegate equals the handler.
        /// </summary>
        public void remove_foDownloadError(_IFileUpdateObjectEvents_foDownloadErrorEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IFileUpdateObjectEvents_SinkHelper helper = (_IFileUpdateObjectEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // A helper created for a different event has a null download-error
                        // delegate, so the null check skips it before Equals is called.
                        if ((helper.m_foDownloadErrorDelegate != null) && helper.m_foDownloadErrorDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Each status handler gets its own advised helper, so every progress callback from the COM
        /// object reaches each of these handlers once.
        /// </summary>
        public void add_foDownloadStatus(_IFileUpdateObjectEvents_foDownloadStatusEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IFileUpdateObjectEvents_SinkHelper helper = new _IFileUpdateObjectEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_foDownloadStatusDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose download-status delegate equals the handler; the count
        /// check works as it does in the other removes.
        /// </summary>
        public void remove_foDownloadStatus(_IFileUpdateObjectEvents_foDownloadStatusEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IFileUpdateObjectEvents_SinkHelper helper = (_IFileUpdateObjectEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_foDownloadStatusDelegate != null) && helper.m_foDownloadStatusDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates and advises a new helper whose only delegate is the install-complete handler.
        /// </summary>
        public void add_foInstallComplete(_IFileUpdateObjectEvents_foInstallCompleteEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IFileUpdateObjectEvents_SinkHelper helper = new _IFileUpdateObjectEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_foInstallCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose install-complete delegate equals the handler.
        /// </summary>
        public void remove_foInstallComplete(_IFileUpdateObjectEvents_foInstallCompleteEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IFileUpdateObjectEvents_SinkHelper helper = (_IFileUpdateObjectEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_foInstallCompleteDelegate != null) && helper.m_foInstallCompleteDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates and advises a new helper whose only delegate is the install-error handler.
        /// </summary>
        public void add_foInstallError(_IFileUpdateObjectEvents_foInstallErrorEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IFileUpdateObjectEvents_SinkHelper helper = new _IFileUpdateObjectEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_foInstallErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose install-error delegate equals the handler.
        /// </summary>
        public void remove_foInstallError(_IFileUpdateObjectEvents_foInstallErrorEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IFileUpdateObjectEvents_SinkHelper helper = (_IFileUpdateObjectEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_foInstallErrorDelegate != null) && helper.m_foInstallErrorDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates and advises a new helper whose only delegate is the install-status handler.
        /// </summary>
        public void add_foInstallStatus(_IFileUpdateObjectEvents_foInstallStatusEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IFileUpdateObjectEvents_SinkHelper helper = new _IFileUpdateObjectEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_foInstallStatusDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose install-status delegate equals the handler; emptying the
        /// list releases the connection point as in every remove.
        /// </summary>
        public void remove_foInstallStatus(_IFileUpdateObjectEvents_foInstallStatusEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IFileUpdateObjectEvents_SinkHelper helper = (_IFileUpdateObjectEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_foInstallStatusDelegate != null) && helper.m_foInstallStatusDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// No connection is made here; Init defers that to the first add. The cast fails with an
        /// exception if the object does not expose IConnectionPointContainer.
        /// </summary>
        public _IFileUpdateObjectEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
            return;
        }

        /// <summary>
        /// Every sink still advised is disconnected and the connection point released, as the
        /// last remove does; the next add calls Init again.
        /// </summary>
        public void Dispose()
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    // The list is never null on this path, because it is created and cleared
                    // together with m_ConnectionPoint.
                    foreach (_IFileUpdateObjectEvents_SinkHelper helper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
            GC.SuppressFinalize(this);
            return;
        }

        /// <summary>
        /// C# does not accept the add_/remove_ methods above as event accessors, so each event is
        /// implemented explicitly and forwards to them.
        /// </summary>
        event _IFileUpdateObjectEvents_foCanceledByTheUserEventHandler _IFileUpdateObjectEvents_Event.foCanceledByTheUser { add { add_foCanceledByTheUser(value); } remove { remove_foCanceledByTheUser(value); } }
        event _IFileUpdateObjectEvents_foDownloadCompleteEventHandler _IFileUpdateObjectEvents_Event.foDownloadComplete { add { add_foDownloadComplete(value); } remove { remove_foDownloadComplete(value); } }
        event _IFileUpdateObjectEvents_foDownloadErrorEventHandler _IFileUpdateObjectEvents_Event.foDownloadError { add { add_foDownloadError(value); } remove { remove_foDownloadError(value); } }
        /// <summary>
        /// Through this interface, subscribing to the status event with += reaches
        /// add_foDownloadStatus, and each subscription adds one helper.
        /// </summary>
        event _IFileUpdateObjectEvents_foDownloadStatusEventHandler _IFileUpdateObjectEvents_Event.foDownloadStatus { add { add_foDownloadStatus(value); } remove { remove_foDownloadStatus(value); } }
        event _IFileUpdateObjectEvents_foInstallCompleteEventHandler _IFileUpdateObjectEvents_Event.foInstallComplete { add { add_foInstallComplete(value); } remove { remove_foInstallComplete(value); } }
        event _IFileUpdateObjectEvents_foInstallErrorEventHandler _IFileUpdateObjectEvents_Event.foInstallError { add { add_foInstallError(value); } remove { remove_foInstallError(value); } }
        event _IFileUpdateObjectEvents_foInstallStatusEventHandler _IFileUpdateObjectEvents_Event.foInstallStatus { add { add_foInstallStatus(value); } remove { remove_foInstallStatus(value); } }

    }
}
