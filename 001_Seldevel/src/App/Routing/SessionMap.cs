/*
 * Concurrent map from string keys to BucketMap instances; it adds no members of its own.
 */
using System.Collections.Concurrent;
using c;
using Seldevel.Utils;

namespace App.Routing
{
    public class SessionMap : ConcurrentDictionary<string, BucketMap>
    {
    }
}
