/*
 * Declares the control's incoming dispatch-only interface. Every call goes through IDispatch using
 * the DispId, so the IDs select the member; method names and declaration order do not. String
 * arguments and results cross as BSTRs. The interface is flagged hidden, so type library browsers
 * do not list it directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WEBKITOCXLib
{
    /// <summary>
    /// This Guid is the interface ID; it must match the control's type library, or the object will
    /// not be found as this interface.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("8eaf3a8c-afbd-45ca-999c-1f975fab70b9")]
    public interface _DWebkitOCX
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void GoUrl([MarshalAs(UnmanagedType.BStr)] string sUrl);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void GoBack();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void GoForward();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void ReflashPage();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        void CloseWB();

        /// <summary>
        /// RunPageJS and InsertJSToPage share a signature and differ here only in DispId; what each
        /// does with the script is decided by the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        void RunPageJS([MarshalAs(UnmanagedType.BStr)] string sCode);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        void InsertJSToPage([MarshalAs(UnmanagedType.BStr)] string sCode);

        /// <summary>
        /// The result comes back as a BSTR and is marshalled to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(8)]
        string GetWbText();

        /// <summary>
        /// -552 is the standard dispatch ID reserved for the About box.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-552)]
        void AboutBox();
    }
}
