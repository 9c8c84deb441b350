// Stands in for Foundation's NSObject (macOS). There is no run loop here: work for the main
// thread runs at once on the calling thread.
using System;

namespace Foundation
{
    public class NSObject
    {
        public void InvokeOnMainThread(Action action)
        {
            action();
        }
    }
}
