/*
 * Queues an in-game notification for a game flagged IsAceSlotoCards or IsBakerySpecialIngredients.
 * The check runs each time the state machine enters Idle or free-spin recovery, and the
 * notification is queued only once per component.
 */
using System;
using BRITEVEX.Games.API.Games;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components
{
	public class CollectiblesComponent:SlotComponentBase
	{
		private readonly IGamesProvider _gamesProvider;
		private readonly IInGameNotificationsRepositoryProducer _inGameNotificationsRepositoryProducer;
		private bool _isIndicationShown;

		public CollectiblesComponent(IGamesProvider gamesProvider, IInGameNotificationsRepositoryProducer inGameNotificationsRepositoryProducer)
		{
			_gamesProvider = gamesProvider;
			_inGameNotificationsRepositoryProducer = inGameNotificationsRepositoryProducer;
		}

		protected override void OnStart()
		{
			base.OnStart();
			StateMachine.Idle.Entered += ShowSpecialMachineIndication;
			StateMachine.FreeSpinRecovery.Entered += ShowSpecialMachineIndication;
		}

		private void ShowSpecialMachineIndication()
		{
			// Once a notification has been queued, later Idle or recovery entries return here
			// without touching either repository.
			if (_isIndicationShown)
				return;

			var gameModel = _gamesProvider.GamesRepository.GetById(GameId);
			// An unknown GameId leaves the flag false, so the lookup is tried again on the next
			// entry. A game with neither flag is also rechecked every time.
			if(gameModel != null)
			{
				// A game with both flags gets only the AceSlotoCards notification.
				if (gameModel.IsAceSlotoCards)
					_inGameNotificationsRepositoryProducer.AddToQueue(new InGameNotificationModel {Type = InGameNotificationType.AceSlotoCards});
				else if(gameModel.IsBakerySpecialIngredients)
					_inGameNotificationsRepositoryProducer.AddToQueue(new InGameNotificationModel { Type = InGameNotificationType.BakerySpecialIngredients });
				_isIndicationShown = gameModel.IsAceSlotoCards || gameModel.IsBakerySpecialIngredients;
			}
		}

		protected override void OnStop()
		{
			StateMachine.Idle.Entered -= ShowSpecialMachineIndication;
			StateMachine.FreeSpinRecovery.Entered -= ShowSpecialMachineIndication;
			base.OnStop();
		}
	}
}
