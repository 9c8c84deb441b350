namespace f
{
    /// <summary>
    /// The application object and the link to the ping service.
    /// </summary>
    public static class AppServices
    {
        private static readonly AppController app = new AppController();
        private static readonly PingServiceClient pingService = new PingServiceClient();

        public static AppController A() => app;

        // The object given to a page's scripts: the one passed, else the application object.
        public static object A(object arg) => arg ?? app;

        public static PingServiceClient B() => pingService;
    }
}
