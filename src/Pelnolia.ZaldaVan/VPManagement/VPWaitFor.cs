/*
 * Adds up elapsed milliseconds that the caller reports and sets IsDone once the total reaches the
 * timeout; Reset starts over. Example: with a 500 ms timeout, five AddDuration(100) calls reach
 * 500 and set IsDone.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public class VPWaitFor
    {
        private int _duration;

        public bool IsDone { get; set; }
        public TimeSpan TimeOutTime { get; private set; }

        public VPWaitFor(TimeSpan timeoutTime)
        {
            // Timeouts under 10 ms are replaced by 10 seconds.
            if (timeoutTime.TotalMilliseconds < 10)
                timeoutTime = TimeSpan.FromSeconds(10);
            TimeOutTime = timeoutTime;
        }

        public void AddDuration(int msec)
        {
            _duration += msec;
            if (TimeoutOccurred)
                IsDone = true;
        }

        public void Reset()
        {
            _duration = 0;
            IsDone = false;
        }

        public int Duration => _duration;
        public bool TimeoutOccurred => _duration >= TimeOutTime.TotalMilliseconds;
    }
}
