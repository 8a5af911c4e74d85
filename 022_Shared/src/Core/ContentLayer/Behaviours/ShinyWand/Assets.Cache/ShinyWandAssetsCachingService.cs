/*
 * Sets up asset prefetching tied to internal wand events. When the apply screen opens, the error
 * popup assets are cached. When the receiving popup opens, the apply screen assets are cached.
 * When album info arrives with an OK status and a real album, the first album's state and config
 * are fetched and its set images are downloaded. Each chain uses DisposeToken, so disposing the
 * service cancels pending work.
 */
using System.Linq;
using SYDENOR.Common;
using SYDENOR.Common.Utils;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.RemoteResourcesExtensions.Assets.Cache;
using BRITEVEX.ShinyWand.Album;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;
using BRITEVEX.ShinyWand.Command;

namespace BRITEVEX.ShinyWand.Assets.Cache
{
    public class ShinyWandAssetsCachingService : DisposableType
    {
        private readonly IRemoteAssetsCachingService _cachingService;
        private readonly ShinyWandAlbumService _albumService;
        private readonly ICommandFactory _commandFactory;

        public ShinyWandAssetsCachingService(IRemoteAssetsCachingService cachingService, ShinyWandAlbumService albumService, ICommandFactory commandFactory)
        {
            _cachingService = cachingService;
            _albumService = albumService;
            _commandFactory = commandFactory;
        }

        public void Initialize()
        {
            _cachingService
                .CacheOnEvent(ShinyWandEvents.InternalTopic, ShinyWandEvents.ApplyScreenOpened, ShinyWandStaticAssetsTags.ErrorPopup)
                .CacheOnEvent(ShinyWandEvents.InternalTopic, ShinyWandEvents.ReceivingPopupOpened, ShinyWandStaticAssetsTags.WandApplyScreen)
                .CacheOnEvent<ShinyWandAlbumsInfoModel>(ShinyWandEvents.InternalTopic, ShinyWandEvents.AlbumInfoReceived, OnAlbumInfoReceived);
        }
        
        private void OnAlbumInfoReceived(ShinyWandAlbumsInfoModel model)
        {
            // Only the first album is used; an empty list falls back to Empty, whose AlbumId of 0
            // makes the check below return early.
            var album = model.Albums.FirstOrDefault() ?? ShinyWandAlbumInfoModel.Empty;
            if (model.Status != ShinyWandStatus.OK || album.AlbumId == 0)
            {
                return;
            }
            
            _albumService
                .GetAlbumStateAndConfig(album.AlbumId, true, DisposeToken)
                .Then(CacheImages, DisposeToken);
        }
        
        private void CacheImages(AlbumStateAndConfig stateAndConfig)
        {
            // This overload passes no images provider, so the command downloads the images but
            // keeps none of the streams itself.
            _commandFactory
                .Get<ShinyWandImagesCacheCommand>()
                .Execute(stateAndConfig, DisposeToken);
        }
    }
}
