namespace B
{
    /// <summary>
    /// Has no members; derived views inherit nothing from it.
    /// </summary>
    public class ViewBase
    {
    }
}
