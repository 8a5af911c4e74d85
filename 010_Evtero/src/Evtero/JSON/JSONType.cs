/*
 * Conversion hint: Int forces a long, and Array wraps a lone value in a list.
 */
namespace Evtero.JSON
{
    public enum JSONType
    {
        Auto,
        Int,
        Array,
    }
}
