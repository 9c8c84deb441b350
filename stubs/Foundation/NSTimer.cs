// Stands in for Foundation's NSTimer (macOS). There is no run loop here, so a scheduled timer
// fires at once.
using System;

namespace Foundation
{
    public class NSTimer : NSObject
    {
        public static NSTimer CreateScheduledTimer(TimeSpan interval, Action<NSTimer> action)
        {
            var timer = new NSTimer();
            action(timer);
            return timer;
        }
    }
}
