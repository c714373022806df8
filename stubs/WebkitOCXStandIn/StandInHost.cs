// Stand-in for the part of AxHost that Mono leaves out: attaching the created control, and
// advising the control's event sink as ConnectionPointCookie does on Windows.
using System.Reflection;
using System.Windows.Forms;
using AxWEBKITOCXLib;

namespace WebkitOCXStandIn
{
    public static class StandInHost
    {
        private const BindingFlags NonPublicInstance = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Hosts control on standIn. CreateSink is not called: its ConnectionPointCookie would end
        /// the process under Mono.
        /// </summary>
        public static void Attach(AxWebkitOCX control, StandInControl standIn)
        {
            typeof(AxHost).GetField("instance", NonPublicInstance).SetValue(control, standIn);
            typeof(AxWebkitOCX).GetMethod("AttachInterfaces", NonPublicInstance).Invoke(control, null);
            int cookie;
            standIn.Advise(new AxWebkitOCXEventMulticaster(control), out cookie);
        }
    }
}
