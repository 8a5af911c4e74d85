/*
 * Controls how the player leaves a slot machine. A ManualExitEvent goes to the social lift popup
 * when the game has that feature enabled. Otherwise it enters the exit flow, which bubbles the
 * event's inner event straight up unless another module has supplied exit popup details over the
 * event bus. While such details are held, the component stays registered on the navigation stack
 * as an ICancellable, and Cancel shows the same two-button popup before opening the arena. OnStart
 * subscribes to the bus topics and loads the game model that Cancel and HandleEvent read; OnStop
 * disposes those subscriptions.
 */
using Core.Controllers.Infra;
using Core.Controllers.Infra.Events;
using EventBus;
using EventBus.Extensions;
using Evtero.Actions.Interval;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Threading;
using SYDENOR.Common;
using SYDENOR.Common.Convenient.Injections.Params;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.Threading;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews;
using BRITEVEX.CommonViews.Params;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Games.Common;
using System;
using System.Threading.Tasks;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components
{
    public class ManualExitComponent : SlotComponentBase, ICancellable
    {
        private readonly IEventBusService _eventBusService;
        private IDisposable[] _subscriptions;
        private readonly IGamesProvider _gamesProvider;
        private readonly INavigationStack _navigationStack;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger( nameof(ManualExitComponent) );
        private GameModel _gameInfo;
        private readonly IThreadEnvironment _gameThreadEnvironment;
        /// <summary>
        /// ExitPopupInfo.Empty marks that no exit popup was supplied. Only one non-empty value is
        /// kept at a time.
        /// </summary>
        private ExitPopupInfo _popupInfo = ExitPopupInfo.Empty;

        public ManualExitComponent(IEventBusService eventBusService,
                                   UIFactory uiFactory,
                                   INavigationStack navigationStack,
                                   IGamesProvider gamesProvider,
                                   IOverlayFactory overlayFactory,
                                   IThreadEnvironment gameThreadEnvironment)
        {
            _eventBusService = eventBusService;
            _uiFactory = uiFactory;
            _navigationStack = navigationStack;
            _gamesProvider = gamesProvider;
            _overlayFactory = overlayFactory;
            _gameThreadEnvironment = gameThreadEnvironment;
        }

        public async void Cancel()
        {
            if ( _popupInfo != ExitPopupInfo.Empty )
            {
                // Adventure rooms return to the adventure level popup of the arena, and every
                // other game opens the arena with the default destination. The arena event is
                // wrapped so that the popup flow can later bubble its inner event.
                ManualExitEvent manualExitEvent = ManualExitEvent.FromEvent( _gameInfo.IsAdventureRoom ? new OpenArenaEvent( ArenaDestination.AdventureLevelPopup ) : OpenArenaEvent.Default );
                await DispatchEventAfterPopup( _popupInfo, manualExitEvent );
            }
        }

        private void OnBackSocialLiftClicked()
        {
            var arenaEvent = new OpenArenaEvent( ArenaDestination.SocialLiftPopup );
            DispatchBubblingEvent( arenaEvent );
        }

        protected override void OnStart()
        {
            Subscribe();
            _gameInfo = _gamesProvider.GamesRepository.GetById(GameId);
        }

        protected override void OnStop()
        {
            _subscriptions.DisposeAll();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if ( e is ManualExitEvent manualExit )
            {
                // The social lift check comes first. When social lift is enabled, no exit popup is
                // shown even if popup details were supplied.
                if ( _gameInfo.IsSocialLiftEnabled )
                    OnBackSocialLiftClicked();
                else
                    OnManualExitEvent( manualExit );
                // Returning true consumes the event, so base handling never sees a
                // ManualExitEvent.
                return true;
            }
            return base.HandleEvent( e );
        }

        /// <summary>
        /// This method is async void, so the caller does not wait for the popup. The inner event is
        /// dispatched later, and only if the player confirms.
        /// </summary>
        protected async void OnManualExitEvent(ManualExitEvent e)
        {
            if ( _popupInfo != ExitPopupInfo.Empty )
            {
                await DispatchEventAfterPopup( _popupInfo, e );
            }
            else
            {
                DispatchBubblingEvent( e.InnerEvent );
            }
        }

        private void Subscribe()
        {
            _subscriptions = new[]
                             {
                                 _eventBusService.Subscribe<ExitPopupInfo>( "SM.Arena:TopPanel", "AddSlotExitPopup", OnAddSlotExitPopup ),
                                 _eventBusService.SubscribeSimple( "SM.Arena:TopPanel", "RemoveSlotExitPopup", OnRemoveSlotExitPopup ),
                                 _eventBusService.SubscribeSimple( "SM.Machines", "CloseMachine", OnExternalCloseMachine ),
                                 _eventBusService.SubscribeSimple( "SM.SocialLift", "BackToRoom", OnBackSocialLiftClicked ),
                             };
        }

        private void OnExternalCloseMachine()
        {
            // The dispatch is marshalled onto the game thread environment rather than run directly
            // inside the bus callback.
            _gameThreadEnvironment.MarshalAsync( () => DispatchBubblingEvent( OpenArenaEvent.Default ) );
        }

        private async Task DispatchEventAfterPopup(ExitPopupInfo popupInfo, ManualExitEvent e)
        {
            var result = await this.CreateAndShowPopup(_overlayFactory,
                                                  () => _uiFactory.CreateAndInitialize<GenericPopup>()
                                                                  .WithTwoButtons( popupInfo.OkButton, popupInfo.CancelButton, popupInfo.Title, popupInfo.FirstLine, popupInfo.SecondLine ) );
            // All three checks must pass: the popup task may end without completing, the
            // controller may have been torn down while the popup was open, and a Cancel result
            // keeps the player in the slot. Unregistering before the dispatch means the navigation
            // stack no longer holds this component once the exit proceeds.
            if ( result.IsCompleted && IsControllerAlive && result.Result == GenericPopupResult.Ok )
            {
                _navigationStack.Unregister( this );
                DispatchBubblingEvent( e.InnerEvent );
            }
        }

        private void OnAddSlotExitPopup(ExitPopupInfo popupInfo)
        {
            // Only the first set of popup details is kept, and navigation registration happens
            // only with that first set. A second add is logged and ignored until
            // RemoveSlotExitPopup clears the field.
            if ( _popupInfo == ExitPopupInfo.Empty )
            {
                _navigationStack.Register( this );
                _popupInfo = popupInfo;
            }
            else
            {
                Log.Warn( "Already has ExitPopupInfo. Only one supported" );
            }
        }

        private void OnRemoveSlotExitPopup()
        {
            // This runs whether or not details were held. It resets to the empty sentinel, so a
            // ManualExitEvent passes straight through again.
            _navigationStack.Unregister( this );
            _popupInfo = ExitPopupInfo.Empty;
        }
    }
}
