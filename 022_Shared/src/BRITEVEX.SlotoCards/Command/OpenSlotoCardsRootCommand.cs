using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.EventBusExtensions.Topics;
using BRITEVEX.Shared.Collectibles;

namespace BRITEVEX.SlotoCards.Command
{
    /// <summary>
    /// Opens the SlotoCards (collectibles) root screen: the album, gallery or popup the setting names. The screen belongs to
    /// the SlotoCards module; the command asks it over the event bus (topic "SM.SlotoCards") with the setting and the view
    /// context of the controller it opens over, and ends when the module answers (or at once when no module listens).
    /// </summary>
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

            return _eventBusPublisher.PublishRequestWithoutResponseSafe(EventBusTopics.SlotoCards, OpenRootEvent, request, controller.StopToken);
        }
    }
}
