/*
 * Runs extra resolutions whenever two controllers are activated, so that a set of services is
 * created, or fetched from its shared lifetime, as a side effect of building the controller. Each
 * callback passed to OnComponentActivating resolves services from the activating context and
 * discards the results. Only the construction counts. Nothing else is registered here.
 */
using System.Collections.Generic;
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Login.API.Controller;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Arena.Load;
using BRITEVEX.Payments.API.Contracts.Monitors;
using BRITEVEX.Shared.InApp.Providers;
using BRITEVEX.Arena.Arena.Banner;
using BRITEVEX.Arena.Dev;
using BRITEVEX.Arena.Panels.Bonus;
using BRITEVEX.Shared.FreeSpins;
using BRITEVEX.Shared.InApp;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.Promotion.GameMania;
using BRITEVEX.Shared.Machines.Logic;
using SYDENOR.Common.DebugInfo;

namespace BRITEVEX.Arena.CompositionModules
{
    public class DependentActivationsModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.OnComponentActivating<LoginBaseController>(e =>
            {
                e.Context.Resolve<ParamsMapperBase>();
                e.Context.Resolve<AppMonitor>();
            });

            // Resolving these inside the LoadController callback ties their creation to that
            // controller being built, instead of to whoever first asks for them.
            builder.OnComponentActivating<LoadController>(e =>
            {
                e.Context.Resolve<InAppsProvider>();
                e.Context.Resolve<LobbyBannerPostersProvider>();
                e.Context.Resolve<InAppManager>();
                e.Context.Resolve<GameManiaService>();
                e.Context.Resolve<GamesUpdatesCenter>();
                e.Context.Resolve<NetworkConnectionMonitor>();
                e.Context.Resolve<IPaymentRecoverMonitor>();
                e.Context.Resolve<LocalNotificationsScheduler>();
                // Resolving IEnumerable makes Autofac build every registered IDebugService. If
                // none is registered, the result is an empty sequence rather than an error.
                e.Context.Resolve<IEnumerable<IDebugService>>();
                e.Context.Resolve<ExternalAppOpenService>();
            });
        }
    }
}
