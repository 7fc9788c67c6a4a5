/*
 * Lets a long-running foreground thread pump its pending WPF dispatcher work, at most once per 20
 * ms per thread, and skips background threads and re-entrant calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public class VPBackgroundThreadingDispatcher
    {
        /// <summary>
        /// Each thread keeps its own deadline, and the default DateTime.MinValue lets a thread's
        /// first call pump.
        /// </summary>
        [ThreadStatic]
        private static DateTime _nextDispatchTime;
        private static readonly HashSet<Thread> RecursionProtection = new HashSet<Thread>();

        public static void DoEvents()
        {
            if ((Thread.CurrentThread.IsBackground == true) || RecursionProtection.Contains(Thread.CurrentThread))
            {
                return;
            }

            try
            {
                RecursionProtection.Add(Thread.CurrentThread);

                var now = DateTime.Now;
                // A call within 20 ms of the last pump returns at once, and the finally block
                // still removes the thread.
                if (now < _nextDispatchTime)
                {
                    return;
                }

                _nextDispatchTime = now.AddMilliseconds(20);
                var frame = new DispatcherFrame();
                // The nested frame ends only when this Background-priority callback runs, so
                // queued work of higher priority, such as input and rendering, is processed first.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                                                         new Action(() => { frame.Continue = false; }));
                Dispatcher.PushFrame(frame);
            }
            finally
            {
                RecursionProtection.Remove(Thread.CurrentThread);
            }
        }

        /// <summary>
        /// 현재 스레드가 백그라운드 스레드에서 동작중인가
        /// </summary>
        public static bool IsCurrentThreadBackground()
        {
            return Thread.CurrentThread.IsBackground;
        }
    }
}
