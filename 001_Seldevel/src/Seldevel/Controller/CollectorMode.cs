/*
 * The modes a collector can run in; only names defined here.
 */
namespace Seldevel.Controller
{
    public enum CollectorMode
    {
        Standard,
        Magneto,
        Sentinel
    }
}
