/*
 * Each += on the control's events becomes a connection-point Advise and each -= the matching
 * Unadvise, with one sink helper per subscription kept in a list that every path locks. The
 * constructor only stores the source object; the connection point is looked up inside the first
 * Advise and then reused by Unadvise and Dispose. Those two reach it only when the list is
 * non-empty, which needs an earlier successful Advise. Dispose releases every remaining cookie and
 * empties the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace WEBKITOCXLib
{
    /// <summary>
    /// Serves += and -= on the events of a control's object, as named by _DWebkitOCXEvents_Event's
    /// ComEventInterface. Each handler gets a sink helper of its own, advised on the control's
    /// connection point for _DWebkitOCXEvents.
    /// </summary>
    internal sealed class _DWebkitOCXEvents_EventProvider : _DWebkitOCXEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once in the constructor; the cast there fails at construction, not at the first +=,
        /// if the object is not a connection point container.
        /// </summary>
        private readonly IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Null until the first Advise looks it up.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Used under a lock, so concurrent subscribers do not lose each other's sinks.
        /// </summary>
        private readonly List<_DWebkitOCXEvents_SinkHelper> m_aEventSinkHelpers = new List<_DWebkitOCXEvents_SinkHelper>();

        public _DWebkitOCXEvents_EventProvider(object pSrcObj)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer) pSrcObj;
        }

        public event _DWebkitOCXEvents_OnLoadOverEventHandler OnLoadOver
        {
            // A new helper per +=, so adding one handler twice advises two sinks, and two -= are
            // needed to stop both.
            add { Advise(new _DWebkitOCXEvents_SinkHelper { m_OnLoadOverDelegate = value }); }
            // Helpers made for other events hold null in this field, so they never match a
            // non-null value; a handler never added matches nothing and -= does nothing.
            remove { Unadvise(sinkHelper => sinkHelper.m_OnLoadOverDelegate == value); }
        }

        public event _DWebkitOCXEvents_OnLoadErrorEventHandler OnLoadError
        {
            add { Advise(new _DWebkitOCXEvents_SinkHelper { m_OnLoadErrorDelegate = value }); }
            remove { Unadvise(sinkHelper => sinkHelper.m_OnLoadErrorDelegate == value); }
        }

        public event _DWebkitOCXEvents_OnDownFileOKEventHandler OnDownFileOK
        {
            add { Advise(new _DWebkitOCXEvents_SinkHelper { m_OnDownFileOKDelegate = value }); }
            remove { Unadvise(sinkHelper => sinkHelper.m_OnDownFileOKDelegate == value); }
        }

        public event _DWebkitOCXEvents_OnDownFileErrorEventHandler OnDownFileError
        {
            add { Advise(new _DWebkitOCXEvents_SinkHelper { m_OnDownFileErrorDelegate = value }); }
            remove { Unadvise(sinkHelper => sinkHelper.m_OnDownFileErrorDelegate == value); }
        }

        public event _DWebkitOCXEvents_OnOpenWindowEventHandler OnOpenWindow
        {
            add { Advise(new _DWebkitOCXEvents_SinkHelper { m_OnOpenWindowDelegate = value }); }
            remove { Unadvise(sinkHelper => sinkHelper.m_OnOpenWindowDelegate == value); }
        }

        /// <summary>
        /// The connection point is found on the first +=, and the cookie kept on the sink helper.
        /// </summary>
        private void Advise(_DWebkitOCXEvents_SinkHelper sinkHelper)
        {
            lock (m_aEventSinkHelpers)
            {
                if (m_ConnectionPoint == null)
                {
                    Guid iid = typeof(_DWebkitOCXEvents).GUID;
                    // If this lookup throws, the exception leaves += before any helper is added.
                    m_ConnectionPointContainer.FindConnectionPoint(ref iid, out m_ConnectionPoint);
                }
                // Advise writes the cookie straight into the helper; it comes before Add so a
                // failed Advise leaves no listed helper for Unadvise or Dispose to release.
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        private void Unadvise(Predicate<_DWebkitOCXEvents_SinkHelper> holdsHandler)
        {
            lock (m_aEventSinkHelpers)
            {
                // FindIndex returns the earliest match, so duplicates are removed in the order
                // they were added.
                int index = m_aEventSinkHelpers.FindIndex(holdsHandler);
                if (index >= 0)
                {
                    // If the connection point throws here, RemoveAt is skipped and the helper
                    // stays listed.
                    m_ConnectionPoint.Unadvise(m_aEventSinkHelpers[index].m_dwCookie);
                    m_aEventSinkHelpers.RemoveAt(index);
                }
            }
        }

        public void Dispose()
        {
            lock (m_aEventSinkHelpers)
            {
                foreach (_DWebkitOCXEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                {
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                }
                m_aEventSinkHelpers.Clear();
            }
        }
    }
}
