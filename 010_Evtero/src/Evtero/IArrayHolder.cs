/*
 * Gives access to an array of T through a get-only property.
 */
namespace Evtero
{
    public interface IArrayHolder<T>
    {
        T[] Array { get; }
    }
}
