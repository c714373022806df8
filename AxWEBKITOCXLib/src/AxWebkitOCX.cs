/*
 * Hosts an ActiveX browser control in Windows Forms. AxWebkitOCX derives from AxHost, which
 * creates the COM object from its CLSID and then calls AttachInterfaces to cast it to _DWebkitOCX
 * and CreateSink to connect an event sink. Each public method forwards to that interface and
 * throws InvalidActiveXStateException while it is null. Events travel the other way: the control
 * calls AxWebkitOCXEventMulticaster through a connection point, which wraps the arguments in the
 * small event classes below and calls the control's internal Raise methods, and those invoke the
 * handlers held in the private delegate fields.
 */
namespace AxWEBKITOCXLib
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using WEBKITOCXLib;

    /// <summary>
    /// DefaultEvent makes the designer wire up OnLoadOver on double-click; the CLSID here is the
    /// same string the constructor passes to AxHost.
    /// </summary>
    [DefaultEvent("OnLoadOver"), ClsidAttribute("{ab0adcd7-250e-438a-ba87-4c13fd3cff0a}"), DesignTimeVisible(true)]
    public class AxWebkitOCX : AxHost
    {
        /// <summary>
        /// Created by CreateSink and handed to the connection point, it routes the control's
        /// callbacks back to this instance.
        /// </summary>
        private AxWebkitOCXEventMulticaster eventMulticaster;
        private _DWebkitOCXEvents_OnLoadErrorEventHandler onLoadError;
        /// <summary>
        /// Set by CreateSink and used only by DetachSink to disconnect; it stays null if the
        /// connection could not be made.
        /// </summary>
        private ConnectionPointCookie cookie;
        private _DWebkitOCXEvents_OnDownFileOKEventHandler onDownFileOK;
        private _DWebkitOCXEvents_OnDownFileErrorEventHandler onDownFileError;
        private _DWebkitOCXEvents_OnOpenWindowEventHandler onOpenWindow;
        private EventHandler onLoadOver;
        /// <summary>
        /// Null until AttachInterfaces succeeds, and every wrapper method checks it before calling
        /// through.
        /// </summary>
        private _DWebkitOCX ocx = null;

        public AxWebkitOCX() : base("ab0adcd7-250e-438a-ba87-4c13fd3cff0a")
        {
            // Routes AxHost's About box command to AboutBox below, which forwards to the control.
            base.SetAboutBoxDelegate(new AboutBoxDelegate(this.AboutBox));
        }

        public event _DWebkitOCXEvents_OnDownFileErrorEventHandler OnDownFileError
        {
            // Synchronized makes add and remove lock on the instance, so two threads subscribing
            // at once cannot drop a handler; the same pattern repeats for all five events.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine with a null field returns value itself, so the first
                // subscription needs no special case.
                this.onDownFileError = (_DWebkitOCXEvents_OnDownFileErrorEventHandler) Delegate.Combine(this.onDownFileError, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that was never added leaves the field unchanged; removing the
                // last one sets it back to null, which the Raise methods test.
                this.onDownFileError = (_DWebkitOCXEvents_OnDownFileErrorEventHandler) Delegate.Remove(this.onDownFileError, value);
            }
        }

        public event _DWebkitOCXEvents_OnDownFileOKEventHandler OnDownFileOK
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.onDownFileOK = (_DWebkitOCXEvents_OnDownFileOKEventHandler) Delegate.Combine(this.onDownFileOK, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.onDownFileOK = (_DWebkitOCXEvents_OnDownFileOKEventHandler) Delegate.Remove(this.onDownFileOK, value);
            }
        }

        public event _DWebkitOCXEvents_OnLoadErrorEventHandler OnLoadError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.onLoadError = (_DWebkitOCXEvents_OnLoadErrorEventHandler) Delegate.Combine(this.onLoadError, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.onLoadError = (_DWebkitOCXEvents_OnLoadErrorEventHandler) Delegate.Remove(this.onLoadError, value);
            }
        }

        public event EventHandler OnLoadOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.onLoadOver = (EventHandler) Delegate.Combine(this.onLoadOver, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.onLoadOver = (EventHandler) Delegate.Remove(this.onLoadOver, value);
            }
        }

        public event _DWebkitOCXEvents_OnOpenWindowEventHandler OnOpenWindow
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.onOpenWindow = (_DWebkitOCXEvents_OnOpenWindowEventHandler) Delegate.Combine(this.onOpenWindow, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.onOpenWindow = (_DWebkitOCXEvents_OnOpenWindowEventHandler) Delegate.Remove(this.onOpenWindow, value);
            }
        }

        public virtual void AboutBox()
        {
            if (this.ocx == null)
            {
                // Thrown when the ActiveX object is not attached yet or its cast failed; the same
                // guard opens every wrapper method below.
                throw new InvalidActiveXStateException("AboutBox", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }

        protected override void AttachInterfaces()
        {
            try
            {
                // AxHost calls this once the object exists; a failed cast is swallowed, leaving
                // ocx null so later calls throw InvalidActiveXStateException instead.
                this.ocx = (_DWebkitOCX) this.GetOcx();
            }
            catch (Exception)
            {
            }
        }

        public virtual void CloseWB()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("CloseWB", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CloseWB();
        }

        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxWebkitOCXEventMulticaster(this);
                // Uses ocx, set by AttachInterfaces; if the connection cannot be made the
                // exception is swallowed and no events reach the handlers.
                this.cookie = new ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(_DWebkitOCXEvents));
            }
            catch (Exception)
            {
            }
        }

        protected override void DetachSink()
        {
            try
            {
                // If CreateSink never set cookie, the exception this raises is caught as well, so
                // teardown continues.
                this.cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        public virtual void GoBack()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("GoBack", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GoBack();
        }

        public virtual void GoForward()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("GoForward", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GoForward();
        }

        public virtual void GoUrl(string sUrl)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("GoUrl", ActiveXInvokeKind.MethodInvoke);
            }
            // The URL string is handed to the control as given; nothing is checked here.
            this.ocx.GoUrl(sUrl);
        }

        public virtual void InsertJSToPage(string sCode)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("InsertJSToPage", ActiveXInvokeKind.MethodInvoke);
            }
            // The script text is passed to the control as given.
            this.ocx.InsertJSToPage(sCode);
        }

        internal void RaiseOnOnDownFileError(object sender, _DWebkitOCXEvents_OnDownFileErrorEvent e)
        {
            if (this.onDownFileError != null)
            {
                // Calls every subscribed handler in subscription order; an exception from one
                // skips the rest and propagates out through the sink into the control's callback.
                this.onDownFileError(sender, e);
            }
        }

        internal void RaiseOnOnDownFileOK(object sender, _DWebkitOCXEvents_OnDownFileOKEvent e)
        {
            if (this.onDownFileOK != null)
            {
                this.onDownFileOK(sender, e);
            }
        }

        internal void RaiseOnOnLoadError(object sender, _DWebkitOCXEvents_OnLoadErrorEvent e)
        {
            if (this.onLoadError != null)
            {
                this.onLoadError(sender, e);
            }
        }

        internal void RaiseOnOnLoadOver(object sender, EventArgs e)
        {
            if (this.onLoadOver != null)
            {
                // The sender is the control itself, as the sink passes it, not the sink.
                this.onLoadOver(sender, e);
            }
        }

        internal void RaiseOnOnOpenWindow(object sender, _DWebkitOCXEvents_OnOpenWindowEvent e)
        {
            if (this.onOpenWindow != null)
            {
                // All handlers share one event object, so each sees bIE as left by earlier
                // handlers and the last value written is the one the sink copies back.
                this.onOpenWindow(sender, e);
            }
        }

        public virtual void ReflashPage()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ReflashPage", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ReflashPage();
        }

        public virtual void RunPageJS(string sCode)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RunPageJS", ActiveXInvokeKind.MethodInvoke);
            }
            // The script text is passed to the control as given.
            this.ocx.RunPageJS(sCode);
        }

        public virtual string GetWbText()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("GetWbText", ActiveXInvokeKind.MethodInvoke);
            }
            // Returns the control's string directly.
            return ocx.GetWbText();
        }
    }

    /// <summary>
    /// The sink that CreateSink hands to the control: each _DWebkitOCXEvents call is raised on the
    /// control's .NET event, with the control as sender.
    /// </summary>
    public class AxWebkitOCXEventMulticaster : _DWebkitOCXEvents
    {
        private AxWebkitOCX parent;

        public AxWebkitOCXEventMulticaster(AxWebkitOCX parent)
        {
            // Kept so every callback can reach the control's internal Raise methods and pass the
            // control as sender.
            this.parent = parent;
        }

        public virtual void OnDownFileError(string sFileName)
        {
            this.parent.RaiseOnOnDownFileError(this.parent, new _DWebkitOCXEvents_OnDownFileErrorEvent(sFileName));
        }

        public virtual void OnDownFileOK(string sFileName)
        {
            this.parent.RaiseOnOnDownFileOK(this.parent, new _DWebkitOCXEvents_OnDownFileOKEvent(sFileName));
        }

        public virtual void OnLoadError(string sError)
        {
            this.parent.RaiseOnOnLoadError(this.parent, new _DWebkitOCXEvents_OnLoadErrorEvent(sError));
        }

        public virtual void OnLoadOver()
        {
            // A fresh EventArgs per call; handlers get nothing beyond the sender.
            this.parent.RaiseOnOnLoadOver(this.parent, new EventArgs());
        }

        /// <summary>
        /// The handlers' bIE is copied back, so that their choice reaches the control.
        /// </summary>
        public virtual void OnOpenWindow(string sUrl, ref bool bIE)
        {
            // Example: the control passes bIE false, a handler sets e.bIE to true, and the
            // assignment below writes true back through the ref parameter.
            _DWebkitOCXEvents_OnOpenWindowEvent e = new _DWebkitOCXEvents_OnOpenWindowEvent(sUrl, bIE);
            this.parent.RaiseOnOnOpenWindow(this.parent, e);
            bIE = e.bIE;
        }
    }

    /// <summary>
    /// Argument classes expose public mutable fields set once in their constructors; only the
    /// open-window one is read back after handlers run.
    /// </summary>
    public class _DWebkitOCXEvents_OnDownFileErrorEvent
    {
        public string sFileName;
        public _DWebkitOCXEvents_OnDownFileErrorEvent(string sFileName)
        {
            this.sFileName = sFileName;
        }
    }

    public class _DWebkitOCXEvents_OnDownFileOKEvent
    {
        public string sFileName;

        public _DWebkitOCXEvents_OnDownFileOKEvent(string sFileName)
        {
            this.sFileName = sFileName;
        }
    }

    public class _DWebkitOCXEvents_OnLoadErrorEvent
    {
        public string sError;

        public _DWebkitOCXEvents_OnLoadErrorEvent(string sError)
        {
            this.sError = sError;
        }
    }

    public class _DWebkitOCXEvents_OnOpenWindowEvent
    {
        /// <summary>
        /// Handlers may overwrite this; the sink copies it back to the control after they return.
        /// </summary>
        public bool bIE;
        public string sUrl;

        public _DWebkitOCXEvents_OnOpenWindowEvent(string sUrl, bool bIE)
        {
            this.sUrl = sUrl;
            this.bIE = bIE;
        }
    }

    /// <summary>
    /// Delegate types for the four events that carry data; OnLoadOver uses plain EventHandler
    /// instead.
    /// </summary>
    public delegate void _DWebkitOCXEvents_OnDownFileErrorEventHandler(object sender, _DWebkitOCXEvents_OnDownFileErrorEvent e);

    public delegate void _DWebkitOCXEvents_OnDownFileOKEventHandler(object sender, _DWebkitOCXEvents_OnDownFileOKEvent e);

    public delegate void _DWebkitOCXEvents_OnLoadErrorEventHandler(object sender, _DWebkitOCXEvents_OnLoadErrorEvent e);

    public delegate void _DWebkitOCXEvents_OnOpenWindowEventHandler(object sender, _DWebkitOCXEvents_OnOpenWindowEvent e);
}
