namespace B
{
    /// <summary>
    /// Takes no arguments and returns a bool.
    /// </summary>
    public delegate bool BoolFunc();
}
