namespace Evtero.Scene
{
    /// <summary>A scene object that shows the content of producers, each in a numbered slot.</summary>
    public interface IContentConsumer
    {
        IContentProducer this[int index] { set; }
    }
}
