/*
 * LoadScreenPopupsController runs as a child of a started, do-nothing parent controller. Its
 * settings, features and analytics are stubs, and its other constructor dependencies are null.
 * Awaiting AddAndWaitResult runs the job until it yields its Unit result. The test then checks the
 * funnel events it logged, in order, and that the controller ended disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Arena.Load.LoadScreenPopups;
using Core.Controllers.Infra;
using EventStreaming;
using Evtero;
using SM.Segmentation.API;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using Xunit;

namespace Renvatra.Tests.Load
{
    // The loading popups job: once the load screen is ready it checks the GDPR popup (shown by
    // DataProtectionRegulationController when GdprShowDuringLoading is on) and completes, logging its funnel.
    public class LoadScreenPopupsControllerTests
    {
        /// <summary>
        /// Host-only controller with empty lifecycle hooks; it is started before the child is
        /// added.
        /// </summary>
        private class ParentController : ControllerBase
        {
            protected override void OnInitialize() { }
            protected override void OnStart() { }
            protected override void OnStop() { }
            protected override void OnDispose() { }
        }

        /// <summary>
        /// The popups are enabled and ready from the start; ReadyToShowChanged is never raised.
        /// </summary>
        private class Settings : ILoadScreenPopupsSettings
        {
            public event Action ReadyToShowChanged = () => { };
            public bool IsEnabled => true;
            public bool IsReadyToShow { get; set; } = true;
        }

        /// <summary>
        /// Reports the features as already updated and every feature as disabled.
        /// </summary>
        private class Features : IFeatureProvider
        {
            public event Action FeatureUpdated = () => { };
            public event Action ActiveFeatureSetChanged = () => { };
            public bool IsFeaturesUpdated => true;
            public bool IsSegmentIdEnabled(GameFeature feature) => false;
            public bool IsFeatureEnabled(GameFeature feature) => false;
            public bool IsFeatureIdEnabled(GameFeatureString featureId) => false;
            public void DisableFeature(GameFeature feature) { }
        }

        /// <summary>
        /// Keeps only each event's event_type, in arrival order; forced events go to the same list.
        /// </summary>
        private class Analytics : IRenvatraAnalytics
        {
            public readonly List<string> Logged = new List<string>();
            public void LogEvent(EventStreamEvent @event) => Logged.Add(@event.event_type);
            public void LogEventForce(EventStreamEvent @event) => Logged.Add(@event.event_type);
            /// <summary>
            /// A builder with fresh funnel and timer contexts and null as its last argument.
            /// </summary>
            public EventStreamEventBuilder CreateEventBuilder(EventStreamEvent e) =>
                new EventStreamEventBuilder(new FunnelContext(), new TimerContext(), e, null);
        }

        [Fact]
        public async Task With_gdpr_during_loading_off_the_job_shows_nothing_and_completes_its_funnel()
        {
            // The parent is built and started before the child job is added to it.
            var parent = new ControllerBuilder<ParentController>(new ParentController()).Build();
            parent.Start();
            var analytics = new Analytics();
            var controller = new LoadScreenPopupsController(null, null, new Features(), null, new Settings(), null, analytics);

            // Completes when the controller delivers its Unit result to the parent.
            await parent.AddAndWaitResult<LoadScreenPopupsController, Unit>(new ControllerBuilder<LoadScreenPopupsController>(controller));

            // Only the start and all-complete funnel events, with no popup events between them.
            Assert.Equal(new[] { "LOADING_POPUPS_START", "LOADING_POPUPS_ALL_COMPLETE" }, analytics.Logged.ToArray());
            // Disposed shows the child was torn down after finishing.
            Assert.Equal(ControllerState.Disposed, controller.State);
        }
    }
}
