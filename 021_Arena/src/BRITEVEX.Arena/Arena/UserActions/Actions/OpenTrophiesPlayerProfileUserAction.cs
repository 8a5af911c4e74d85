/*
 * Handles OpenTrophiesProfile messages by publishing "OpenPlayerProfile" on the "SM.PlayerProfile"
 * channel with the Trophies page type. Two switches must both be on: the PlayerProfileV2 segment
 * feature and the Trophies feature id, which are checked through different provider methods. If
 * either is off, nothing is published, and the default result is returned in all cases.
 */
using EventBus;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.PlayerProfile.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenTrophiesPlayerProfileUserAction : UserActionBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _publisher;

        public OpenTrophiesPlayerProfileUserAction(IFeatureProvider featureProvider, IEventBusPublisher publisher)
        {
            _featureProvider = featureProvider;
            _publisher = publisher;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenTrophiesProfile == message.Data.Action;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // The && short-circuits, so the Trophies feature id is checked only when
            // PlayerProfileV2 is enabled.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.PlayerProfileV2) && _featureProvider.IsFeatureIdEnabled(GameFeatureString.Trophies))
            {
                _publisher.Publish("SM.PlayerProfile",
                    "OpenPlayerProfile",
                    PlayerProfilePageType.Trophies);
            }

            return Task.FromResult(ActionResult.Default);
        }
    }
}
