/*
 * Passes the analytics and event streaming services to the log configurator and then finishes at
 * once. Starting the controller is its whole job, and it completes with an empty result within the
 * same call.
 */
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Network;
using DT;
using SYDENOR.Common.ConfigSystem;
using BRITEVEX.Shared;
using BRITEVEX.Arena.Services.EventParams;
using BRITEVEX.Arena.Svc;
using BRITEVEX.Arena.Svc.Presenters;
using XLog;
using Evtero;
using Evtero.SceneV2;
using StarMaidLogicProxy;
using StarMaidLogicProxy.Objects;
using BRITEVEX.Shared.Entities.VirtualKeys;
using BRITEVEX.Arena.Notifications;
using BRITEVEX.Shared.Svc.Context;
using BRITEVEX.Shared.Analytics;
using EventStreaming;
using BRITEVEX.Arena.Configs;
using BRITEVEX.Arena.Dev;

namespace BRITEVEX.Arena.Init
{
    public class PostInitConfigurationController : ControllerWithResultBase
    {
        private readonly IGoogleAnalytics _googleAnalytics;
        private readonly IEventStreaming _eventStreaming;

        public PostInitConfigurationController(IGoogleAnalytics googleAnalytics, IEventStreaming eventStreaming)
        {
            _googleAnalytics = googleAnalytics;
            _eventStreaming = eventStreaming;
        }

        /// <summary>
        /// OnStart finishes in the same call with no waiting, which fits this flag.
        /// </summary>
        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            RenvatraLogConfigurator.ProvideGoogleAnalytics(_googleAnalytics);
            RenvatraLogConfigurator.ProvideEventStreaming(_eventStreaming);
            
            // Sets the controller's empty result right after both services are handed over.
            // Without this call, no result would ever be produced.
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
