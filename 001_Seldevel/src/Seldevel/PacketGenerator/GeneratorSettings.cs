namespace Seldevel.PacketGenerator
{
    /// <summary>
    /// Settings of a remote packet generator; local probes use none.
    /// </summary>
    public class GeneratorSettings
    {
    }
}
