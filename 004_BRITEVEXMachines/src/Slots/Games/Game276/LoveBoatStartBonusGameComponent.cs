/*
 * Starts the Love Boat bonus game by picking a preloader strategy and dispatching it in a bubbling
 * BonusGameStartEvent. A restored game with a chosen room uses BonusXmlPreloaderStrategy, and any
 * other case uses the no-request variant. Both factories receive the game id, the restore flag and
 * the current message.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using SYDENOR.Common.Events.Types;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	class LoveBoatStartBonusGameComponent : StartBonusGameComponent
	{
		private readonly BonusXmlPreloaderStrategy.Factory _bonusPreloaderStrategyFactory;
		private readonly NoRequestBonusXmlPreloaderStrategy.Factory _noRequestBonusXmlPreloaderStrategy;

		public LoveBoatStartBonusGameComponent(
			UIFactory uiFactory, 
			IOverlayFactory loadingOverlayFactory, 
			IGameApi gameApi, 
			ExecutionStrategies executionStrategies,
			BonusXmlPreloaderStrategy.Factory bonusPreloaderStrategyFactory, 
			NoRequestBonusXmlPreloaderStrategy.Factory noRequestBonusXmlPreloaderStrategy
		) : base(uiFactory, loadingOverlayFactory, gameApi, executionStrategies)
		{
			_bonusPreloaderStrategyFactory = bonusPreloaderStrategyFactory;
			_noRequestBonusXmlPreloaderStrategy = noRequestBonusXmlPreloaderStrategy;
		}

		protected override void StartBonus()
		{
			// Prefers the latest spin response and falls back to StartGameResponse when
			// MakeRequest holds none.
			var currentMessage = StateMachine.MakeRequest.CurrentResponse ?? StartGameResponse;
			IPreloaderStrategy<BonusPreloaderResultBase> strategy;
			// Restoring with room 2 takes the first branch; room -1, or any start that is not a
			// restore, takes the second.
			if (IsRestore && StartGameResponse.BonusChoosenRoom >= 0)
			{
				strategy = _bonusPreloaderStrategyFactory(GameId, IsRestore, currentMessage);
			}
			else
			{
				strategy = _noRequestBonusXmlPreloaderStrategy(GameId, IsRestore, currentMessage);
			}
			
			DispatchBubblingEvent(new BonusGameStartEvent(IsRestore) { PreloaderStrategy = strategy });

			// Cleared after the event has captured the flag, so later bonus starts take the
			// non-restore path.
			IsRestore = false;
		}
	}
}
