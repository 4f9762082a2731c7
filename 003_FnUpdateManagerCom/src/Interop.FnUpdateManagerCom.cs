/*
 * Declares the managed interop surface for a COM update component, with no logic of its own. A
 * caller creates the object through the CFileUpdateObject interface, calls the IFileUpdateObject
 * methods on it, and subscribes to its events on that same reference. The runtime routes each
 * event from the component's _IFileUpdateObjectEvents callbacks to the matching delegate type.
 * Module lists come back as safe arrays of ModuleInfo records.
 */
namespace FnUpdateManagerCom
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The flags 4160 combine FDual and FDispatchable, and no InterfaceType attribute is set, so
    /// the interface is treated as dual. Each DispId must match the component's type library. The
    /// numbers have gaps (11 to 15, 21 to 24), so members cannot be renumbered sequentially without
    /// breaking late-bound calls.
    /// </summary>
    [TypeLibTypeAttribute(((short)(4160)))]
    [GuidAttribute("E37E1A42-B362-4F87-9F9E-A0E203D63258")]
    [ComImportAttribute()]
    public interface IFileUpdateObject
    {
        
        /// <summary>
        /// The interop layer marshals each string parameter marked BStr as a COM BSTR. The
        /// component takes the BSTR as input only.
        /// </summary>
        [DispIdAttribute(1)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foAddModule([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrModuleName);
        
        /// <summary>
        /// The int result passes through without interpretation. Callers must follow the
        /// component's own meaning for its values.
        /// </summary>
        [DispIdAttribute(2)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        int foCheckUpdate();
        
        [DispIdAttribute(3)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foCreate([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrServerURL);
        
        /// <summary>
        /// This overload differs from foCreate only by adding an install path.
        /// </summary>
        [DispIdAttribute(4)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foCreate2([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrServerURL, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrUserInstallPath);
        
        [DispIdAttribute(5)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foInstall();
        
        [DispIdAttribute(6)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foInstallAsync();
        
        [DispIdAttribute(7)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foRemoveModule([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrModuleName);
        
        [DispIdAttribute(8)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foRemoveAllModule();
        
        [DispIdAttribute(9)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foStartDownload();
        
        /// <summary>
        /// With no MarshalAs attribute, a bool on a COM interface method marshals as VARIANT_BOOL,
        /// so true crosses as -1 rather than 1.
        /// </summary>
        [DispIdAttribute(10)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foStartDownload2([InAttribute()] bool bInstallAfterDownload);
        
        [DispIdAttribute(11)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foStopDownload();
        
        /// <summary>
        /// The list comes back as a SAFEARRAY of VT_RECORD elements described by the given struct
        /// type. It arrives typed as System.Array, so callers must cast each element to that
        /// struct.
        /// </summary>
        [DispIdAttribute(15)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foGetUpdateFileList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(FileInfo))] out System.Array FileInfoList);
        
        /// <summary>
        /// Each element unmarshals into a ModuleInfo, so the module name is read from szModuleName.
        /// </summary>
        [DispIdAttribute(16)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foGetModuleList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(ModuleInfo))] out System.Array ModuleList);
        
        [DispIdAttribute(17)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foGetDownFileList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(DownFileInfo))] out System.Array DownFileList);
        
        [DispIdAttribute(18)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foDownloadFile([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrSrcURLFilePath, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrDstPath, [InAttribute()] bool bArchive);
        
        [DispIdAttribute(19)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foCreate3();
        
        [DispIdAttribute(20)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void InstallFile([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrFullPathFileName);
        
        [DispIdAttribute(21)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foClearDownloadedArchiveFile();
        
        /// <summary>
        /// The bool return uses VARIANT_BOOL marshaling, as the bool parameter of foStartDownload2
        /// does.
        /// </summary>
        [DispIdAttribute(24)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        bool foAddPrivateCheckFileGroup([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrFileGroupName);
    }
    
    /// <summary>
    /// Record marshaling locates the struct's layout by this GUID, so the GUID must match the
    /// component's record definition. Sequential layout with Pack=4 must also match it, or fields
    /// read from the wrong offsets.
    /// </summary>
    [GuidAttribute("444D553D-19E8-4B5F-BE88-D901BDE4ACAE")]
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct ModuleInfo
    {
        /// <summary>
        /// The field holds a BSTR pointer in native memory, and marshaling copies it into a managed
        /// string.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string szModuleName;
    }
    
    /// <summary>
    /// InterfaceType 2 makes this a pure dispinterface, so the component calls these sinks through
    /// IDispatch::Invoke by DispId. The names do not take part in the call.
    /// </summary>
    [GuidAttribute("5672B80C-8F66-4CDD-94DD-A542B92836F2")]
    [TypeLibTypeAttribute(((short)(4096)))]
    [ComImportAttribute()]
    [InterfaceTypeAttribute(((short)(2)))]
    public interface _IFileUpdateObjectEvents
    {
        
        [DispIdAttribute(1)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foCanceledByTheUser();
        
        [DispIdAttribute(2)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foDownloadComplete();
        
        [DispIdAttribute(3)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foDownloadError([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrMessage);
        
        /// <summary>
        /// Progress arrives as raw counters, and the sizes arrive as preformatted strings. A
        /// handler that wants a percentage computes it itself: ulCurrentProgress 50 against
        /// ulMaxProgress 200 gives 50 * 100 / 200 = 25. A handler must check for ulMaxProgress of
        /// zero before dividing.
        /// </summary>
        [DispIdAttribute(4)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foDownloadStatus([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrFileName, [InAttribute()] uint ulCurrentProgress, [InAttribute()] uint ulMaxProgress, [InAttribute()] uint ulDownloadedFileCount, [InAttribute()] uint ulTotalFileCount, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrDownloadedSize, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrTotalSize);
        
        [DispIdAttribute(5)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foInstallComplete();
        
        [DispIdAttribute(6)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foInstallError([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrMessage);
        
        /// <summary>
        /// Both counts are ushort, so they range from 0 to 65535.
        /// </summary>
        [DispIdAttribute(7)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void foInstallStatus([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrFileName, [InAttribute()] ushort usInstalledCount, [InAttribute()] ushort usTotalCount);
    }
    
    /// <summary>
    /// Each delegate repeats the parameter list and marshaling of its sink method. A handler's
    /// signature must match exactly for the event provider to forward the call. ComVisible(false)
    /// keeps the delegates out of any exported type library.
    /// </summary>
    [ComVisibleAttribute(false)]
    public delegate void _IFileUpdateObjectEvents_foCanceledByTheUserEventHandler();
    
    [ComVisibleAttribute(false)]
    public delegate void _IFileUpdateObjectEvents_foDownloadCompleteEventHandler();
    
    [ComVisibleAttribute(false)]
    public delegate void _IFileUpdateObjectEvents_foInstallCompleteEventHandler();
    
    [ComVisibleAttribute(false)]
    public delegate void _IFileUpdateObjectEvents_foDownloadErrorEventHandler([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrMessage);
    
    /// <summary>
    /// The parameter order matches foDownloadStatus on the source interface.
    /// </summary>
    [ComVisibleAttribute(false)]
    public delegate void _IFileUpdateObjectEvents_foDownloadStatusEventHandler([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrFileName, [InAttribute()] uint ulCurrentProgress, [InAttribute()] uint ulMaxProgress, [InAttribute()] uint ulDownloadedFileCount, [InAttribute()] uint ulTotalFileCount, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrDownloadedSize, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrTotalSize);
    
    [ComVisibleAttribute(false)]
    public delegate void _IFileUpdateObjectEvents_foInstallErrorEventHandler([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrMessage);
    
    [ComVisibleAttribute(false)]
    public delegate void _IFileUpdateObjectEvents_foInstallStatusEventHandler([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string bstrFileName, [InAttribute()] ushort usInstalledCount, [InAttribute()] ushort usTotalCount);
    
    /// <summary>
    /// Managed view of the _IFileUpdateObjectEvents source interface. ComEventInterface names the
    /// provider the runtime creates on the first subscription; 16 hides the interface from type
    /// library browsers.
    /// </summary>
    [ComEventInterfaceAttribute(typeof(_IFileUpdateObjectEvents), typeof(_IFileUpdateObjectEvents_EventProvider))]
    [TypeLibTypeAttribute(((short)(16)))]
    [ComVisibleAttribute(false)]
    public interface _IFileUpdateObjectEvents_Event
    {
        
        /// <summary>
        /// Each event name matches a sink method name on _IFileUpdateObjectEvents, which pairs
        /// every event with its dispatched callback.
        /// </summary>
        event _IFileUpdateObjectEvents_foCanceledByTheUserEventHandler foCanceledByTheUser;
        
        event _IFileUpdateObjectEvents_foDownloadCompleteEventHandler foDownloadComplete;
        
        event _IFileUpdateObjectEvents_foDownloadErrorEventHandler foDownloadError;
        
        /// <summary>
        /// Subscribers receive the same seven arguments the component passes to foDownloadStatus.
        /// </summary>
        event _IFileUpdateObjectEvents_foDownloadStatusEventHandler foDownloadStatus;
        
        event _IFileUpdateObjectEvents_foInstallCompleteEventHandler foInstallComplete;
        
        event _IFileUpdateObjectEvents_foInstallErrorEventHandler foInstallError;
        
        /// <summary>
        /// The two counts arrive as ushort, so the same 0 to 65535 range applies in handlers.
        /// </summary>
        event _IFileUpdateObjectEvents_foInstallStatusEventHandler foInstallStatus;
    }
    
    /// <summary>
    /// Shares the GUID of IFileUpdateObject. CoClass lets "new CFileUpdateObject()" create
    /// CFileUpdateObjectClass, and the result carries both the methods and the events.
    /// </summary>
    [GuidAttribute("E37E1A42-B362-4F87-9F9E-A0E203D63258")]
    [ComImportAttribute()]
    [CoClassAttribute(typeof(CFileUpdateObjectClass))]
    public interface CFileUpdateObject : IFileUpdateObject, _IFileUpdateObjectEvents_Event
    {
    }
}
