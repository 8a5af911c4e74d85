/*
 * Wires an event bus and its command machinery in an Autofac container, binds two integer commands
 * under the topic Math, and calls them through the generic command proxy. The commands can be
 * reached only between BindAll and Dispose, and a call before binding or after disposal throws a
 * binding exception. A sequence binding passes each command's result on as the next command's
 * input.
 */
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Topics;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    public class EventBusCommandsTests
    {
        /// <summary>
        /// Doubles its input; the result is set synchronously and the returned task is already
        /// complete.
        /// </summary>
        public class Twice : EventBusCommand<int>
        {
            public Twice(ResponseWithTopic responseWithTopic, IEventBusService busService) : base(responseWithTopic, busService) { }

            protected override Task ProcessCommand(int param)
            {
                Result = param * 2;
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Sets its result only after yielding; the chain still returns 43, so the proxy waits for
        /// the task before reading Result.
        /// </summary>
        public class PlusOne : EventBusCommand<int>
        {
            public PlusOne(ResponseWithTopic responseWithTopic, IEventBusService busService) : base(responseWithTopic, busService) { }

            protected override async Task ProcessCommand(int param)
            {
                await Task.Yield();
                Result = param + 1;
            }
        }

        public class MathBinder : GenericCommandBinder
        {
#pragma warning disable CS0618
            /// <summary>
            /// Binds Twice under the name Twice, and the chain Twice then PlusOne under
            /// TwicePlusOne: 21 becomes 21 * 2 = 42 and then 42 + 1 = 43.
            /// </summary>
            public MathBinder(IEventBusSubscriber subscriber) : base(subscriber, "Math")
            {
                Bind("Twice").To<Twice>().Build();
                Bind("TwicePlusOne").To<Twice>().To<PlusOne>().InSequence().Build();
            }
#pragma warning restore CS0618
        }

        private static IContainer Container()
        {
            var builder = new ContainerBuilder();
            // One bus instance serves as service, publisher and subscriber, so the binder's
            // subscriptions and the proxy's calls meet on the same bus.
            builder.RegisterType<EventBusService>().As<IEventBusService>().As<IEventBusPublisher>().As<IEventBusSubscriber>().SingleInstance();
            builder.RegisterType<EventBusConfiguration>().As<IEventBusConfiguration>();
            builder.RegisterType<EventBusProxyStorage>().SingleInstance();
            builder.RegisterType<EventBusCommandsFactory>().As<IEventBusCommandsFactory>();
            builder.RegisterType<EventBusErrorHandlersFactory>().As<IEventBusErrorHandlersFactory>();
            builder.RegisterType<GenericCommandProxy>().AsSelf();
            // A single binder instance, so the one the test resolves is the one the bindings were
            // made on.
            builder.RegisterType<MathBinder>().As<IEventBusCommandsBinder>().SingleInstance();
            builder.RegisterType<Twice>();
            builder.RegisterType<PlusOne>();
            return builder.Build();
        }

        [Fact]
        public async Task A_proxy_runs_the_bound_commands_and_returns_their_result_only_while_they_are_bound()
        {
            using (var container = Container())
            {
                var proxy = container.Resolve<GenericCommandProxy>();
                var binder = container.Resolve<IEventBusCommandsBinder>();
                // Before BindAll nothing is bound, so the call through the non-generic overload
                // fails.
                await Assert.ThrowsAsync<EventBus.Extensions.RemoteApi.BindingException>(() => proxy.Execute("Math", "Twice", (object)21));

                binder.BindAll();
                Assert.Equal(42, await proxy.Execute<int, int>("Math", "Twice", 21));
                Assert.Equal(43, await proxy.Execute<int, int>("Math", "TwicePlusOne", 21));

                // Disposing the binder removes its bindings, and the same call fails again.
                binder.Dispose();
                await Assert.ThrowsAsync<EventBus.Extensions.RemoteApi.BindingException>(() => proxy.Execute("Math", "Twice", (object)21));
            }
        }
    }
}
