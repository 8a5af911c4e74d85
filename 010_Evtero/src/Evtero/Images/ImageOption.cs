/*
 * A value type that declares no fields or members.
 */
namespace Evtero.Images
{
    public struct ImageOption
    {
    }
}
