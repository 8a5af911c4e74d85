/*
 * Turns a controller and an album setting into an OpenSlotoCardsRootRequest and publishes it on
 * the SlotoCards event bus topic as a request that expects no response.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.EventBusExtensions.Topics;
using BRITEVEX.Shared.Collectibles;

namespace BRITEVEX.SlotoCards.Command
{
    public class OpenSlotoCardsRootCommand
    {
        public const string OpenRootEvent = "OpenSlotoCardsRoot";

        private readonly IEventBusPublisher _eventBusPublisher;

        public OpenSlotoCardsRootCommand(IEventBusPublisher eventBusPublisher)
        {
            _eventBusPublisher = eventBusPublisher;
        }

        public Task Execute(IControllerBase controller, CollectiblesOpenAlbumSetting openAlbumSetting)
        {
            var request = new OpenSlotoCardsRootRequest
            {
                ViewContextId = controller.ViewContext.Id,
                Setting = openAlbumSetting
            };

            // The controller's StopToken is handed to the publish, which ties the publish to the
            // controller's lifetime.
            return _eventBusPublisher.PublishRequestWithoutResponseSafe(EventBusTopics.SlotoCards, OpenRootEvent, request, controller.StopToken);
        }
    }
}
