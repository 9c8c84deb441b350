/*
 * Makes the data folder the application root and runs the collector hub service on it until
 * Ctrl+C. The using block disposes the service before Main returns 0.
 */
using System;
using System.IO;
using System.Threading;
using CollectorHub;
using Seldevel.Settings;

namespace Seldevel
{
    /// <summary>
    /// The ping service: dotnet run --project 001_Seldevel -- &lt;data folder&gt;. It restores the
    /// folder's sessions and runs until Ctrl+C.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no argument the current directory is used, and the path is made absolute.
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            Directory.CreateDirectory(folder);
            global::c.AppDataPaths.A().SetRoot(folder);
            var stop = new ManualResetEventSlim(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                // Cancelling the default termination lets Main leave the using block and dispose
                // the service, so the process does not end at once.
                e.Cancel = true;
                stop.Set();
            };
            using (var service = new CollectorHubService(new global::c.ServerEnvironment(), null, new SettingStorage(folder, null), new B.MasterDataStore(folder), null))
            {
                Console.WriteLine("Ping service on " + folder + ": " + service.RunningCollectorCount() + " of " + service.CollectorCount() + " collectors running. Ctrl+C stops it.");
                stop.Wait();
            }

            return 0;
        }
    }
}
