/*
 * Declares the creatable COM class for the control. Its methods are extern stubs implemented by
 * the runtime, which forwards each call to the COM object by the dispatch ID shown.
 * ComSourceInterfaces names _DWebkitOCXEvents as the outgoing interface, which ties the extern
 * events to that interface's methods and the delegates declared beside the sink. The class has no
 * state of its own: navigation, script and text calls all go straight to the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WEBKITOCXLib
{
    /// <summary>
    /// This Guid is the class ID used to create the COM object; it must match the registered
    /// control or creation fails.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("ab0adcd7-250e-438a-ba87-4c13fd3cff0a")]
    [ComSourceInterfaces("WEBKITOCXLib._DWebkitOCXEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class WebkitOCXClass : _DWebkitOCX, WebkitOCX, _DWebkitOCXEvents_Event
    {
        /// <summary>
        /// These DispId values must equal those in _DWebkitOCX, because calls on this dispatch-only
        /// interface are routed by ID, not by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void GoUrl([MarshalAs(UnmanagedType.BStr)] string sUrl);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern void GoBack();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void GoForward();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern void ReflashPage();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern void CloseWB();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        public virtual extern void RunPageJS([MarshalAs(UnmanagedType.BStr)] string sCode);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern void InsertJSToPage([MarshalAs(UnmanagedType.BStr)] string sCode);

        /// <summary>
        /// The BSTR returned by the control is converted to a managed string by the marshaller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(8)]
        public virtual extern string GetWbText();

        /// <summary>
        /// -552 is the standard OLE control ID for showing the About box.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-552)]
        public virtual extern void AboutBox();

        /// <summary>
        /// The add and remove accessors come from the runtime; a handler added here must match the
        /// delegate signature declared with the sink.
        /// </summary>
        public virtual extern event _DWebkitOCXEvents_OnLoadOverEventHandler OnLoadOver;

        public virtual extern event _DWebkitOCXEvents_OnLoadErrorEventHandler OnLoadError;

        public virtual extern event _DWebkitOCXEvents_OnDownFileOKEventHandler OnDownFileOK;

        public virtual extern event _DWebkitOCXEvents_OnDownFileErrorEventHandler OnDownFileError;

        public virtual extern event _DWebkitOCXEvents_OnOpenWindowEventHandler OnOpenWindow;
    }
}
