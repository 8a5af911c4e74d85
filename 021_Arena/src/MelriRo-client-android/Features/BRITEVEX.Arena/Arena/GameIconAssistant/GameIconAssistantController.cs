/*
 * Sends icon customization requests from the event bus to a customizer chosen by feature name. The
 * constructor indexes the injected customizers by their FeatureName. Initialization subscribes to
 * "GameIconAssistantModifyIcons" on "SM.Arena", and start publishes "GameIconAssistantInitialized"
 * on that same channel. Each request runs the matching customizer against the icon list held here,
 * together with the jackpot helper, room and navigation type that came in through Parameters.
 * Disposal releases the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Arena.Arena.Arena.Facelift;
using BRITEVEX.Arena.Arena.GameIconAssistant.GameIconBuilders;
using BRITEVEX.Arena.Arena.LinkedJackpot.Helpers;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Games;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Arena.Arena.GameIconAssistant
{
    public class GameIconAssistantController : ControllerBase
    {
        /// <summary>
        /// Bundles the values the controller needs from its creator; the icon list is kept by
        /// reference, not copied.
        /// </summary>
        public struct Parameters
        {
            public readonly List<GameIconViewModel> Games;
            public readonly ILinkedJackpotHelper LinkedJackpotHelper;
            public readonly ArenaNavigationType ArenaNavigationType;
            public readonly ArenaRoom ArenaRoom;

            public Parameters(List<GameIconViewModel> gameIcons, ILinkedJackpotHelper linkedJackpotHelper, ArenaRoom arenaRoom, ArenaNavigationType arenaNavigationType)
            {
                Games = gameIcons;
                LinkedJackpotHelper = linkedJackpotHelper;
                ArenaNavigationType = arenaNavigationType;
                ArenaRoom = arenaRoom;
            }
        }

        private readonly IEventBusService _eventBusService;
        private readonly ILinkedJackpotHelper _linkedJackpotHelper;
        private readonly ArenaNavigationType _arenaNavigationType;
        private readonly ArenaRoom _arenaRoom;

        private readonly Dictionary<string, IGameIconCustomizer> _gameIconCustomizers;
        /// <summary>
        /// This is the same list object that was passed in Parameters, so customizers change the
        /// icons the caller holds.
        /// </summary>
        private readonly List<GameIconViewModel> _gameIcons;

        private IDisposable _modifyIconsSubscription;

        public GameIconAssistantController(Parameters parameters, IEventBusService eventBusService, IEnumerable<IGameIconCustomizer> gameIconCustomizers)
        {
            _gameIcons = parameters.Games;
            _linkedJackpotHelper = parameters.LinkedJackpotHelper;
            _arenaNavigationType = parameters.ArenaNavigationType;
            _eventBusService = eventBusService;
            _arenaRoom = parameters.ArenaRoom;
            // ToDictionary throws ArgumentException if two customizers share a FeatureName, so
            // each feature name may appear only once.
            _gameIconCustomizers = gameIconCustomizers.ToDictionary(x=>x.FeatureName, x=>x);
        }
        
        protected override void OnInitialize()
        {
            _modifyIconsSubscription = _eventBusService.Subscribe<CustomizeGameIconViewParams>("SM.Arena", "GameIconAssistantModifyIcons", OnModifyIcons);
        }

        protected override void OnStart()
        {
            _eventBusService.PublishSimple("SM.Arena", "GameIconAssistantInitialized");
        }

        protected override void OnStop()
        { }

        protected override void OnDispose()
        {
            // DisposeIfNotNull covers disposal without a prior initialization, when the
            // subscription was never created.
            _modifyIconsSubscription.DisposeIfNotNull();
        }

        private void OnModifyIcons(CustomizeGameIconViewParams featureData)
        {
            // An unknown feature name leaves iconCustomizer null, and the null-conditional call
            // below then turns the request into a no-op. A null FeatureName makes TryGetValue
            // throw ArgumentNullException.
            _gameIconCustomizers.TryGetValue(featureData.FeatureName, out var iconCustomizer);
            iconCustomizer?.UpdateGameIconSettings(featureData.MachineIds, _gameIcons, _linkedJackpotHelper, _arenaRoom, _arenaNavigationType);
        }
    }
}
