// Stand-in for the native browser control (CLSID ab0adcd7-250e-438a-ba87-4c13fd3cff0a), which is a
// browser engine and can't be had off Windows. It works on local files only, has no script
// engine, and raises _DWebkitOCXEvents to the sinks advised on its one connection point.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using WEBKITOCXLib;

namespace WebkitOCXStandIn
{
    public class StandInControl : _DWebkitOCX, IConnectionPointContainer, IConnectionPoint
    {
        private const int CONNECT_E_NOCONNECTION = unchecked((int) 0x80040200);
        private static readonly string[] PageExtensions = { ".htm", ".html", ".txt" };

        private readonly SortedDictionary<int, _DWebkitOCXEvents> sinks = new SortedDictionary<int, _DWebkitOCXEvents>();
        private readonly List<string> history = new List<string>();
        private int current = -1;
        private int nextCookie = 1;
        private string pageText = "";

        /// <summary>Where downloads are saved; the temp folder unless set.</summary>
        public string DownloadFolder { get; set; } = Path.GetTempPath();

        /// <summary>The code given to RunPageJS, in order, as there is no script engine.</summary>
        public List<string> RanScripts { get; } = new List<string>();

        public int AboutBoxShown { get; private set; }

        public void GoUrl(string sUrl)
        {
            string path = LocalPath(sUrl);
            if (Array.IndexOf(PageExtensions, Path.GetExtension(path).ToLowerInvariant()) < 0)
            {
                Download(path);
                return;
            }
            if (!Read(sUrl))
            {
                return;
            }
            history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(sUrl);
            current = history.Count - 1;
            Raise(sink => sink.OnLoadOver());
        }

        public void GoBack()
        {
            Load(current - 1);
        }

        public void GoForward()
        {
            Load(current + 1);
        }

        public void ReflashPage()
        {
            Load(current);
        }

        public void CloseWB()
        {
            pageText = "";
            history.Clear();
            current = -1;
        }

        public void RunPageJS(string sCode)
        {
            RanScripts.Add(sCode);
        }

        public void InsertJSToPage(string sCode)
        {
            pageText += "<script>" + sCode + "</script>";
        }

        public string GetWbText()
        {
            return pageText;
        }

        public void AboutBox()
        {
            AboutBoxShown++;
        }

        /// <summary>
        /// What only a page can start: asks the sinks whether to open sUrl in a new window, and
        /// returns the bIE that they left.
        /// </summary>
        public bool RequestNewWindow(string sUrl)
        {
            bool bIE = false;
            Raise(sink => sink.OnOpenWindow(sUrl, ref bIE));
            return bIE;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_DWebkitOCXEvents).GUID)
            {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = nextCookie++;
            sinks.Add(pdwCookie, (_DWebkitOCXEvents) pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            sinks.Remove(dwCookie);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        private static string LocalPath(string sUrl)
        {
            return sUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(sUrl).LocalPath : sUrl;
        }

        private void Load(int index)
        {
            if (index >= 0 && index < history.Count && Read(history[index]))
            {
                current = index;
                Raise(sink => sink.OnLoadOver());
            }
        }

        /// <summary>Reads sUrl's file as the page text, or raises OnLoadError and keeps the page.</summary>
        private bool Read(string sUrl)
        {
            try
            {
                pageText = File.ReadAllText(LocalPath(sUrl));
                return true;
            }
            catch (Exception e)
            {
                Raise(sink => sink.OnLoadError("Cannot load " + sUrl + ": " + e.Message));
                return false;
            }
        }

        private void Download(string path)
        {
            string saved = Path.Combine(DownloadFolder, Path.GetFileName(path));
            try
            {
                // Mono empties a file copied onto itself; one already in the folder is saved.
                if (Path.GetFullPath(path) != Path.GetFullPath(saved))
                {
                    File.Copy(path, saved, true);
                }
            }
            catch (Exception)
            {
                Raise(sink => sink.OnDownFileError(Path.GetFileName(path)));
                return;
            }
            Raise(sink => sink.OnDownFileOK(saved));
        }

        private void Raise(Action<_DWebkitOCXEvents> call)
        {
            foreach (_DWebkitOCXEvents sink in new List<_DWebkitOCXEvents>(sinks.Values))
            {
                call(sink);
            }
        }
    }
}
