/*
 * Declares the managed delegate types for the web control's five COM events, plus a sink class
 * that implements the event dispatch interface. When the COM side calls a sink method, the call is
 * forwarded to the delegate stored in the matching field. Each sink method first checks its field
 * for null, so an event with no handler is dropped silently. OnOpenWindow takes its flag by
 * reference, so a handler's change to that flag flows back to the caller.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WEBKITOCXLib
{
    /// <summary>
    /// Handler with no arguments, invoked by the sink's OnLoadOver.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DWebkitOCXEvents_OnLoadOverEventHandler();

    /// <summary>
    /// 加载错误后事件
    /// </summary>
    [ComVisible(false)]
    public delegate void _DWebkitOCXEvents_OnLoadErrorEventHandler([MarshalAs(UnmanagedType.BStr)] string sError);

    /// <summary>
    /// 下载文件完成后事件
    /// </summary>
    [ComVisible(false)]
    public delegate void _DWebkitOCXEvents_OnDownFileOKEventHandler([MarshalAs(UnmanagedType.BStr)] string sFileName);

    /// <summary>
    /// 文件下载失败
    /// </summary>
    [ComVisible(false)]
    public delegate void _DWebkitOCXEvents_OnDownFileErrorEventHandler([MarshalAs(UnmanagedType.BStr)] string sFileName);

    /// <summary>
    /// 是否打开新窗口
    /// </summary>
    [ComVisible(false)]
    public delegate void _DWebkitOCXEvents_OnOpenWindowEventHandler([MarshalAs(UnmanagedType.BStr)] string sUrl, ref bool bIE);

    /// <summary>
    /// Implements _DWebkitOCXEvents purely as a relay: it holds no logic beyond a null check and a
    /// call per event.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DWebkitOCXEvents_SinkHelper : _DWebkitOCXEvents
    {
        public int m_dwCookie;
        /// <summary>
        /// Each field may hold a single handler or a multicast chain; null means the matching event
        /// is ignored.
        /// </summary>
        public _DWebkitOCXEvents_OnLoadOverEventHandler m_OnLoadOverDelegate;
        public _DWebkitOCXEvents_OnLoadErrorEventHandler m_OnLoadErrorDelegate;
        public _DWebkitOCXEvents_OnDownFileOKEventHandler m_OnDownFileOKDelegate;
        public _DWebkitOCXEvents_OnDownFileErrorEventHandler m_OnDownFileErrorDelegate;
        public _DWebkitOCXEvents_OnOpenWindowEventHandler m_OnOpenWindowDelegate;

        public void OnLoadOver()
        {
            if (m_OnLoadOverDelegate != null)
            {
                m_OnLoadOverDelegate();
            }
        }

        public void OnLoadError(string sError)
        {
            if (m_OnLoadErrorDelegate != null)
            {
                m_OnLoadErrorDelegate(sError);
            }
        }

        public void OnDownFileOK(string sFileName)
        {
            if (m_OnDownFileOKDelegate != null)
            {
                m_OnDownFileOKDelegate(sFileName);
            }
        }

        public void OnDownFileError(string sFileName)
        {
            if (m_OnDownFileErrorDelegate != null)
            {
                m_OnDownFileErrorDelegate(sFileName);
            }
        }

        /// <summary>
        /// Whatever the handler assigns to bIE is written back through the ref parameter; with no
        /// handler, bIE keeps the value it came in with.
        /// </summary>
        public void OnOpenWindow(string sUrl, ref bool bIE)
        {
            if (m_OnOpenWindowDelegate != null)
            {
                m_OnOpenWindowDelegate(sUrl, ref bIE);
            }
        }

        /// <summary>
        /// The internal constructor lets only this assembly create sinks; every delegate starts
        /// null, so no event reaches managed code until a field is assigned.
        /// </summary>
        internal _DWebkitOCXEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnLoadOverDelegate = null;
            m_OnLoadErrorDelegate = null;
            m_OnDownFileOKDelegate = null;
            m_OnDownFileErrorDelegate = null;
            m_OnOpenWindowDelegate = null;
        }
    }
}
