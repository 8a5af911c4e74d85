using Autofac;

namespace BRITEVEX.EventBusExtensions.RequestCommands {
    /// <summary>
    /// The request command registration as CollectiblesModule writes it, naming the command's event bus source and event
    /// name: the same registration as <see cref="EventBusRequestCommandRegistrationExtension.RegisterCommand{TArg,TResponse,TCommand}"/>
    /// (the source is the topic the subscriber listens on), in the authenticated scope.
    /// </summary>
    public static class EventBusRequestCommandSourceRegistrationExtension {
        public static void RegisterCommand<TArg, TResponse, TCommand>(this ContainerBuilder builder, string source, string name) where TArg : EventBus.Events.Data.IFastDeserializable, new() where TResponse : EventBus.Events.Data.IFastSerializable where TCommand : IEventBusRequestCommand<TArg, TResponse> {
            EventBusRequestCommandRegistrationExtension.RegisterCommand<TArg, TResponse, TCommand>(builder, source, name, null);
        }
    }
}
