namespace Evtero.Scene
{
    /// <summary>A scene object whose content (e.g. the texture it renders) another scene object takes.</summary>
    public interface IContentProducer
    {
    }
}
