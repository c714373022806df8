using System;
using System.IO;
using AxWEBKITOCXLib;
using WebkitOCXStandIn;
using Xunit;

/// <summary>
/// AxWebkitOCX's jobs, on a control hosted on the stand-in, with pages in a temporary folder.
/// </summary>
public class HostedControlTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly StandInControl standIn = new StandInControl();
    private readonly AxWebkitOCX control = new AxWebkitOCX();

    public HostedControlTests()
    {
        Directory.CreateDirectory(folder);
        // Downloads go to a subfolder, so copying a file from the page folder never targets
        // itself, and deleting the folder removes them too.
        standIn.DownloadFolder = Directory.CreateDirectory(Path.Combine(folder, "downloads")).FullName;
        StandInHost.Attach(control, standIn);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    private string Write(string name, string text)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void NavigatesBackForwardReloadsAndCloses()
    {
        string first = Write("first.htm", "first");
        control.GoUrl(new Uri(first).AbsoluteUri);
        control.GoUrl(Write("second.html", "second"));
        Assert.Equal("second", control.GetWbText());

        control.GoBack();
        Assert.Equal("first", control.GetWbText());
        control.GoForward();
        Assert.Equal("second", control.GetWbText());

        // ReflashPage rereads the current history entry from disk, so the new text shows.
        Write("second.html", "second, changed");
        control.ReflashPage();
        Assert.Equal("second, changed", control.GetWbText());

        control.CloseWB();
        Assert.Equal("", control.GetWbText());
    }

    [Fact]
    public void PageScriptsReachTheControl()
    {
        control.GoUrl(Write("page.htm", "<p>page</p>"));

        control.InsertJSToPage("var x = 1;");
        control.RunPageJS("alert(x);");

        Assert.Equal("<p>page</p><script>var x = 1;</script>", control.GetWbText());
        Assert.Equal(new[] { "alert(x);" }, standIn.RanScripts);
    }

    [Fact]
    public void ShowAboutBoxReachesTheControl()
    {
        control.ShowAboutBox();

        Assert.Equal(1, standIn.AboutBoxShown);
    }

    [Fact]
    public void EventsReachTheHandlersWithTheControlAsSender()
    {
        var seen = new System.Collections.Generic.List<string>();
        control.OnLoadOver += (sender, e) => seen.Add("over " + (sender == control));
        control.OnLoadError += (sender, e) => seen.Add("error " + (sender == control) + " " + e.sError.Contains("missing.htm"));
        control.OnDownFileOK += (sender, e) => seen.Add("ok " + (sender == control) + " " + File.ReadAllText(e.sFileName));
        control.OnDownFileError += (sender, e) => seen.Add("failed " + (sender == control) + " " + e.sFileName);
        control.OnOpenWindow += (sender, e) => e.bIE = sender == control && e.sUrl == "popup.htm";

        control.GoUrl(Write("page.htm", "page"));
        // A page extension on a file that does not exist raises OnLoadError and leaves history and
        // page text unchanged.
        control.GoUrl(Path.Combine(folder, "missing.htm"));
        // A non-page extension is downloaded: copied into the downloads folder, and OnDownFileOK
        // gets the saved path, read back as "data".
        control.GoUrl(Write("data.bin", "data"));
        // The copy fails, and OnDownFileError gets only the file name, not the path.
        control.GoUrl(Path.Combine(folder, "gone.zip"));

        Assert.Equal(new[] { "over True", "error True True", "ok True data", "failed True gone.zip" }, seen);
        Assert.True(standIn.RequestNewWindow("popup.htm"));
    }
}
