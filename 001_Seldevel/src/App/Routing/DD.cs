namespace App.Routing
{
    /// <summary>
    /// Fired for every completed trace; routeIsNew tells that its route was not known before.
    /// </summary>
    public delegate void DD(c.TimeSlot trace, bool routeIsNew);
}
