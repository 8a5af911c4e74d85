/*
 * Publishes an OpenCheatPanel request on the event bus when the player swipes down from the
 * top-left quarter of the projection planes. The swipe handler is attached in OnStart and detached
 * in OnStop, so gestures are ignored while the controller is stopped.
 */
using Evtero.Input;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using EventBus;
using BRITEVEX.Shared.Dev.Infrastructure.CodeContracts;

namespace BRITEVEX.Cheat.Controller
{
    /// <summary>
    ///     This controller opens cheat panel by gesture
    /// </summary>
    public class CheatPanelActivationController : ControllerBase
    {
        readonly SlotsGame _game;
        private readonly IEventBusPublisher _eventBusPublisher;

        public CheatPanelActivationController(SlotsGame game, IEventBusPublisher eventBusPublisher)
        {
            CodeContract.NotNull(game, nameof(game));
            CodeContract.NotNull(eventBusPublisher, nameof(eventBusPublisher));

            _game = game;
            _eventBusPublisher = eventBusPublisher;
        }

        protected override void OnInitialize()
        {
           
        }

        protected override void OnStart()
        {
            _game.TouchTranslator.GesturesGroup.Swipe.Listener.Swipe += PanelSwipe;
        }

        protected override void OnStop()
        {
            _game.TouchTranslator.GesturesGroup.Swipe.Listener.Swipe -= PanelSwipe;
        }

        /// <summary>
        /// Measures from the planes' X and Y; with planes at (0,0) sized 1200x800, a touch at
        /// (250,150) counts and one at (350,150) does not.
        /// </summary>
        bool IsTouchInArea(Touch touch)
        {
            var planes = _game.RenderSupport.DefaultProjectionState.Description.Planes;
            return touch.Location.X < planes.X + planes.Width/4 && touch.Location.Y < planes.Y + planes.Height/4;
        }

        void PanelSwipe(Touch touch, SwipeDirection direction)
        {
            // Only Down swipes trigger; the plain SimpleData payload opens the panel without a
            // game id override.
            if (IsTouchInArea(touch) && direction == SwipeDirection.Down)
            {
                _eventBusPublisher.Publish("SM.Cheat", "OpenCheatPanel", new EventBus.Events.Data.SimpleData());
            }
        }
        
        protected override void OnDispose()
        {
        }
    }
}
