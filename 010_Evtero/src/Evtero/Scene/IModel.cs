namespace Evtero.Scene
{
    /// <summary>A model a scene object carries (kept in its ModelCollection by name).</summary>
    public interface IModel
    {
    }
}
