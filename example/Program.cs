using System;
using AxWEBKITOCXLib;
using WebkitOCXStandIn;

/// <summary>
/// Opens each command-line argument in an AxWebkitOCX hosted on the stand-in control, then goes
/// back once, printing the control's events and the page text after each load.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var control = new AxWebkitOCX();
        StandInHost.Attach(control, new StandInControl());

        control.OnLoadOver += (sender, e) => Console.WriteLine("OnLoadOver: " + control.GetWbText());
        control.OnLoadError += (sender, e) => Console.WriteLine("OnLoadError: " + e.sError);
        control.OnDownFileOK += (sender, e) => Console.WriteLine("OnDownFileOK: " + e.sFileName);
        control.OnDownFileError += (sender, e) => Console.WriteLine("OnDownFileError: " + e.sFileName);
        control.OnOpenWindow += (sender, e) => Console.WriteLine("OnOpenWindow: " + e.sUrl);

        foreach (string url in args)
        {
            Console.WriteLine("GoUrl " + url);
            control.GoUrl(url);
        }
        Console.WriteLine("GoBack");
        control.GoBack();
    }
}
