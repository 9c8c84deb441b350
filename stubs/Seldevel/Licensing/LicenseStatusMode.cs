// Stands in for the licence service's mode. The first member is the unlicensed value and the
// default; nothing in this project makes the mode licensed.
namespace Seldevel.Licensing
{
    public enum LicenseStatusMode
    {
        Unlicensed,
        Licensed
    }
}
