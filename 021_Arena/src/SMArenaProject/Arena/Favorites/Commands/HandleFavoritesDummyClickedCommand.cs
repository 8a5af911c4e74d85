/*
 * Handles a click on the favorites placeholder in one of two ways, depending on how many games the
 * player has already added to favorites. If that count has reached a limit read from dynamic
 * config, it opens the default room directly. Otherwise it loads the favorites popup assets, shows
 * an introduction popup, and opens the default room only if the player chooses to add a machine.
 * After each await it checks the controller's stop token, so nothing is shown or dispatched once
 * the controller has stopped.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.Navigation.Events;
using System;
using DynamicConfig;
using BRITEVEX.Arena.Arena.Favorites.UI;

namespace BRITEVEX.Arena.Arena.Favorites.Commands
{
    public class HandleFavoritesDummyClickedCommand
    {
        private readonly UIFactory _uiFactory;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IGamerSettings _gamerSettings;
        private readonly IRemoteAssetsHandler _assetsHandler;

        public HandleFavoritesDummyClickedCommand(UIFactory uiFactory, IDynamicConfig dynamicConfig, IGamerSettings gamerSettings, IRemoteAssetsHandler assetsHandler)
        {
            _uiFactory = uiFactory;
            _dynamicConfig = dynamicConfig;
            _gamerSettings = gamerSettings;
            _assetsHandler = assetsHandler;
        }

        /// <summary>
        /// The controller must support overlays and UI creation and expose a stop token. The method
        /// is async void, so the caller cannot await it, and the work finishes after Execute
        /// returns.
        /// </summary>
        public async void Execute<T>(T controller) where T : ControllerBase, IOverlayFactoryAware, IUIFactoryAware
        {
            if (IsAddedGamesLimitReached())
            {
                // Above the limit the introduction is skipped, and the dispatch is the same one
                // the popup's add choice makes.
                controller.DispatchBubblingEvent(new OpenDefaultRoomEvent(false));

                return;
            }
            
            // The asset tag is the same one FavoritesPopupFactory reports, so both popups wait on
            // the same asset group.
            var isAssetsLoaded = await _assetsHandler.RequestAndWait("favorites_popup", controller.StopToken);

            if (isAssetsLoaded && !controller.StopToken.IsCancellationRequested)
            {
                var favoritesIntroductionPopup = _uiFactory.CreateAndInitialize<FavoritesIntroductionPopup>();
                var result = await controller.ShowPopup(favoritesIntroductionPopup);

                // The result is used only if the popup task completed and the controller is still
                // running. A Closed result dispatches nothing.
                if (!controller.StopToken.IsCancellationRequested && result.IsCompleted &&
                    result.Result == FavoriteIntroductionResult.AddMachine)
                {
                    controller.DispatchBubblingEvent(new OpenDefaultRoomEvent(false));
                }
            }
        }

        private bool IsAddedGamesLimitReached()
        {
            int maximumFavoritesGamesIntroduced;
            // When the key is missing, the code only logs it and still compares the value left in
            // the out variable.
            if (!_dynamicConfig.TryGet("favorites:games_added_count_to_skip_introduction_popup", out maximumFavoritesGamesIntroduced))
            {
                Log.Debug(LogCategory.Feature, "favorites:games_added_count_to_skip_introduction_popup is not set in dynamic config");
            }

            // The limit counts as reached when the favorites count is at or above the config
            // value. With a value of 3, a player with 3 favorites skips the popup, and a player
            // with 2 still sees it.
            return maximumFavoritesGamesIntroduced <= _gamerSettings.GamesAddedToFavoritesCount;
        }
        
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("HandleFavoritesDummyClickedCommand");
    }
}
