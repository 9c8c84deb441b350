/*
 * Progress callback type: a percentage and a status text.
 */
namespace Seldevel.Model
{
    public delegate void Dq(float percent, string text);
}
