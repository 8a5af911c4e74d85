namespace EventBus.Extensions.Commands
{
    /// <summary>A binder bound later than the others (LateGenericCommandProxy.Initialize).</summary>
    public interface ILateEventBusCommandsBinder : IEventBusCommandsBinder
    {
    }
}
