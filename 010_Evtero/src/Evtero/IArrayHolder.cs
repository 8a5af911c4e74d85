namespace Evtero
{
    /// <summary>Holds a set of items and hands them out as an array (see SetArray; Engine.GetEntities).</summary>
    public interface IArrayHolder<T>
    {
        T[] Array { get; }
    }
}
