/*
 * Decides whether an invite-friends trigger may open its popup and, if so, opens an
 * InviteFriendsPopupController under the given parent controller. Three checks must all pass: the
 * session logged in through a social network, the server feature list includes the
 * invite/send-gifts triggers, and the configured cooldown has elapsed since the stored last
 * timestamp. The command only reads that timestamp and never writes it.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Friends;

namespace BRITEVEX.Shared.Gifts {
    public class InviteFriendsTriggerCommand: CommandBase {
        private readonly GameSession _gameSession;
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly FriendsAndGiftsTriggerSettings _settings;

        public InviteFriendsTriggerCommand(GameSession gameSession
            , ControllerFactory controllerFactory
            , IOverlayFactory overlayFactory
            , FriendsAndGiftsTriggerSettings settings) : base() {
            _gameSession = gameSession;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _settings = settings;
        }


        public async Task Execute(ControllerBase controller, InviteFriendsTrigger trigger) {
            // Any failed check returns quietly, so the task completes without a popup. The
            // cooldown uses local time, e.g. a cooldown of 24 hours with the last timestamp 10
            // hours ago gives 10h < 24h, so it returns.
            if (_gameSession.LoginMode != LoginMode.SocialNetwork || !_gameSession.Features.Contains(API.Model.Lobby.GameFeature.InviteFriendsSendGiftsTriggers) || DateTime.Now - _settings.InviteFriendsLastTimestamp < _settings.InviteFriendsCooldown)
                return;

            // The configure callback marks the new popup controller as trigger-launched and passes
            // the trigger to it; any result of the awaited call is not used here.
            await controller.CreateAndAddController<InviteFriendsPopupController, string[]>(_controllerFactory, _overlayFactory, c => {
                    c.ForTrigger = true;
                    c.Trigger = trigger;
                });
        }
    }
}
