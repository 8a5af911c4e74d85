/*
 * Checks how FeatureOfferController ends in response to events on one bus topic: first as the
 * child of a started panel, then as a controller started and stopped on its own. AddAndWaitResult
 * ties the child's result to a task that the purchase event completes with true. A controller
 * stopped before any purchase completes with false, and a purchase event published afterwards does
 * not turn that into true.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.FeatureOffer.Controller;
using Xunit;

namespace Renvatra.Tests.Shared
{
    // The top panel keeps a FeatureOfferController as its child while up: true once a feature offer is bought, false
    // when the panel stops it first.
    public class FeatureOfferControllerTests
    {
        private class Panel : ControllerBase
        {
            protected override void OnInitialize() { }
            protected override void OnStart() { }
            protected override void OnStop() { }
            protected override void OnDispose() { }
        }

        [Fact]
        public async Task An_offer_bought_with_its_quantity_completes_with_true_and_a_stop_first_with_false()
        {
            // The same bus instance goes to both controllers, and the test drives them only by
            // publishing on it.
            var bus = new EventBusService(null);
            var panel = new ControllerBuilder<Panel>(new Panel()).Build();
            panel.Start();
            var bought = panel.AddAndWaitResult<FeatureOfferController, bool>(new ControllerBuilder<FeatureOfferController>(new FeatureOfferController(bus)));
            // The quantity variant carries a payload, 3, through Publish, while the second case
            // uses PublishSimple with no payload. Both use "FeatureOfferTopic".
            bus.Publish("FeatureOfferTopic", "FeatureOfferBoughtSuccessfullyWithQuantity", 3);
            Assert.True(await bought);

            // This controller is built and run without a parent, so its Result task is awaited
            // directly.
            var offer = new ControllerBuilder<FeatureOfferController>(new FeatureOfferController(bus)).Build();
            offer.Start();
            offer.Stop();
            bus.PublishSimple("FeatureOfferTopic", "FeatureOfferBoughtSuccessfully");
            Assert.False(await offer.Result);
        }
    }
}
