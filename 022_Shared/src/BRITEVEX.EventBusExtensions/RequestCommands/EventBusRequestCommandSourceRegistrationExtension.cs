/*
 * Registers an event bus request command under a source and a name. It calls the four-argument
 * RegisterCommand with null as the final argument. The argument type must be fast-deserializable
 * and have a parameterless constructor.
 */
using Autofac;

namespace BRITEVEX.EventBusExtensions.RequestCommands {
    public static class EventBusRequestCommandSourceRegistrationExtension {
        public static void RegisterCommand<TArg, TResponse, TCommand>(this ContainerBuilder builder, string source, string name) where TArg : EventBus.Events.Data.IFastDeserializable, new() where TResponse : EventBus.Events.Data.IFastSerializable where TCommand : IEventBusRequestCommand<TArg, TResponse> {
            EventBusRequestCommandRegistrationExtension.RegisterCommand<TArg, TResponse, TCommand>(builder, source, name, null);
        }
    }
}
