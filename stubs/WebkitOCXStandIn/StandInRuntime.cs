// Stand-in for the runtime's part that Mono leaves out: on Windows, += and -= on the events of a
// control's object create the event provider that _DWebkitOCXEvents_Event's ComEventInterface names.
using System;
using System.Runtime.InteropServices;
using WEBKITOCXLib;

namespace WebkitOCXStandIn
{
    public static class StandInRuntime
    {
        /// <summary>
        /// Creates the event provider for control, a control's object such as a StandInControl.
        /// </summary>
        public static _DWebkitOCXEvents_Event CreateEventProvider(object control)
        {
            var eventInterface = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(
                typeof(_DWebkitOCXEvents_Event), typeof(ComEventInterfaceAttribute));
            return (_DWebkitOCXEvents_Event) Activator.CreateInstance(eventInterface.EventProvider, control);
        }
    }
}
