using System;
using System.Collections.Generic;

namespace PingHistory
{
    /// <summary>
    /// The comments of a collector: text at a time.
    /// </summary>
    public class CommentList : List<KeyValuePair<DateTime, string>>
    {
        public void A(DateTime time, string text)
        {
            Add(new KeyValuePair<DateTime, string>(time, text));
        }
    }
}
