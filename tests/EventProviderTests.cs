using System.IO;
using WEBKITOCXLib;
using WebkitOCXStandIn;
using Xunit;

public class EventProviderTests
{
    [Fact]
    public void HandlersAreAdvisedPassBIEBackAndAreUnadvised()
    {
        var standIn = new StandInControl();
        _DWebkitOCXEvents_Event events = StandInRuntime.CreateEventProvider(standIn);
        string page = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".htm");
        File.WriteAllText(page, "page");
        int loads = 0;
        _DWebkitOCXEvents_OnLoadOverEventHandler onLoadOver = () => loads++;

        events.OnLoadOver += onLoadOver;
        events.OnOpenWindow += (string sUrl, ref bool bIE) => bIE = sUrl == "popup.htm";
        standIn.GoUrl(page);
        Assert.Equal(1, loads);
        // RequestNewWindow returns the bIE that the handler set through ref, so true shows the
        // value travels back.
        Assert.True(standIn.RequestNewWindow("popup.htm"));

        events.OnLoadOver -= onLoadOver;
        standIn.ReflashPage();
        // Still 1: after -= the reload no longer reaches the removed handler.
        Assert.Equal(1, loads);
        File.Delete(page);
    }
}
