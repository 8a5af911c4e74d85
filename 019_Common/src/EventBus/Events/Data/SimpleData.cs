namespace EventBus.Events.Data
{
    /// <summary>Data of an event that carries nothing (PublishSimple).</summary>
    public class SimpleData
    {
    }
}
