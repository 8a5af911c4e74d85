/*
 * Debug controller that, between start and stop, listens for long taps on the game's touch
 * translator and remembers the most recently begun child lifetime scope of the root Autofac scope.
 */
using Autofac;
using Autofac.Core.Lifetime;
using Evtero;
using Evtero.Input;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;

namespace BRITEVEX.Arena.Dev
{
    public class DebugController : ControllerBase
    {
        private readonly RenvatraGame _game;
        private readonly ILifetimeScope _rootScope;
        private readonly IOverlayFactory _overlayFactory;

        private ILifetimeScope _childLifetimeScope;

        public DebugController(RenvatraGame game, ILifetimeScope rootScope, IAnonimusOverlayFactory overlayFactory)
		{
			_game = game;
            _rootScope = rootScope;
            _overlayFactory = overlayFactory;
		}

		protected override void OnInitialize()
		{
		}
		
        protected override void OnStart()
		{
            _rootScope.ChildLifetimeScopeBeginning += RootScopeOnChildLifetimeScopeBeginning;
            _game.TouchTranslator.GesturesGroup.LongTap.Listener.LongTap += TouchPanelOnLongTap;
		}
		
        protected override void OnStop()
		{
		    // Both handlers added in OnStart are removed here, so neither fires once the
		    // controller is stopped.
		    _game.TouchTranslator.GesturesGroup.LongTap.Listener.LongTap -= TouchPanelOnLongTap;
            _rootScope.ChildLifetimeScopeBeginning -= RootScopeOnChildLifetimeScopeBeginning;
		}

		protected override void OnDispose()
		{
		}

        private void RootScopeOnChildLifetimeScopeBeginning(object sender,
            LifetimeScopeBeginningEventArgs lifetimeScopeBeginningEventArgs)
        {
            // Overwritten by each new child scope, so it always refers to the latest one begun.
            _childLifetimeScope = lifetimeScopeBeginningEventArgs.LifetimeScope;
        }

        private bool IsTouchInArea(Touch touch)
        {
            var rect = _game.RenderSupport.DefaultProjectionState.Description.Planes;
            // True only for the quarter nearest the planes' origin: with planes at 0,0 sized 1280
            // by 720, X must be below 320 and Y below 180.
            return (touch.Location.X < (rect.X + rect.Width / 4)) &&
                   (touch.Location.Y < (rect.Y + rect.Height / 4));
        }

        private async void TouchPanelOnLongTap(Touch touch)
        {
        }
    }
}
