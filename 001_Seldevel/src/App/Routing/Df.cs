namespace App.Routing
{
    /// <summary>
    /// The cache's error callback, with a format and its arguments.
    /// </summary>
    public delegate void Df(string format, params object[] args);
}
