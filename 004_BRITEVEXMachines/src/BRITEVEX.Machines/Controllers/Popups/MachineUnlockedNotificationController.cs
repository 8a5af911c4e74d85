/*
 * Shows an in-game notification for each newly unlocked machine, one at a time, and launches a
 * machine if the user accepts its notification. The work starts from OnStart. Each machine's icon
 * is wrapped in a container node, queued with the notification repository, and awaited before the
 * next one. The controller completes with Unit.Nothing after the loop, unless it has stopped being
 * alive.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Games.API.Command.LaunchGame;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Model;

namespace BRITEVEX.Machines.Controllers.Popups
{
	public class MachineUnlockedNotificationController : MachineUnlockedViewControllerBase
	{
		public class Parameters
		{
			public readonly GameModel[] UnlockedMachines;

			public Parameters(GameModel[] unlockedMachines)
			{
				this.UnlockedMachines = unlockedMachines;
			}
		}

		private readonly IGameIconProvider _gameIconProvider;

		private readonly Game _game;

		private readonly GameModel[] _unlockedMachines;

		private readonly IInGameNotificationsRepositoryProducer _inGameNotificationsRepository;

		public MachineUnlockedNotificationController(Parameters parameters, IGameIconProvider gameIconProvider, IGameIconViewModelBuilder gameIconViewModelBuilder, IInGameNotificationsRepositoryProducer inGameNotificationsRepository, Game game, LaunchGameProxy launchGameProxy)
			: base(gameIconViewModelBuilder, launchGameProxy)
		{
			_gameIconProvider = gameIconProvider;
			_game = game;
			_unlockedMachines = parameters.UnlockedMachines;
			_inGameNotificationsRepository = inGameNotificationsRepository;
		}

		public override bool HasFastInitialization => true;

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
			CheckNotification();
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}

		/// <summary>
		/// This runs as async void, so OnStart returns at the first await and nothing awaits this
		/// method.
		/// </summary>
		private async void CheckNotification()
		{
			// With a null or empty list, the method returns without calling Complete.
			if (_unlockedMachines.IsNullOrEmpty())
			{
				return;
			}
			GameModel[] unlockedMachines = _unlockedMachines;
			foreach (GameModel game in unlockedMachines)
			{
				InGameNotificationResult result;
				// The icon container is disposed as soon as its notification finishes, before any
				// launch.
				using (ContainerNode machineIcon = GetIconAsContainerNode(game))
				{
					// Liveness is checked before showing and again after the await, since the
					// controller may stop while waiting; either exit skips Complete.
					if (!base.IsControllerAlive)
					{
						return;
					}
					result = await ShowNotification(machineIcon);
				}
				if (!base.IsControllerAlive)
				{
					return;
				}
				// Accepting launches that machine and skips the rest; with three unlocked machines
				// and the second accepted, the third is never shown.
				if (result == InGameNotificationResult.Accept)
				{
					await LaunchGame(game);
					break;
				}
			}
			Complete(Unit.Nothing);
		}

		private ContainerNode GetIconAsContainerNode(GameModel gameModel)
		{
			SpriteReferenceNode spriteReferenceNode = new SpriteReferenceNode(_game);
			spriteReferenceNode.SpriteFrameSheetReference = _gameIconProvider.Get(gameModel);
			SpriteReferenceNode node = spriteReferenceNode;
			ContainerNode containerNode = new ContainerNode(node.Game, 0);
			containerNode.AddChild(node);
			return containerNode;
		}

		private Task<InGameNotificationResult> ShowNotification(ContainerNode gameIcon)
		{
			return _inGameNotificationsRepository.AddToQueueAndWait(new InGameNotificationModel
			{
				IconNode = gameIcon,
				Type = InGameNotificationType.GameUnlocked
			});
		}
	}
}
