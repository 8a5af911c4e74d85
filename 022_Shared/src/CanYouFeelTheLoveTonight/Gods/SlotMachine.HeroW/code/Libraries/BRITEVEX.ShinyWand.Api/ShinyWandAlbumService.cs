/*
 * Fetches one album's state and config over the event bus and returns it as models.
 * GetAlbumStateAndConfig publishes a request with the album id and force flag to SM.SlotoCardsV2
 * under GetAlbumStateAndConfig, awaiting it with the caller's token. It passes the response to the
 * data builder, which returns AlbumStateAndConfig.Empty when validation fails.
 */
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Contracts;

namespace BRITEVEX.ShinyWand.Album
{
    public class ShinyWandAlbumService
    {
        private readonly IEventBusService _eventBus;
        private readonly ShinyWandAlbumDataBuilder _dataBuilder;

        public ShinyWandAlbumService(IEventBusService eventBus,
            ShinyWandAlbumDataBuilder dataBuilder)
        {
            _eventBus = eventBus;
            _dataBuilder = dataBuilder;
        }

        public async Task<AlbumStateAndConfig> GetAlbumStateAndConfig(int albumId, bool isForce,
            CancellationToken token)
        {
            var request = new GetAlbumStateAndConfigRequest {AlbumId = albumId, Force = isForce};
            var response = await _eventBus.PublishRequestSafe<AlbumStateAndConfigResponse>(
                "SM.SlotoCardsV2",
                "GetAlbumStateAndConfig",
                request,
                token);

            return _dataBuilder.Build(response);
        }
    }
}
