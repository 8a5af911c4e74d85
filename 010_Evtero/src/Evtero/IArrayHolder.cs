namespace Evtero
{
    /// <summary>
    /// Holds a set of items readable as an array (the entity engine's entity lists, <see cref="SetArray{T}"/>).
    /// </summary>
    public interface IArrayHolder<T>
    {
        T[] Array { get; }
    }
}
