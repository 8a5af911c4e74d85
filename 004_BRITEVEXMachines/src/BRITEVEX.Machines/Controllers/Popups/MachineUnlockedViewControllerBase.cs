/*
 * Base controller for machine-unlocked views that can launch a game. LaunchGame builds an icon
 * view model for the game and sends a launch request, tagged as a promo launch, through the launch
 * proxy. The lifecycle hooks are empty, so subclasses supply the behaviour.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Games.API.Command.LaunchGame;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Machines.Controllers.Popups
{
	public abstract class MachineUnlockedViewControllerBase : ControllerWithResultBase
	{
		private readonly IGameIconViewModelBuilder _gameIconViewModelBuilder;

		private readonly LaunchGameProxy _launchGameProxy;

		protected MachineUnlockedViewControllerBase(IGameIconViewModelBuilder gameIconViewModelBuilder, LaunchGameProxy launchGameProxy)
		{
			_gameIconViewModelBuilder = gameIconViewModelBuilder;
			_launchGameProxy = launchGameProxy;
		}

		public override bool HasFastInitialization => true;

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}

		protected Task LaunchGame(GameModel game)
		{
			// Returns the proxy's task, so callers can await the launch before finishing.
			return _launchGameProxy.Execute("SM.Machines:MachinesActivity", "LaunchGame", new LaunchGameParams
			{
				GameIconViewModel = _gameIconViewModelBuilder.Build(game),
				LaunchSource = GameLaunchSource.Promo
			});
		}
	}
}
