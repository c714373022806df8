using System.Runtime.InteropServices;

namespace WEBKITOCXLib
{
    /// <summary>
    /// The coclass interface: it shares _DWebkitOCX's Guid, and CoClass lets `new WebkitOCX()`
    /// create a WebkitOCXClass.
    /// </summary>
    [ComImport]
    [Guid("8eaf3a8c-afbd-45ca-999c-1f975fab70b9")]
    [CoClass(typeof(WebkitOCXClass))]
    public interface WebkitOCX : _DWebkitOCX, _DWebkitOCXEvents_Event
    {
    }
}
