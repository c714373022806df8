/*
 * Without StandInHost.Attach the AxWebkitOCX has no control object, so each call throws
 * InvalidActiveXStateException naming the COM method, AboutBox for ShowAboutBox.
 */
using System.Windows.Forms;
using AxWEBKITOCXLib;
using Xunit;

public class NotAttachedTests
{
    [Fact]
    public void MethodsThrowNamingThemselvesUntilAControlIsAttached()
    {
        var control = new AxWebkitOCX();

        var goUrl = Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.GoUrl("page.htm"));
        Assert.Contains("GoUrl", goUrl.ToString());
        var about = Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.ShowAboutBox());
        Assert.Contains("AboutBox", about.ToString());
    }
}
