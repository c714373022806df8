/*
 * Declares the outgoing dispatch interface that the control calls to raise its events. The sink
 * class implements it, so IDs 1 to 5 here must match the IDs the control fires. String arguments
 * arrive as BSTRs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WEBKITOCXLib
{
    [ComImport]
    [Guid("6bfa932e-8ebe-4f1f-84ca-87d60155e5e3")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DWebkitOCXEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void OnLoadOver();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void OnLoadError([MarshalAs(UnmanagedType.BStr)] string sError);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void OnDownFileOK([MarshalAs(UnmanagedType.BStr)] string sFileName);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void OnDownFileError([MarshalAs(UnmanagedType.BStr)] string sFileName);

        /// <summary>
        /// The flag is passed by reference, so a handler's assignment is returned to the control
        /// after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        void OnOpenWindow([MarshalAs(UnmanagedType.BStr)] string sUrl, ref bool bIE);
    }
}
