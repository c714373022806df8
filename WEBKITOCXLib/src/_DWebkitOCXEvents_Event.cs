using System.Runtime.InteropServices;

namespace WEBKITOCXLib
{
    /// <summary>
    /// The .NET events of the source interface _DWebkitOCXEvents, hidden from COM. The runtime
    /// serves them on a control's object through the event provider named here.
    /// </summary>
    [ComEventInterface(typeof(_DWebkitOCXEvents), typeof(_DWebkitOCXEvents_EventProvider))]
    [ComVisible(false)]
    public interface _DWebkitOCXEvents_Event
    {
        event _DWebkitOCXEvents_OnLoadOverEventHandler OnLoadOver;

        event _DWebkitOCXEvents_OnLoadErrorEventHandler OnLoadError;

        event _DWebkitOCXEvents_OnDownFileOKEventHandler OnDownFileOK;

        event _DWebkitOCXEvents_OnDownFileErrorEventHandler OnDownFileError;

        event _DWebkitOCXEvents_OnOpenWindowEventHandler OnOpenWindow;
    }
}
