/*
 * Decides whether an arena destination should go to the slim arena. BasicGame and ClassicGame
 * redirect when the SlimAdventure segment feature is on, SocialLift always redirects, and the
 * remaining cases ask the SM.Saga module over the event bus.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus.Events.Data;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Contracts.Arena;
using SM.Segmentation.API;
using EventBusServiceExtensions = EventBus.Extensions.EventBusServiceExtensions;

namespace BRITEVEX.Arena.Arena.SlimArena
{
    public class SlimArenaRedirector : ISlimArenaRedirector
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly EventBus.IEventBusService _eventBusService;
        
        private readonly List<ArenaDestination> _slimAdventureDestinations = new List<ArenaDestination>
        {
            ArenaDestination.BasicGame,
            ArenaDestination.ClassicGame
        };

        public SlimArenaRedirector(IFeatureProvider featureProvider, EventBus.IEventBusService eventBusService)
        {
            _featureProvider = featureProvider;
            _eventBusService = eventBusService;
        }

        /// <summary>
        /// The local checks return a completed task; only the saga path makes bus requests.
        /// </summary>
        public Task<bool> IsNeedToRedirectToSlimArena(ArenaDestination destination)
        {
            if (IsAdventures(destination) || IsSocialLift(destination))
                return Task.FromResult(true);
            return IsSagaNavigationAvailable(destination);
        }
        
        private bool IsSocialLift(ArenaDestination destination)
        {
            return destination == ArenaDestination.SocialLift;
        }
		
        private async Task<bool> IsSagaNavigationAvailable(ArenaDestination destination)
        {
            // Example: any destination other than None, BasicGame or ClassicGame sends
            // ChangeNavigationType with empty parameters, waits for no answer, and returns false
            // without querying.
            if (destination != ArenaDestination.None && !_slimAdventureDestinations.Contains(destination))
            {
                await EventBusServiceExtensions.PublishRequestWithoutResponseSafe(_eventBusService,
                    "SM.Saga",
                    "ChangeNavigationType",
                    new SagaNavigationParameters());
                return false;
            }
            
            // Reached for None, or for BasicGame and ClassicGame when the feature is off; a null
            // reply is treated as no redirect.
            var result = await  EventBusServiceExtensions.PublishRequestSafe<SagaNavigationParameters>(_eventBusService,
                "SM.Saga", 
                "GetNavigationType",
                UnitSerializable.Nothing);
            
            // Redirects only when the saga module reports a navigation type other than None.
            return result != null && result.NavigationType != SM.Segmentation.API.SagaNavigationType.None;
        }
        
        private bool IsAdventures(ArenaDestination destination)
        {
            return _featureProvider.IsSegmentIdEnabled(GameFeature.SlimAdventure) 
                   && _slimAdventureDestinations.Contains(destination);
        }
    }
}
