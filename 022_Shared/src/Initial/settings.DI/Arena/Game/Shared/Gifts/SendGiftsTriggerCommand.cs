/*
 * Opens the send-gift controller for a trigger when three things hold: the session logged in
 * through a social network, it has the InviteFriendsSendGiftsTriggers feature, and the send-gifts
 * cooldown has passed. Otherwise it returns without doing anything.
 */
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Shared.Gifts
{
	public class SendGiftsTriggerCommand : CommandBase
	{
		private readonly GameSession _gameSession;
		private readonly ControllerFactory _controllerFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly FriendsAndGiftsTriggerSettings _settings;

		public SendGiftsTriggerCommand(GameSession gameSession, ControllerFactory controllerFactory, 
			IOverlayFactory overlayFactory, FriendsAndGiftsTriggerSettings settings)
		{
			_gameSession = gameSession;
			_controllerFactory = controllerFactory;
			_overlayFactory = overlayFactory;
			_settings = settings;
		}

		public async Task Execute(ControllerBase controller, SendGiftsTrigger trigger)
		{
			// Uses local time. For example, with a 24-hour cooldown and a last send at 10:00
			// yesterday, 09:00 today is only 23 hours later, so nothing opens.
			if (_gameSession.LoginMode == LoginMode.SocialNetwork &&
				_gameSession.Features.Contains(BRITEVEX.Shared.API.Model.Lobby.GameFeature.InviteFriendsSendGiftsTriggers) &&
				System.DateTime.Now - _settings.SendGiftsLastTimestamp >= _settings.SendGiftsCooldown)
			{
				await controller.CreateAndAddController<Controller.SendGiftController, string[]>(_controllerFactory, _overlayFactory,
				     sendGiftController =>
				     {
				         sendGiftController.GiftType = API.Model.Gifts.CouponType.Coins;
					     sendGiftController.ForTrigger = true;
					     sendGiftController.Trigger = trigger;
				     });
			}
		}
	}
}
