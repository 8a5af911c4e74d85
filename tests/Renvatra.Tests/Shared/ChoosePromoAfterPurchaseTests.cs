/*
 * Wires an Autofac container with the event bus, a ChoosePromo command binder and the
 * after-purchase controllers. A publish on Payments/SuccessfulCoinsPurchase makes the controller
 * pick a poll from IChoosePromoApi.GetAssigned and send ChoosePromoShow. The bound ShowCommand
 * records the context it receives in the singleton Shown. The test waits on that collection,
 * because the command may complete off the test's thread. The second case runs the root controller
 * and publishes a machine's SceneInitialized first, so the show arrives in that machine's view
 * context.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.ChoosePromo.API;
using BRITEVEX.ChoosePromo.API.Api;
using BRITEVEX.ChoosePromo.API.Dto;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Topics;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Shared.ChoosePromoAfterPurchase;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.UI;
using XLog;
using Xunit;

namespace Renvatra.Tests.Shared
{
    // Inside a machine, after a successful coins purchase (BuyCoinsResultCommand publishes it), the first assigned
    // poll not voted in yet is shown through the ChoosePromo/ChoosePromoShow command, its source the purchase.
    public class ChoosePromoAfterPurchaseTests
    {
        /// <summary>
        /// One instance for the whole container, so the command and the test see the same
        /// collection. Blocking lets the test wait with a timeout.
        /// </summary>
        public sealed class Shown
        {
            public readonly BlockingCollection<ChoosePromoContext> Contexts = new BlockingCollection<ChoosePromoContext>();
        }

        public class ShowCommand : EventBusCommand<ChoosePromoContext>
        {
            private readonly Shown _shown;
            public ShowCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, Shown shown) : base(responseWithTopic, busService) { _shown = shown; }

            /// <summary>
            /// Records the context and completes at once with the result "closed".
            /// </summary>
            protected override Task ProcessCommand(ChoosePromoContext param)
            {
                _shown.Contexts.Add(param);
                Result = "closed";
                return Task.CompletedTask;
            }
        }

        public class Binder : GenericCommandBinder
        {
#pragma warning disable CS0618
            public Binder(IEventBusSubscriber subscriber) : base(subscriber, "ChoosePromo")
            {
                Bind("ChoosePromoShow").To<ShowCommand>().Build();
            }
#pragma warning restore CS0618
        }

        private sealed class Api : IChoosePromoApi
        {
            public Task<PollConfigDto> GetPoll(string pollId) => Task.FromResult<PollConfigDto>(null);
            public Task<PollPostResponseDto> PostPoll(string pollId, ChoosePromoSourceTrigger sourceTrigger, long sourceId, ChoosePromoSourceType sourceType, string[] choices) => Task.FromResult<PollPostResponseDto>(null);
            /// <summary>
            /// In order these are voted, null, open and later. The first entry that is not null and
            /// not voted is "open".
            /// </summary>
            public Task<PollConfigDto[]> GetAssigned() => Task.FromResult(new[]
            {
                new PollConfigDto { id = "voted", hasVoted = true }, null, new PollConfigDto { id = "open" }, new PollConfigDto { id = "later" }
            });
        }

        // The event bus with the ChoosePromo show command bound, and the feature's controllers.
        private static IContainer Build()
        {
            // Logging is set up only once across tests, when it has no config yet.
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
            var builder = new ContainerBuilder();
            // One EventBusService acts as service, publisher and subscriber, so what the test
            // publishes reaches the bound command and the controllers.
            builder.RegisterType<EventBusService>().As<IEventBusService>().As<IEventBusPublisher>().As<IEventBusSubscriber>().SingleInstance();
            builder.RegisterType<EventBusConfiguration>().As<IEventBusConfiguration>();
            builder.RegisterType<EventBusProxyStorage>().SingleInstance();
            builder.RegisterType<EventBusCommandsFactory>().As<IEventBusCommandsFactory>();
            builder.RegisterType<EventBusErrorHandlersFactory>().As<IEventBusErrorHandlersFactory>();
            builder.RegisterType<ChoosePromoShowCommandsProxy>();
            builder.RegisterType<Binder>().As<IEventBusCommandsBinder>().SingleInstance();
            builder.RegisterType<ShowCommand>();
            builder.RegisterType<Shown>().SingleInstance();
            builder.RegisterType<Api>().As<IChoosePromoApi>();
            builder.RegisterType<ChoosePromoAfterPurchaseController>();
            builder.RegisterType<ChoosePromoAfterPurchaseRootController>();
            builder.RegisterType<BRITEVEX.Shared.ControllerFactory>().As<BRITEVEX.Shared.IControllerFactory>();
            var container = builder.Build();
            // BindAll runs once the container is built and before any publish, so ChoosePromoShow
            // already has its command.
            container.Resolve<IEventBusCommandsBinder>().BindAll();
            return container;
        }

        [Fact]
        public void After_a_coins_purchase_the_first_poll_not_voted_in_is_shown_with_the_purchase_as_its_source()
        {
            using (var container = Build())
            {
                var controller = new ControllerBuilder<ChoosePromoAfterPurchaseController>(container.Resolve<ChoosePromoAfterPurchaseController>()).Build();
                // Start is where the controller begins reacting to the purchase event, so it comes
                // before the publish.
                controller.Start();

                // PaymentAttributeId 77 becomes the poll's SourceId.
                container.Resolve<IEventBusPublisher>().Publish("Payments", "SuccessfulCoinsPurchase", new BuyCoinsResult { PaymentAttributeId = 77 });

                // Waits up to 5000 ms for the command to run.
                Assert.True(container.Resolve<Shown>().Contexts.TryTake(out var shown, 5000));
                Assert.Equal("open", shown.Param.PollId);
                Assert.Equal(77, shown.Param.SourceId);
                Assert.Equal(ChoosePromoSourceType.MiniGameAfterPurchase, shown.Param.SourceType);
                controller.Stop();
            }
        }

        // The root runs in the lobby's context; a machine's scene (SceneInitialized) hands it the machine's context,
        // where the poll after a purchase made in that machine is shown.
        [Fact]
        public void After_a_coins_purchase_in_a_machine_the_poll_is_shown_in_the_machines_context()
        {
            using (var container = Build())
            {
                // Two separate contexts, so Assert.Same can tell which one the show used.
                IViewContext lobby = new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), new SYDENOR.Common.NavigationStack());
                IViewContext machine = new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), new SYDENOR.Common.NavigationStack());
                var root = new ControllerBuilder<ChoosePromoAfterPurchaseRootController>(container.Resolve<ChoosePromoAfterPurchaseRootController>()).WithContext(lobby).Build();
                root.Start();

                // Published before the purchase, so the root has switched to the machine's context
                // by the time the purchase arrives.
                container.Resolve<IEventBusPublisher>().Publish("SM.Machines:MachinesActivity", "SceneInitialized", machine);
                container.Resolve<IEventBusPublisher>().Publish("Payments", "SuccessfulCoinsPurchase", new BuyCoinsResult { PaymentAttributeId = 77 });

                Assert.True(container.Resolve<Shown>().Contexts.TryTake(out var shown, 5000));
                Assert.Same(machine, shown.Context);
                root.Stop();
                // Dispose follows Stop, inside the container's using block.
                root.Dispose();
            }
        }
    }
}
