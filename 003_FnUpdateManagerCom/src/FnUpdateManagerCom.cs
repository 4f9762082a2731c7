/*
 * Declares a COM-imported class whose extern methods forward each call to a COM object, together
 * with two record structs that some of those methods return inside SAFEARRAYs. Creating the class
 * with new asks COM for the object registered under the class Guid, and the runtime dispatches
 * every InternalCall member to that object instead of to managed code. Events declared on the
 * class are connected through the events interface named in ComSourceInterfaces, so subscribing to
 * one attaches a sink to the COM object's connection point.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FnUpdateManagerCom
{
    /// <summary>
    /// Sequential layout with Pack = 4 makes the managed field order and alignment match the native
    /// record, and the Guid lets the marshaler find the record's type information when FileInfo
    /// values cross as VT_RECORD elements of a SAFEARRAY.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("40C29DA5-8519-469E-BBA9-2C8FC40E1B28")]
    public struct FileInfo
    {
        /// <summary>
        /// Marshals as a BSTR instead of an LPSTR or LPWSTR pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string szFileName;
        [MarshalAs(UnmanagedType.BStr)]
        public string szFilePath;
        public int dwFileSize;
    }

    /// <summary>
    /// The same layout rules as FileInfo apply, with four BSTR fields; foGetDownFileList returns
    /// these as VT_RECORD SAFEARRAY elements.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("AC4AAC6F-7E23-4A1B-AF6D-4FE946D1454B")]
    public struct DownFileInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string szSrcURL;
        [MarshalAs(UnmanagedType.BStr)]
        public string szDstFileName;
        [MarshalAs(UnmanagedType.BStr)]
        public string szDstFilePath;
        [MarshalAs(UnmanagedType.BStr)]
        public string szName;
    }

    /// <summary>
    /// The ComSourceInterfaces string separates interface names with nulls and ends with a double
    /// null, and FCanCreate marks the class as creatable through COM.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("FnUpdateManagerCom._IFileUpdateObjectEvents\0\0"), Guid("E7F5048A-15B9-4D62-8452-0DD5048883CD")]
    public class CFileUpdateObjectClass : IFileUpdateObject, CFileUpdateObject, _IFileUpdateObjectEvents_Event
    {
        /// <summary>
        /// The DispId values are the dispatch ids that late-bound callers use, so renumbering one
        /// breaks any such caller.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foAddModule([In, MarshalAs(UnmanagedType.BStr)] string bstrModuleName);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int foCheckUpdate();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foCreate([In, MarshalAs(UnmanagedType.BStr)] string bstrServerURL);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foCreate2([In, MarshalAs(UnmanagedType.BStr)] string bstrServerURL, [In, MarshalAs(UnmanagedType.BStr)] string bstrUserInstallPath);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foInstall();
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foInstallAsync();
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foRemoveModule([In, MarshalAs(UnmanagedType.BStr)] string bstrModuleName);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foRemoveAllModule();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foStartDownload();
        /// <summary>
        /// In COM interop a bool parameter marshals by default as VARIANT_BOOL.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foStartDownload2([In] bool bInstallAfterDownload);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foStopDownload();
        /// <summary>
        /// On return the out Array holds the SAFEARRAY's records as FileInfo elements, so callers
        /// cast each element to FileInfo.
        /// </summary>
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foGetUpdateFileList(
                    [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD, SafeArrayUserDefinedSubType = typeof(FileInfo)), Out]
                    out Array FileInfoList);
        /// <summary>
        /// Elements of the returned array are ModuleInfo records, converted by the same VT_RECORD
        /// marshaling as the file list.
        /// </summary>
        [DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foGetModuleList(
                    [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD, SafeArrayUserDefinedSubType = typeof(ModuleInfo)), Out]
                    out Array ModuleList);
        /// <summary>
        /// Elements of the returned array are DownFileInfo values.
        /// </summary>
        [DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foGetDownFileList(
                    [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD, SafeArrayUserDefinedSubType = typeof(DownFileInfo)), Out]
                    out Array DownFileList);
        [DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foDownloadFile([In, MarshalAs(UnmanagedType.BStr)] string bstrSrcURLFilePath, [In, MarshalAs(UnmanagedType.BStr)] string bstrDstPath, [In] bool bArchive);
        [DispId(19), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foCreate3();
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InstallFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFullPathFileName);
        [DispId(21), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void foClearDownloadedArchiveFile();
        [DispId(24), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool foAddPrivateCheckFileGroup([In, MarshalAs(UnmanagedType.BStr)] string bstrFileGroupName);
        /// <summary>
        /// The runtime routes these accessors through the event provider named by
        /// _IFileUpdateObjectEvents_Event, which advises a sink on the component's connection point.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IFileUpdateObjectEvents_foCanceledByTheUserEventHandler foCanceledByTheUser;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IFileUpdateObjectEvents_foDownloadCompleteEventHandler foDownloadComplete;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IFileUpdateObjectEvents_foDownloadErrorEventHandler foDownloadError;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IFileUpdateObjectEvents_foDownloadStatusEventHandler foDownloadStatus;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IFileUpdateObjectEvents_foInstallCompleteEventHandler foInstallComplete;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IFileUpdateObjectEvents_foInstallErrorEventHandler foInstallError;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IFileUpdateObjectEvents_foInstallStatusEventHandler foInstallStatus;
    }

}
