/*
 * Handles OpenBadge messages by publishing OpenPlayerProfile on the "BRITEVEX.PlayerProfile"
 * channel with the Badges page as its payload. It does so only while the ShowBadge feature is
 * enabled for the user's segment.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.PlayerProfile.API;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenBadgeUserAction : UserActionBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _publisher;

        public OpenBadgeUserAction(IFeatureProvider featureProvider, IEventBusPublisher publisher)
        {
            _featureProvider = featureProvider;
            _publisher = publisher;
        }


        /// <summary>
        /// Checks only the action, so this action takes the message even when the badge feature is
        /// off.
        /// </summary>
        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenBadge == message.Data.Action;
        }

        /// <summary>
        /// When ShowBadge is disabled nothing is published, yet the result is still Default.
        /// </summary>
        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.ShowBadge))
            {
                _publisher.Publish<PlayerProfilePageType>("BRITEVEX.PlayerProfile", "OpenPlayerProfile",
                    PlayerProfilePageType.Badges);
            }

            return Task.FromResult(ActionResult.Default);
        }
    }
}
