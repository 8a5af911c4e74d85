/*
 * Adds Autofac modules to a running app on demand: feature modules when a segmentation profile
 * arrives, and bonus game modules when the event bus sends a bonus registration request. Each path
 * builds a fresh ContainerBuilder, imports the chosen modules through DynamicImport, and merges
 * the builder into an existing registry. Two dictionaries used as sets make each feature and each
 * bonus module register at most once for the life of the handler. SetComponentContext must be
 * called before the first bonus request, because that path updates the context's registry.
 */
namespace BRITEVEX.Arena.Bootstrap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Autofac;
    using AutofacExtensions;
    using BastilleBonus.Registration;
    using EventBus;
    using EventBus.Events.Data;
    using SM.ArcDeTriompheBonus.Registration;
    using global::BonusGame.Api.Model.Dto;
    using SM.CashOrSmashBonus.Registration;
    using SM.EiffelTowerBonus.Registration;
    using SM.FancyWheelsBonus.Registration;
    using SM.Lucky8DiceBonus.Registration;
    using SM.MoulinRougeBonus.Registration;
    using SM.NewsFeed.Registration;
    using SM.NotreDameBonus.Registration;
    using SM.RoyalFlipBonus.Registration;
    using SM.Segmentation.API;
    using BRITEVEX.Shared.DynamicImport;
    using SM.WhoWantsToBeAMillionaire.Registration;
    using BRITEVEX.Widgets.Registration;
    using EventBus.Request.Subscribe;

    public class ModulesUpdaterHandler : IDisposable
    {
        private readonly IContainer _container;
        private readonly IEventBusService _eventBusService;
        private readonly IDisposable _registerEvent;
        /// <summary>
        /// Set only by SetComponentContext and null until then.
        /// </summary>
        private Autofac.IComponentContext _componentContext;

        /// <summary>
        /// Keys are feature names or segment strings, and values are always true. Both check
        /// methods share this set, so a segment string equal to a feature name counts as already
        /// added.
        /// </summary>
        private readonly Dictionary<string, bool> _createdModulesByFeature = new Dictionary<string, bool>();
        /// <summary>
        /// Keys are module class names added by AddBonus; the set is never cleared.
        /// </summary>
        private readonly Dictionary<string, bool> _createdBonuses = new Dictionary<string, bool>();

        public ModulesUpdaterHandler(IEventBusService eventBusService, IContainer container)
        {
            _container = container;
            _eventBusService = eventBusService;
            // The subscription lasts until Dispose, and each request on this topic runs
            // RegisterBonusGame.
            _registerEvent = _eventBusService.SubscribeRequest<BonusGameData, UnitSerializable>("SM.BonusGame", "StartBonusGameRegistration", RegisterBonusGame);
        }

        public void SetComponentContext(Autofac.IComponentContext componentContext)
        {
            _componentContext = componentContext;
        }

        public async Task UpdateModulesBySegments(SegmentationProfile segmentationProfile)
        {
            // Registrations go into a new builder and are merged only after every import has
            // finished; with no new features, the update adds nothing.
            var builder = new ContainerBuilder();
            await RegisterModules(segmentationProfile, builder);
            // Autofac's Update adds the builder's registrations to the existing container.
            builder.Update(_container);
        }

        private async Task RegisterModules(SegmentationProfile segmentationProfile, ContainerBuilder builder)
        {
            // Each feature is checked and imported in turn, so the second import starts only after
            // the first completes.
            if (IsNeedToAddModule(segmentationProfile, GameFeature.OctopusStars_Swiffy))
            {
                await DynamicImport.Import(() => builder.RegisterModule(new WidgetsModule()));
            }

            if (IsNeedToAddModule(segmentationProfile, GameFeature.NewsFeed))
            {
                await DynamicImport.Import(() => builder.RegisterModule(new NewsFeedModule()));
            }
        }

        public void Dispose()
        {
            // Ends the event bus subscription; registered modules and both sets remain.
            _registerEvent.Dispose();
        }

        private bool IsNeedToAddModule(SegmentationProfile segmentationProfile, GameFeature feature)
        {
            var key = feature.ToString();
            // For example, the first profile containing NewsFeed returns true and records the
            // feature, and any later profile returns false. The key is recorded before the import
            // runs, so a failed import is not tried again.
            var isFound = segmentationProfile.Contains(feature) && !_createdModulesByFeature.ContainsKey(key);
            if (isFound)
            {
                _createdModulesByFeature.Add(key, true);
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool IsNeedToAddModuleBySegment(SegmentationProfile segmentationProfile, string segment)
        {
            // Same rule as IsNeedToAddModule, with the raw segment string as the key.
            var isFound = segmentationProfile.Contains(segment) && !_createdModulesByFeature.ContainsKey(segment);
            if (isFound)
            {
                _createdModulesByFeature.Add(segment, true);
                return true;
            }
            else
            {
                return false;
            }
        }

        private async Task<UnitSerializable> RegisterBonusGame(BonusGameData data, CancellationTokenSource token)
        {
            // The id lists do not overlap, and matching is exact and case-sensitive, so one
            // request adds at most one module name; for example, a type of "GoingOut_mfe" selects
            // EiffelTowerModule. An unknown type leaves the list empty, the update then adds
            // nothing, and the reply is still Nothing.
            var builder = new ContainerBuilder();
            var bonuses = new List<string>();
            CheckBonusRegistration(bonuses, data, new[] {"LaRouge_mfe", "LaRouge"}, nameof(MoulinRougeBonusModule));
            CheckBonusRegistration(bonuses, data, new[] {"Bastille_mfe", "Bastille"}, nameof(BastilleBonusModule));
            CheckBonusRegistration(bonuses, data, new[] {"EiffelTower_mfe", "EiffelTower", "GoingOut_mfe", "GoingOut"}, nameof(EiffelTowerModule));
            CheckBonusRegistration(bonuses, data, new[] {"ArcDeTriomphe_mfe", "ArcDeTriomphe"}, nameof(ArcDeTriompheBonusModule));
            CheckBonusRegistration(bonuses, data, new[] {"NotreDame_mfe", "NotreDame"}, nameof(NotreDameBonusModule));
            CheckBonusRegistration(bonuses, data, new[] {"Smashomania_mfe", "Smashomania", "SmashomaniaSlotoQuest", "Smasholoco_mfe", "Smasholoco", "SmasholocoSlotoQuest"}, nameof(CashOrSmashModule));
            CheckBonusRegistration(bonuses, data, new[] {"AmazeMeDice", "AmazeMeDiceSlotoQuest", "AmazeMeDice_mfe", "OuterSpaceDice", "OuterSpaceDiceSlotoQuest", "OuterSpaceDice_mfe"}, nameof(Lucky8DiceBonusModule));
            CheckBonusRegistration(bonuses, data, new[] {"MirrorMeIfYouCan", "MirrorMeIfYouCanSlotoQuest", "MirrorMeIfYouCan_mfe", "MedusaMagicMirror", "MedusaMagicMirrorSlotoQuest", "MedusaMagicMirror_mfe"}, nameof(WhoWantsToBeMillionaireBonusModule));
            CheckBonusRegistration(bonuses, data, new[] {"RoyalFlip_mfe", "RoyalFlip"}, nameof(RoyalFlipModule));
            CheckBonusRegistration(bonuses, data, new[] {"FancyWheels", "FancyWheels_mfe"}, nameof(FancyWheelsBonusModule));
            await AddBonuses(builder, bonuses);
            // Merges into the registry from SetComponentContext rather than into the constructor's
            // container.
            builder.Update(_componentContext.ComponentRegistry);
            return UnitSerializable.Nothing;
        }

        private bool IsBonusAdded(string bonusId)
        {
            return _createdBonuses.ContainsKey(bonusId);
        }

        private static void CheckBonusRegistration(List<string> bonuses, BonusGameData data, string[] ids, string moduleId)
        {
            // Adds moduleId once for each matching id; ids within a list are distinct, so it is
            // added at most once.
            var type = data.Type;
            foreach (var id in ids)
            {
                if (id == type)
                {
                    bonuses.Add(moduleId);
                }
            }
        }

        private async Task AddBonuses(ContainerBuilder builder, List<string> bonuses)
        {
            // Imports run one after another in list order.
            foreach (var bonus in bonuses)
            {
                await AddBonus(builder, bonus);
            }
        }

        private Task AddBonus(ContainerBuilder builder, string bonusId)
        {
            // The name is marked before the import runs; a name already marked, or one that
            // matches no branch, returns a completed task without importing.
            if (!IsBonusAdded(bonusId))
            {
                _createdBonuses.Add(bonusId, true);

                if (bonusId == nameof(MoulinRougeBonusModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new MoulinRougeBonusModule()));
                }

                if (bonusId == nameof(BastilleBonusModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new BastilleBonusModule()));
                }

                if (bonusId == nameof(EiffelTowerModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new EiffelTowerModule()));
                }

                if (bonusId == nameof(ArcDeTriompheBonusModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new ArcDeTriompheBonusModule()));
                }

                if (bonusId == nameof(NotreDameBonusModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new NotreDameBonusModule()));
                }

                if (bonusId == nameof(CashOrSmashModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new CashOrSmashModule()));
                }

                if (bonusId == nameof(Lucky8DiceBonusModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new Lucky8DiceBonusModule()));
                }

                if (bonusId == nameof(WhoWantsToBeMillionaireBonusModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new WhoWantsToBeMillionaireBonusModule()));
                }

                if (bonusId == nameof(RoyalFlipModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new RoyalFlipModule()));
                }

                if (bonusId == nameof(FancyWheelsBonusModule))
                {
                    return DynamicImport.Import(() => builder.RegisterModule(new FancyWheelsBonusModule()));
                }
            }

            return Task.CompletedTask;
        }
    }
}
