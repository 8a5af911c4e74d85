/*
 * Registers the machine layer's services with Autofac. Bet managers and game API providers are
 * keyed by ApiType, so the Nre or Ore implementation is chosen by key when resolved. Types without
 * a lifetime setting get a new instance on each resolve, while others share one instance per
 * lifetime scope.
 */
using Autofac;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Tournamania;
using BRITEVEX.Machines.Tournamania.Controllers;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common;
using BRITEVEX.Machines.Controllers.Popups;

namespace BRITEVEX.Machines
{
    public class MachinesCompositionModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Registered only under a key, so resolving BetManager without an ApiType key finds
            // none of these.
            builder.RegisterType<NreBetManager>().Keyed<BetManager>(ApiType.Nre);
            builder.RegisterType<OreBetManager>().Keyed<BetManager>(ApiType.Ore);
            builder.RegisterType<GameApiOreProvider>().Keyed<IGameApi>(ApiType.Ore);
            builder.RegisterType<GameApiNreProvider>().Keyed<IGameApi>(ApiType.Nre);
            builder.RegisterType<SlotPreloaderStrategy>();
            builder.RegisterType<BonusXmlPreloaderStrategy>();
            builder.RegisterType<NewEngineBonusPreloaderStrategy>();
            builder.RegisterType<MiniGameFactory>();
            builder.RegisterType<BonusPreloaderStrategyFactory>();
            builder.RegisterType<ContestModelBuilder>();
            builder.RegisterType<NoRequestBonusXmlPreloaderStrategy>();
            // One instance is shared within the lifetime scope tagged "Game" and its child scopes,
            // and resolving it outside such a scope fails.
            builder.RegisterType<MachinesProviderFactory>().InstancePerMatchingLifetimeScope("Game");
            builder.RegisterType<ComponentFactory>();
            builder.RegisterType<SlotFactory>().AsSelf().As<ISlotFactory>().InstancePerLifetimeScope();
            // Autofac uses the last registration by default, so this per-scope lifetime is the one
            // that applies.
            builder.RegisterType<MiniGameFactory>().InstancePerLifetimeScope();

            // The container does not dispose these instances, so whoever resolves them must
            // dispose them.
            builder.RegisterType<MachinesViewContext>().ExternallyOwned();
            builder.RegisterType<MachineUnlockedPopupController>().ExternallyOwned();
            builder.RegisterType<TournamaniaGameController>().ExternallyOwned();
            builder.RegisterType<StandaloneAvatarProvider>().InstancePerMatchingLifetimeScope("Game");
        }
    }
}
