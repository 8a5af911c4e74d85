/*
 * A command proxy with no behaviour of its own beyond its base, plus extension methods that call
 * its Execute with typed payloads and cast the returned object to the caller's response type. The
 * synchronous variants block the calling thread until the task finishes. The variants without a
 * payload send a shared object instead of null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;

namespace BRITEVEX.EventBusExtensions.Commands
{
    [System.Obsolete("Use IEventBusRequestCommand instead. Details: https://wiki.example/display/DOCS/Modules+handbook#Moduleshandbook-EventBusRequestCommand")]
    public class GenericCommandProxy : EventBusCommandsProxy<object, object>
    {
        public GenericCommandProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings, IEventBusCommandsFactory factory, EventBusProxyStorage storage) : base(busService, bindings, factory, storage)
        {
        }
    }

    public static class GenericProxyExtensions
    {
        /// <summary>
        /// Sent as the payload by the overloads that take none, so Execute never receives null from
        /// them.
        /// </summary>
        private static readonly object NullObject = new object();

        public static async Task<TResponse> Execute<TResponse, TRequest>(this GenericCommandProxy proxy, string topic, string eventName, TRequest payLoad)
        {
            return (TResponse) await proxy.Execute(topic, eventName, payLoad);
        }

        public static async Task Execute<TRequest>(this GenericCommandProxy proxy, string topic, string eventName, 
            TRequest payLoad)
        {
            await proxy.Execute(topic, eventName, payLoad);
        }

        public static TResponse ExecuteSync<TResponse>(this GenericCommandProxy proxy, string topic, string eventName,
            object payLoad)
        {
            // GetAwaiter().GetResult() rethrows the task's exception directly rather than wrapped
            // in an AggregateException. A result of another type makes the cast throw
            // InvalidCastException.
            return (TResponse)proxy.Execute(topic, eventName, payLoad).GetAwaiter().GetResult();     
        }

        public static TResponse ExecuteSync<TResponse>(this GenericCommandProxy proxy, string topic, string eventName)
        {
            return (TResponse) proxy.Execute(topic, eventName, NullObject).GetAwaiter().GetResult();
        }

        public static void ExecuteSync(this GenericCommandProxy proxy, string topic, string eventName)
        {
             proxy.Execute(topic, eventName, NullObject).GetAwaiter().GetResult();
        }
    }
}
