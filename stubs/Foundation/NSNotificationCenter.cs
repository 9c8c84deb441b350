// Stands in for Foundation's NSNotificationCenter (macOS): it keeps its observers; nothing here
// posts notifications.
using System;
using System.Collections.Generic;

namespace Foundation
{
    public class NSNotificationCenter
    {
        private readonly List<NSObject> observers = new List<NSObject>();

        public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();

        public NSObject AddObserver(NSString name, Action<NSNotification> handler, NSObject fromObject)
        {
            var observer = new NSObject();
            observers.Add(observer);
            return observer;
        }

        public void RemoveObserver(NSObject observer)
        {
            observers.Remove(observer);
        }
    }
}
