namespace Seldevel.Model
{
    /// <summary>
    /// None means no score yet.
    /// </summary>
    public enum QualityCategoryPS
    {
        None,
        Good,
        Fair,
        Poor
    }
}
